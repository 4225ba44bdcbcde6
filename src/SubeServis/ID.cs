/*
 * Makes text identifiers and random strings: Turet joins a table name, the current UTC tick count
 * in base 36 and a random part of digits and capital letters drawn from a cryptographic generator.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace pumaService.SubeServis
{
    public class ID
    {
        /// <summary>
        /// Returns the text's length, 0 for null or empty.
        /// </summary>
        public static int KodTuret(string text)
        {
            return (!string.IsNullOrEmpty(text)) ? text.Length : 0;
        }

        public static string Base36(long value)
        {
            const string chars = "0123456789abcdefghijklmnopqrstuvwxyz";
            string res = string.Empty;
            bool neg = value < 0;
            // Negates via value + 1 so long.MinValue does not overflow; for -1, v is 0 + 1 = 1.
            ulong v = neg ? (ulong)(-(value + 1)) + 1UL : (ulong)value;
            // Digits come out lowest first and are prepended; the do-while gives "0" for 0, and 71
            // = 1×36 + 35 becomes "1z".
            do
            {
                res = chars[(int)(v % 36UL)] + res;
                v /= 36UL;
            }
            while (v > 0UL);

            return neg ? "-" + res : res;
        }

        public static string Rastgele(int sz, bool rakam, bool buyuk, bool kucuk, string ekstra = "")
        {
            string res = string.Empty;
            string ch = string.Empty;
            if (rakam)
                ch += "0123456789";
            if (buyuk)
                ch += "ABCDEFGHJKLMNOPQRSTUVWXYZ";
            if (kucuk)
                ch += "abcdefghijkmnopqrstuvwxyz";
            if (!string.IsNullOrEmpty(ekstra))
                ch += ekstra;
            // With no character set chosen the result is empty; sz of 0 or less also gives empty.
            if (ch.Length == 0)
                return res;

            using (RNGCryptoServiceProvider r = new RNGCryptoServiceProvider())
            {
                byte[] buf = new byte[4];
                for (int i = 1; i <= sz; i++)
                {
                    r.GetBytes(buf);
                    // Each character comes from four random bytes read as an unsigned int, taken
                    // modulo the set size.
                    res += ch[(int)(BitConverter.ToUInt32(buf, 0) % (uint)ch.Length)];
                }
            }

            return res;
        }

        public static string Anahtar(int sz)
        {
            return Rastgele(sz, true, true, false, "");
        }

        public static string Turet(string tablo, int sz = 20)
        {
            long lid = DateTime.UtcNow.Ticks;
            // The random part is sz minus one less than the time part's length: with a
            // 12-character time part and sz 20, 9 random characters follow the second underscore.
            return "{2}_{0}_{1}".Replace("{2}", tablo).Replace("{0}", Base36(lid))
                .Replace("{1}", Rastgele(sz - (Base36(lid).Length - 1), true, true, false, ""));
        }
    }
}
