/*
 * Rolls company databases into the new year. Each PUMADB_ database of last year that has no
 * this-year twin gets a new database built from Sql\Firma.sql, with its card tables copied along
 * with their IDs. It also gets one opening movement per nonzero customer balance and per nonzero
 * depot stock. Kontrol picks the pairs and calls Devret, which creates the database, then fills it
 * in one transaction while reading the old database on a second connection. Kaydet turns failed
 * saves into exceptions, so one rollback path covers every failure.
 */
using pumaCari;
using pumaSistem;
using pumaStok;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;

namespace pumaService
{
    /// <summary>
    /// Devir kontrolü; servis zamanlayıcısı kendi thread'inde başlatır. Bu yılın veritabanı olmayan,
    /// geçen yılınki olan her firma (PUMADB_FIRMA_YIL) için yeni yılın veritabanını firma betiğinden
    /// (uygulama klasöründeki Sql\Firma.sql) açar; kartları aynı ID'lerle, kapanış bakiyelerini açılış
    /// hareketi (IslemTipi Devir) olarak aktarır.
    /// </summary>
    public static class Devir
    {
        #region İşlemler
        /// <summary>
        /// Any exception is logged once here and ends the loop, so the remaining companies wait for
        /// the next run. That includes a Devret failure before its transaction starts. The flag
        /// below is cleared either way.
        /// </summary>
        public static void Kontrol()
        {
            try
            {
                int intYil = DateTime.Now.Year;
                List<string> lstDB = Program.DB_List();
                foreach (string strEski in lstDB)
                {
                    if (!strEski.ToUpper().StartsWith("PUMADB_") || !strEski.EndsWith("_" + (intYil - 1))) continue;
                    // The last four characters, the year, are replaced: with intYil = Y,
                    // PUMADB_X_(Y-1) becomes PUMADB_X_Y. Only the prefix test above ignores letter
                    // case.
                    string strYeni = strEski.Substring(0, strEski.Length - 4) + intYil;
                    if (lstDB.Exists(db => db.Equals(strYeni, StringComparison.OrdinalIgnoreCase))) continue;
                    Devret(strEski, strYeni, intYil);
                }
            }
            catch (Exception ex)
            {
                Program.LogHata("Devir", ex.Message, true);
            }
            Program.blnDevirKontrol = false;
        }

        private static void Devret(string eski, string yeni, int yil)
        {
            // The script is read before anything is created, from the Sql folder beside the
            // assembly file, so a missing script fails before the database exists.
            string strBetik = File.ReadAllText(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Devir).Assembly.CodeBase).LocalPath), "Sql", "Firma.sql"));
            string strConStr = Cryptography.Decrypt(Program.strConStr, false, Program.strConfigKey);
            using (SqlConnection scn = new SqlConnection(strConStr))
            {
                scn.Open();
                // The database is created outside the transaction below, so it stays if that
                // transaction rolls back. Later Kontrol runs then find it in the list and skip
                // this company.
                VeriKayit.Komut(scn, null, "CREATE DATABASE [" + yeni + "]").ExecuteNonQuery();
            }

            using (SqlConnection scnEski = new SqlConnection(Program.FirmaConStr(eski)))
            {
                using (SqlConnection scnYeni = new SqlConnection(Program.FirmaConStr(yeni)))
                {
                    scnEski.Open();
                    scnYeni.Open();
                    // All writes go through trn on the new database. The old database is only
                    // read, with no transaction.
                    SqlTransaction trn = scnYeni.BeginTransaction();
                    try
                    {
                        // The whole script goes as one SqlCommand, so it must be a single batch
                        // without GO lines. Its objects exist only if trn commits.
                        VeriKayit.Komut(scnYeni, trn, strBetik).ExecuteNonQuery();
                        // Cards come first so the opening movements below can keep the old CariID,
                        // StokID and DepoID unchanged.
                        foreach (string strTablo in new string[] { "CariKart", "StokKarti", "StokDepo", "HavuzParametre", "Parametre" })
                            Kopyala(scnEski, scnYeni, trn, strTablo);

                        DateTime dteTarih = new DateTime(yil, 1, 1);
                        string strAciklama = "Devir " + eski;
                        int intCari = 0, intStok = 0;
                        using (SqlDataReader enm = VeriKayit.Komut(scnEski, null, "select CariID, sum(Borc - Alacak) from CariHareket group by CariID").ExecuteReader())
                        while (enm.Read())
                        {
                            // Rounding to four places drops float residue. For example, Borc 150
                            // and Alacak 200 give -50, saved as Alacak 50 and Borc 0.
                            double dblBakiye = Math.Round(Convert.ToDouble(enm[1]), 4);
                            if (dblBakiye == 0) continue;
                            CariHareket objCari = new CariHareket();
                            objCari.Tarih = dteTarih;
                            objCari.CariID = Convert.ToInt64(enm[0]);
                            objCari.IslemTipi = (int)CariHareket.CariIslemTipi.Devir;
                            objCari.Borc = dblBakiye > 0 ? dblBakiye : 0;
                            objCari.Alacak = dblBakiye < 0 ? -dblBakiye : 0;
                            objCari.Aciklama = strAciklama;
                            Kaydet(objCari.Save(scnYeni, trn));
                            intCari++;
                        }
                        // Grouping on BayatStok as well gives fresh and stale stock of one card
                        // and depot separate opening rows.
                        using (SqlDataReader enm = VeriKayit.Komut(scnEski, null, "select DepoID, StokID, sum(Giris - Cikis), BayatStok from StokHareket group by DepoID, StokID, BayatStok").ExecuteReader())
                        while (enm.Read())
                        {
                            double dblMiktar = Math.Round(Convert.ToDouble(enm[2]), 4);
                            if (dblMiktar == 0) continue;
                            StokHareket objStok = new StokHareket();
                            objStok.Tarih = dteTarih;
                            objStok.DepoID = Convert.ToInt64(enm[0]);
                            objStok.StokID = Convert.ToInt64(enm[1]);
                            objStok.BayatStok = Convert.ToBoolean(enm[3]);
                            objStok.IslemTipi = (int)StokHareket.StokIslemTipi.Devir;
                            objStok.Giris = dblMiktar > 0 ? dblMiktar : 0;
                            objStok.Cikis = dblMiktar < 0 ? -dblMiktar : 0;
                            objStok.Aciklama = strAciklama;
                            Kaydet(objStok.Save(scnYeni, trn));
                            intStok++;
                        }
                        trn.Commit();
                        Program.LogBilgi("Devir", eski + " -> " + yeni + ": " + intCari + " cari, " + intStok + " stok açılış hareketi", true);
                    }
                    catch (Exception ex)
                    {
                        trn.Rollback();
                        Program.LogHata("Devir " + yeni, ex.Message, true);
                    }
                }
            }
        }

        /// <summary>
        /// Bir kart tablosunun satırlarını ID'leriyle yeni yıla yazar.
        /// </summary>
        private static void Kopyala(SqlConnection eski, SqlConnection yeni, SqlTransaction trn, string tablo)
        {
            // Column names come from this reader, so the script must give the new table the same
            // columns. SQL Server also rejects SET IDENTITY_INSERT on a table with no identity
            // column, which would roll the whole rollover back.
            using (SqlDataReader enm = VeriKayit.Komut(eski, null, "select * from " + tablo).ExecuteReader())
            {
                while (enm.Read())
                {
                    object[] degerler = new object[enm.FieldCount];
                    enm.GetValues(degerler);
                    List<string> lstAlan = new List<string>(), lstDeger = new List<string>();
                    for (int i = 0; i < enm.FieldCount; i++)
                    {
                        lstAlan.Add(enm.GetName(i));
                        lstDeger.Add("@p" + i);
                    }
                    // IDENTITY_INSERT is switched on and off within each row's command because SQL
                    // Server allows it on only one table per session at a time.
                    Kaydet(VeriKayit.Calistir(yeni, trn, "SET IDENTITY_INSERT " + tablo + " ON; insert into " + tablo + " (" + string.Join(", ", lstAlan) +
                        ") values (" + string.Join(", ", lstDeger) + "); SET IDENTITY_INSERT " + tablo + " OFF", degerler));
                }
            }
        }

        private static void Kaydet(ResultInfo sonuc)
        {
            if (!sonuc.Success) throw new Exception(sonuc.Information);
        }
        #endregion
    }
}
