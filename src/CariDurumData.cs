/*
 * Holds one account's debit and credit totals in one currency for a day, together with risk totals
 * and the time they were last updated, and works out the balances from them. The static helpers
 * treat a List<CariDurumData> as a store keyed by account ID and currency. Durum(liste, id,
 * currency) returns the first match or null, and Sil removes every match. The Durum(liste, item)
 * overload appends without looking for an existing match, so a caller that wants one entry per key
 * removes before adding.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaCari;
using pumaSistem;

namespace pumaService
{
    public class CariDurumData
    {
        long m_lngCariID;
        string m_strParaBirimi;
        DateTime m_dtmTarih;
        double m_dblToplamBorc;
        double m_dblToplamAlacak;
        double m_dblToplamRiskBorc;
        double m_dblToplamRiskAlacak;
        DateTime m_dtmGuncellemeZamani;

        public long CariID
        {
            get { return m_lngCariID; }
            set { m_lngCariID = value; }
        }

        public string ParaBirimi
        {
            get { return m_strParaBirimi; }
            set { m_strParaBirimi = value; }
        }

        public DateTime Tarih
        {
            get { return m_dtmTarih; }
            set { m_dtmTarih = value; }
        }

        public double ToplamBorc
        {
            get { return m_dblToplamBorc; }
            set { m_dblToplamBorc = value; }
        }

        public double ToplamAlacak
        {
            get { return m_dblToplamAlacak; }
            set { m_dblToplamAlacak = value; }
        }

        public double ToplamRiskBorc
        {
            get { return m_dblToplamRiskBorc; }
            set { m_dblToplamRiskBorc = value; }
        }
        public double ToplamRiskAlacak
        {
            get { return m_dblToplamRiskAlacak; }
            set { m_dblToplamRiskAlacak = value; }
        }

        public DateTime GuncellemeZamani
        {
            get { return m_dtmGuncellemeZamani; }
            set { m_dtmGuncellemeZamani = value; }
        }
        /// <summary>
        /// Debit less credit, so it is positive when debits are larger: 500 debit and 200 credit
        /// give 300, while 100 against 250 gives -150.
        /// </summary>
        public double Bakiye
        {
            get { return m_dblToplamBorc - m_dblToplamAlacak; }
        }
        /// <summary>
        /// The same subtraction on the risk totals, which can differ from Bakiye only when the risk
        /// fields are set apart from the plain totals.
        /// </summary>
        public double RiskBakiye
        {
            get { return m_dblToplamRiskBorc - m_dblToplamRiskAlacak; }
        }

        /// <summary>
        /// Tarih is today's date with the time cut off. The totals start at 0 and GuncellemeZamani
        /// at DateTime.MinValue until a caller sets them.
        /// </summary>
        public CariDurumData(long cariid, string parabirimi = "TL")
        {
            m_lngCariID = cariid;
            m_strParaBirimi = parabirimi;
            m_dtmTarih = DateTime.Now.Date;
        }

        public static CariDurumData Durum(List<CariDurumData> liste, long cariid, string parabirimi)
        {
            // Currency is compared with string ==, which is exact and case-sensitive, so "TL" and
            // "tl" are different keys.
            return liste.Find(c => c.CariID == cariid && c.ParaBirimi == parabirimi);
        }

        public static void Sil(List<CariDurumData> liste, long cariid, string parabirimi)
        {
            liste.RemoveAll(c => c.CariID == cariid && c.ParaBirimi == parabirimi);
        }

        public static void Durum(List<CariDurumData> liste, CariDurumData durum)
        {
            liste.Add(durum);
        }
    }
}
