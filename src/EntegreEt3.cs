/*
 * Posts one company's queued ServisEntegrasyon rows whose Yer begins with islem, in ID order, and
 * marks each row Tamam or Hata afterwards. SubeISU_ rows go to the branch service instead and are
 * not marked here. Mobile rows run through Uygula, which picks a handler by the first part of Yer
 * inside one transaction of the company's database.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaService
{
    /// <summary>
    /// Bir firmanın kuyruktaki kayıtlarını sırayla entegre eder.
    /// </summary>
    public class EntegreEt3
    {
        /// <summary>
        /// Posts the company's queued rows (those whose Yer starts with islem) in order, each by the
        /// handler its Yer names, and marks each with its outcome.
        /// </summary>
        public void EntegreEt(string firma, string islem)
        {
            using (SqlConnection scnMerkez = new SqlConnection(Program.strConStrMerkez))
            {
                scnMerkez.Open();
                List<KeyValuePair<string, long>> lstKayit = new List<KeyValuePair<string, long>>();
                // Inside LIKE, a % or _ within islem also acts as a wildcard. The keys are
                // collected and the reader closed before any row is processed, because each record
                // is then built and saved on this same connection.
                using (SqlCommand scmd = VeriKayit.Komut(scnMerkez, null, "select Yer, SiraNo from ServisEntegrasyon where VeriTabani=@p0 and Entegrasyon=@p1 and Yer like @p2 order by ID", firma, (int)pumaMerkez.ServisEntegrasyon.Entegrasyon.Kuyruk, islem + "%"))
                using (SqlDataReader enm = scmd.ExecuteReader())
                {
                    while (enm.Read()) lstKayit.Add(new KeyValuePair<string, long>(enm.GetString(0), enm.GetInt64(1)));
                }
                foreach (KeyValuePair<string, long> kayit in lstKayit)
                {
                    pumaMerkez.ServisEntegrasyon kse = new pumaMerkez.ServisEntegrasyon(scnMerkez, null, firma, kayit.Key, kayit.Value);
                    if (kse.Yer.StartsWith("SubeISU_"))
                    {
                        // The number after the first underscore selects the ServisFirmaBaglanti.
                        // The continue leaves the record's status to that call.
                        SubeServis.Entegrasyon.Baslat(kse, new pumaMerkez.ServisFirmaBaglanti(scnMerkez, null, convert.cint(kse.Yer.Split('_')[1])));
                        continue;
                    }
                    bool blnSonuc;
                    try
                    {
                        blnSonuc = Uygula(scnMerkez, firma, kse);
                    }
                    catch (Exception ex)
                    {
                        Program.LogHataEx("EntegreEt3 " + kse.Yer, ex);
                        blnSonuc = false;
                    }
                    // A false result and a thrown exception both end as Hata, so one bad row never
                    // stops the rest of the queue.
                    kse.Entegrason = blnSonuc ? pumaMerkez.ServisEntegrasyon.Entegrasyon.Tamam : pumaMerkez.ServisEntegrasyon.Entegrasyon.Hata;
                    kse.EntegrasyonZamani = DateTime.Now;
                    kse.Save(scnMerkez, null);
                }
            }
        }

        /// <summary>
        /// A mobile device's row (Yer: kind_deviceID_time), posted in one transaction of the company.
        /// </summary>
        private bool Uygula(SqlConnection scnMerkez, string firma, pumaMerkez.ServisEntegrasyon kse)
        {
            string[] arrYer = kse.Yer.Split('_');
            pumaMerkez.MobilCihaz moc = new pumaMerkez.MobilCihaz();
            // Yer needs at least two parts, and its second part must load a MobilCihaz. Otherwise
            // the row fails without opening the company database and without a log entry.
            if (arrYer.Length < 2 || !moc.Load(scnMerkez, null, convert.cint(arrYer[1]))) return false;

            using (SqlConnection scn = new SqlConnection(Program.FirmaConStr(firma)))
            {
                scn.Open();
                SqlTransaction trn = scn.BeginTransaction();
                bool blnSonuc;
                if (arrYer[0] == "STOKURL")
                {
                    ResultInfo objSonuc = pumaMOC.SaveData(scn, trn, moc, new pumaMOCSevkiyat(), new pumaServiceHavuz(new pumaEntegrasyon.Servis(scn, trn, "MOBIL")), kse.Kayit);
                    // A null result counts as failure and is logged with an empty message.
                    blnSonuc = objSonuc != null && objSonuc.Success;
                    if (!blnSonuc) Program.LogHata("EntegreEt3 " + kse.Yer, objSonuc == null ? "" : objSonuc.Information);
                }
                else if (arrYer[0] == "KASA")
                    blnSonuc = pumaMobilKasa.Kayit(scn, trn, moc, kse.Kayit);
                else if (arrYer[0] == "MOBSUBE")
                    blnSonuc = new pumaMobilSube(moc).Kayit(scn, trn, kse.Kayit);
                else
                    blnSonuc = false;
                // Only a true result commits. If a handler throws, disposing the connection rolls
                // the open transaction back, and EntegreEt logs the exception.
                if (blnSonuc) trn.Commit(); else trn.Rollback();
                return blnSonuc;
            }
        }
    }
}
