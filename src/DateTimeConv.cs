using System;

namespace pumaService
{
    /// <summary>
    /// Tarih sabitleri: boş tarih SQL Server'ın sıfır tarihidir (1900-01-01).
    /// </summary>
    public static class DateTimeConv
    {
        public static DateTime Sifir { get { return pumaSistem.Tarih.Bos; } }
    }

    public static class variables
    {
        public static DateTime BeginDate { get { return pumaSistem.Tarih.Bos; } }
    }
}
