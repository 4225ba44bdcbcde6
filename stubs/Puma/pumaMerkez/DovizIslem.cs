// Stand-in for the shared pumaMerkez library's exchange-rate update (not in this repository).
// The central bank's feed can't be reached here: the day's rates come from the local file
// KurDosyasi (the service's KurDosyasi setting), one "Kod;Alis;Satis" line a currency with a
// decimal point, and are written to the central DovizKur table for that date.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using pumaSistem;

namespace pumaMerkez
{
    public static class DovizIslem
    {
        public static string KurDosyasi = "";

        /// <summary>
        /// False when the file is missing, unreadable or empty, or a row can't be written.
        /// </summary>
        public static bool GunlukKur_Guncelle(SqlConnection scn, SqlTransaction trn, DateTime tarih)
        {
            List<object[]> lstKur = new List<object[]>();
            try
            {
                foreach (string satir in File.ReadAllLines(KurDosyasi))
                {
                    if (satir.Trim() == "") continue;
                    string[] alan = satir.Split(';');
                    lstKur.Add(new object[] { tarih.Date, alan[0].Trim(), double.Parse(alan[1], CultureInfo.InvariantCulture), double.Parse(alan[2], CultureInfo.InvariantCulture) });
                }
            }
            catch (Exception)
            {
                return false;
            }
            if (lstKur.Count == 0) return false;
            if (!VeriKayit.Calistir(scn, trn, "delete from DovizKur where Tarih=@p0", tarih.Date).Success) return false;
            foreach (object[] kur in lstKur)
            {
                if (!VeriKayit.Calistir(scn, trn, "insert into DovizKur (Tarih, Kod, Alis, Satis) values (@p0, @p1, @p2, @p3)", kur).Success) return false;
            }
            return true;
        }
    }
}
