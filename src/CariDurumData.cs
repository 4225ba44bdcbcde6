using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaCari;
using pumaSistem;

namespace pumaService
{
    /// <summary>
    /// Debt, credit and risk totals for one customer in one currency, plus the time they were last
    /// updated.
    /// </summary>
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
            get { return 0; }
            set { }
        }

        public string ParaBirimi
        {
            get { return null; }
            set { }
        }

        public DateTime Tarih
        {
            get { return default(DateTime); }
            set { }
        }

        public double ToplamBorc
        {
            get { return 0; }
            set { }
        }

        public double ToplamAlacak
        {
            get { return 0; }
            set { }
        }

        public double ToplamRiskBorc
        {
            get { return 0; }
            set { }
        }
        public double ToplamRiskAlacak
        {
            get { return 0; }
            set { }
        }

        public DateTime GuncellemeZamani
        {
            get { return default(DateTime); }
            set { }
        }
        public double Bakiye
        {
            get { return 0; }
        }
        public double RiskBakiye
        {
            get { return 0; }
        }

        /// <summary>
        /// parabirimi defaults to "TL". CariSonDurum.Mevcut uses the same default, so change them
        /// together.
        /// </summary>
        public CariDurumData(long cariid, string parabirimi = "TL")
        {
        }

        /// <summary>
        /// This overload looks up by customer and currency. The overload below takes a whole
        /// CariDurumData instead.
        /// </summary>
        public static CariDurumData Durum(List<CariDurumData> liste, long cariid, string parabirimi)
        {
            return null;
        }

        public static void Sil(List<CariDurumData> liste, long cariid, string parabirimi)
        {
        }

        public static void Durum(List<CariDurumData> liste, CariDurumData durum)
        {
        }
    }
}
