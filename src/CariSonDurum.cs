/*
 * Totals account movements into a cache held by each instance and writes each result to the
 * database as today's view row. Guncelle sums the account's CariHareket debits and credits,
 * filtered by the SQL condition given at construction. It copies those sums into the risk totals
 * and replaces the cached entry for that account and currency. It then saves the
 * pumaCariSonDurumView row with the account card's code, type and name. Mevcut answers from the
 * cache and calls Guncelle only when the account has no entry yet, so later calls keep returning
 * those totals until Guncelle runs again.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaCari;
using pumaSistem;

namespace pumaService
{
    public class CariSonDurum
    {
        string m_strConStr;
        string m_strFirmaYil;
        string m_strKosul;
        /// <summary>
        /// Result of the last view save. Guncelle returns its Success, and before any update it is
        /// a fresh ResultInfo.
        /// </summary>
        ResultInfo m_objSonuc;
        List<CariDurumData> m_lstDurum;

        public CariSonDurum(string kosul, bool kiosk, string constr = "")
        {
            m_strKosul = kosul;
            // A non-empty constr always wins. Only when it is empty does kiosk choose between
            // Program's kiosk and live connection strings.
            m_strConStr = constr != "" ? constr : (kiosk ? Program.strConStrKIOSK : Program.strConStrLive);
            // InitialCatalog of the chosen connection string, which is the database name.
            m_strFirmaYil = new SqlConnectionStringBuilder(m_strConStr).InitialCatalog;
            m_objSonuc = new ResultInfo();
            m_lstDurum = new List<CariDurumData>();
        }

        public bool Guncelle(long cariid)
        {
            return Guncelle(true, cariid);
        }

        /// <summary>
        /// Totals the account's movements (those the condition takes) into its state and today's
        /// pumaCariSonDurumView row.
        /// </summary>
        public bool Guncelle(bool sifirla, long cariid)
        {
            CariDurumData objDurum = new CariDurumData(cariid);
            using (SqlConnection scn = new SqlConnection(m_strConStr))
            {
                scn.Open();
                // m_strKosul is appended word for word after " and ", so it must be a valid
                // predicate on CariHareket columns. The account ID goes in as parameter @p0.
                using (SqlCommand scmd = VeriKayit.Komut(scn, null, "select sum(Borc), sum(Alacak) from CariHareket where CariID=@p0" + (m_strKosul == "" ? "" : " and " + m_strKosul), cariid))
                using (SqlDataReader enm = scmd.ExecuteReader())
                {
                    // Read's result is not checked because an aggregate with no GROUP BY returns
                    // exactly one row, with NULL sums when no movement matches.
                    enm.Read();
                    objDurum.ToplamBorc = convert.cdbl(enm[0]);
                    objDurum.ToplamAlacak = convert.cdbl(enm[1]);
                }
                // No cheque portfolio is kept here, so the risk totals are the totals.
                objDurum.ToplamRiskBorc = objDurum.ToplamBorc;
                objDurum.ToplamRiskAlacak = objDurum.ToplamAlacak;
                objDurum.GuncellemeZamani = DateTime.Now;
                // Removing before adding keeps one cached entry per account and currency. The new
                // state is built with the default currency "TL", so only a "TL" lookup in Mevcut
                // can match it.
                CariDurumData.Sil(m_lstDurum, cariid, objDurum.ParaBirimi);
                CariDurumData.Durum(m_lstDurum, objDurum);

                CariKart objCari = new CariKart();
                objCari.Load(scn, null, cariid);
                pumaCariSonDurumView objView = new pumaCariSonDurumView(scn, null, cariid, objDurum.Tarih, objDurum.ParaBirimi);
                objView.CariKod = objCari.Kod;
                objView.CariTip = objCari.Tip;
                objView.CariKisaUnvan = objCari.Isim;
                objView.ToplamBorc = objDurum.ToplamBorc;
                objView.ToplamAlacak = objDurum.ToplamAlacak;
                objView.ToplamRiskBorc = objDurum.ToplamRiskBorc;
                objView.ToplamRiskAlacak = objDurum.ToplamRiskAlacak;
                // The cache entry was replaced before this save, so it holds the new totals even
                // when the save fails and Guncelle returns false.
                m_objSonuc = objView.Save(scn, null);
            }
            return m_objSonuc.Success;
        }

        public CariDurumData Mevcut(long cariid, bool havuz, string parabirimi = "TL")
        {
            // The state held for the account, totalled from its movements the first time it is asked.
            CariDurumData objDurum = CariDurumData.Durum(m_lstDurum, cariid, parabirimi);
            // When the view save fails, this call returns null, but the entry Guncelle already
            // cached is found on the next call without updating again.
            if (objDurum == null && Guncelle(false, cariid)) objDurum = CariDurumData.Durum(m_lstDurum, cariid, parabirimi);
            return objDurum;
        }
    }
}
