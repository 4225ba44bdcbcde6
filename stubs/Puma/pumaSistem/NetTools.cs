// Stand-in for the shared pumaSistem library's network helpers (not in this repository).
// Wire format: the text in UTF-8, preceded by its byte length as a 4-byte little-endian integer.
using System;
using System.IO;
using System.Text;

namespace pumaSistem
{
    public static class NetTools
    {
        public static void SendString(Stream akis, string metin)
        {
            byte[] veri = Encoding.UTF8.GetBytes(metin ?? "");
            akis.Write(BitConverter.GetBytes(veri.Length), 0, 4);
            akis.Write(veri, 0, veri.Length);
            akis.Flush();
        }

        public static string ReceiveString(Stream akis)
        {
            byte[] uzunluk = Oku(akis, 4);
            return Encoding.UTF8.GetString(Oku(akis, BitConverter.ToInt32(uzunluk, 0)));
        }

        private static byte[] Oku(Stream akis, int boy)
        {
            byte[] veri = new byte[boy];
            int okunan = 0;
            while (okunan < boy)
            {
                int n = akis.Read(veri, okunan, boy - okunan);
                if (n <= 0) throw new EndOfStreamException();
                okunan += n;
            }
            return veri;
        }
    }
}
