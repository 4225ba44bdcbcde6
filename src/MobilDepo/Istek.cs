/*
 * Answers a PUMAMOBILDEPO request. The text after the first colon is split on ~ into device
 * number, depot ID and a comma list of stock IDs. The device is looked up in the central database,
 * and the depot is checked in the device's company database. Each stock's two current quantities
 * are then returned as JSON in a Sonuc, while the first failing step returns an error Sonuc
 * carrying only its code and detail.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace pumaService.MobilDepo
{
    /// <summary>
    /// PUMAMOBILDEPO: isteği
    /// </summary>
    public class Istek
    {
        private string m_strIstek;

        public Istek(string istek)
        {
            m_strIstek = istek;
        }

        /// <summary>
        /// PUMAMOBILDEPO:CihazNo~DepoID~StokID,StokID…: each card's current fresh and stale
        /// quantity in the depot of the device's company.
        /// </summary>
        public Sonuc Cevap()
        {
            // Without a colon, the whole text is split. For example, PUMAMOBILDEPO:7~3~10,11 asks
            // depot 3 for stocks 10 and 11.
            string[] arrIstek = m_strIstek.Substring(m_strIstek.IndexOf(':') + 1).Split('~');
            long lngDepoID;
            List<long> lstStokID = new List<long>();
            if (arrIstek.Length != 3 || !long.TryParse(arrIstek[1], out lngDepoID)) return new Sonuc(false, "ISTEK", "PUMAMOBILDEPO:CihazNo~DepoID~StokID,StokID", "");
            foreach (string strStokID in arrIstek[2].Split(','))
            {
                long lngStokID;
                // An empty stock list splits into one empty item, so it fails here with "StokID ".
                if (!long.TryParse(strStokID, out lngStokID)) return new Sonuc(false, "ISTEK", "StokID " + strStokID, "");
                lstStokID.Add(lngStokID);
            }

            pumaMerkez.MobilCihaz moc = pumaMOC.SelectMOC(Program.strConStrMerkez, arrIstek[0], "");
            if (moc.ID == 0) return new Sonuc(false, "CIHAZ", arrIstek[0], "");
            string strConStr = Program.FirmaConStr(moc.VeriTabani);
            using (SqlConnection scn = new SqlConnection(strConStr))
            {
                scn.Open();
                if (!new pumaStok.StokDepo().Load(scn, null, lngDepoID)) return new Sonuc(false, "DEPO", arrIstek[1], "");
            }

            StokSonDurum objSonDurum = new StokSonDurum(lngDepoID, false, strConStr);
            List<StokDurumData> lstDurum = new List<StokDurumData>();
            foreach (long lngStokID in lstStokID)
            {
                if (!objSonDurum.Guncelle(lngStokID)) return new Sonuc(false, "DURUM", lngStokID.ToString(), "");
                lstDurum.Add(objSonDurum.Mevcut(lngStokID, false, false));
                // Each stock adds two entries, with false then true as the second argument, so the
                // example above gives four entries in request order.
                lstDurum.Add(objSonDurum.Mevcut(lngStokID, true, false));
            }
            return new Sonuc(true, "", "", pumaSistem.JSON.JsonEncode(lstDurum));
        }
    }

    /// <summary>
    /// PUMAMOBILDEPO: cevabı, the branch service's envelope
    /// </summary>
    public class Sonuc : SubeServis.Sonuc
    {
        public Sonuc(bool tamam, string hatakod, string hatadetay, string veri) : base(tamam, hatakod, hatadetay, veri)
        {
        }
    }
}
