// Stand-in for the shared pumaSistem library's text encryption (not in this repository):
// AES with the key and IV derived from the key text (SHA-256 and MD5 of its UTF-8 bytes),
// Base64 text out.
using System;
using System.Security.Cryptography;
using System.Text;

namespace pumaSistem
{
    public static class CryptoString
    {
        public static string EncryptAES(string metin, string anahtar)
        {
            using (Aes aes = Olustur(anahtar))
            using (ICryptoTransform ct = aes.CreateEncryptor())
            {
                byte[] veri = Encoding.UTF8.GetBytes(metin);
                return Convert.ToBase64String(ct.TransformFinalBlock(veri, 0, veri.Length));
            }
        }

        public static string DecryptAES(string metin, string anahtar)
        {
            using (Aes aes = Olustur(anahtar))
            using (ICryptoTransform ct = aes.CreateDecryptor())
            {
                byte[] veri = Convert.FromBase64String(metin);
                return Encoding.UTF8.GetString(ct.TransformFinalBlock(veri, 0, veri.Length));
            }
        }

        private static Aes Olustur(string anahtar)
        {
            byte[] bytAnahtar = Encoding.UTF8.GetBytes(anahtar);
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create()) aes.Key = sha.ComputeHash(bytAnahtar);
            using (MD5 md5 = MD5.Create()) aes.IV = md5.ComputeHash(bytAnahtar);
            return aes;
        }
    }

    public static class Cryptography
    {
        /// <summary>
        /// Decrypts what CryptoString.EncryptAES made with the same key.
        /// </summary>
        public static string Decrypt(string metin, bool ozet, string anahtar)
        {
            return CryptoString.DecryptAES(metin, anahtar);
        }
    }
}
