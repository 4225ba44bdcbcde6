// Stand-in for the shared pumaArac library's packing of payloads (not in this repository): COMP
// deflates the UTF-8 text and writes it as hex digits, DECOMP reverses it. Empty stays empty.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace pumaArac
{
    public static class Hex
    {
        public enum Force { COMP, DECOMP }

        public static string Comp(string metin, Force yon)
        {
            if (string.IsNullOrEmpty(metin)) return "";
            if (yon == Force.COMP)
            {
                MemoryStream ms = new MemoryStream();
                using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Compress))
                {
                    byte[] veri = Encoding.UTF8.GetBytes(metin);
                    ds.Write(veri, 0, veri.Length);
                }
                return BitConverter.ToString(ms.ToArray()).Replace("-", "");
            }
            byte[] paket = new byte[metin.Length / 2];
            for (int i = 0; i < paket.Length; i++) paket[i] = Convert.ToByte(metin.Substring(i * 2, 2), 16);
            using (StreamReader sr = new StreamReader(new DeflateStream(new MemoryStream(paket), CompressionMode.Decompress), Encoding.UTF8))
            {
                return sr.ReadToEnd();
            }
        }
    }
}
