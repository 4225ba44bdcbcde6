// Stand-in for the shared pumaSistem library's conversions (not in this repository).
using System;

namespace pumaSistem
{
    public static class convert
    {
        /// <summary>
        /// null and database NULL give 0.
        /// </summary>
        public static double cdbl(object deger)
        {
            if (deger == null || deger == DBNull.Value) return 0;
            return Convert.ToDouble(deger);
        }

        public static int cint(object deger)
        {
            return (int)cdbl(deger);
        }
    }

    public static class Tarih
    {
        public static DateTime Bugun { get { return DateTime.Today; } }

        /// <summary>
        /// The empty date that stands for "no date".
        /// </summary>
        public static readonly DateTime Bos = new DateTime(1900, 1, 1);
    }
}
