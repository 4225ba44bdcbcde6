using System;
using System.Data.SqlClient;
using pumaCari;
using pumaStok;
using pumaHavuz;
using pumaSistem;
using pumaArac;

namespace pumaService
{
    /// <summary>
    /// One shipment, identified by date, shipment number, vehicle, route and driver, for the
    /// CariKart passed as bayi.
    /// </summary>
    public class Sevkiyat
    {
        /// <summary>
        /// Bundles a stock card with its unit, both Ondalik values and its SevkSatir.
        /// </summary>
        public class StokBilgi
        {
            StokKarti m_objStok;
            string m_strBirim;
            int m_intOndalik1;
            int m_intOndalik2;
            int m_intSevkSatir;

            public StokKarti Stok
            {
                get { return null; }
                set { }
            }

            public string Birim
            {
                get { return null; }
                set { }
            }

            public int Ondalik1
            {
                get { return 0; }
                set { }
            }

            public int Ondalik2
            {
                get { return 0; }
                set { }
            }

            public int SevkSatir
            {
                get { return 0; }
                set { }
            }

            public StokBilgi(StokKarti stok, string birim, int ondalik1, int ondalik2, int sevksatir)
            {
            }

            public bool Kontrol()
            {
                return true;
            }
        }

        /// <summary>
        /// Static, so every Sevkiyat shares this one value.
        /// </summary>
        static string KaynakTip = "SEVKIYAT";
        DateTime m_dtmTarih;
        int m_intSevkNo;
        long m_lngAracID;
        long m_lngGuzergahID;
        long m_lngSurucuID;
        CariKart m_objBayi;
        CariHareket m_objNakitTahsilat;
        StokHareketList m_lstSH;
        IrsaliyeFatura m_objIrsaliye;
        EvrakKalemList m_lstIrsaliyeKalem;
        IrsaliyeFaturaList m_lstFatura;
        public StokHareketList Sevkiyatlar
        {
            get { return null; }
        }

        public CariHareket Tahsilat
        {
            get { return null; }
        }

        public IrsaliyeFatura Irsaliye
        {
            get { return null; }
        }

        public IrsaliyeFaturaList Faturalar
        {
            get { return null; }
        }

        /// <summary>
        /// Static, so one depot is shared by every Sevkiyat in the process. m_objSevkDepo below
        /// belongs to each instance.
        /// </summary>
        static StokDepo SevkDepo = null;
        StokDepo m_objSevkDepo;

        /// <summary>
        /// Takes the caller's connection and transaction, like every method of this class that
        /// reads or writes.
        /// </summary>
        public Sevkiyat(SqlConnection scn, SqlTransaction trn, DateTime tarih, int sevkno, long aracid, long guzergahid, long surucuid, CariKart bayi)
        {
        }

        private bool Kontrol()
        {
            return true;
        }

        private ResultInfo HavuzStokKayit(SqlConnection scn, SqlTransaction trn, HavuzStok hs, long id, bool iade)
        {
            return null;
        }

        private ResultInfo HavuzCariKayit(SqlConnection scn, SqlTransaction trn, HavuzCari hc, long id)
        {
            return null;
        }

        private StokHareketList StokHareketListe(SqlConnection scn, SqlTransaction trn)
        {
            return null;
        }

        private CariHareket NakitTahsilatYukle(SqlConnection scn, SqlTransaction trn)
        {
            return null;
        }

        public void Yukle(SqlConnection scn, SqlTransaction trn)
        {
        }

        /// <summary>
        /// The sevk1/iade1 and sevk2/iade2 arguments are pairs for the two units. hs is optional
        /// and defaults to null.
        /// </summary>
        public ResultInfo StokIslem(SqlConnection scn, SqlTransaction trn, StokBilgi sb, StokFiyat sf, bool iskonto, double fiyat, double sevk1, double iade1, double sevk2, double iade2, string aciklama, HavuzStok hs = null)
        {
            return null;
        }      

        /// <summary>
        /// hc is optional and defaults to null.
        /// </summary>
        public ResultInfo NakitTahsilat(SqlConnection scn, SqlTransaction trn, int satir, double tutar, string makbuzsno, HavuzCari hc = null)
        {
            return null;
        }

        public ResultInfo BayiIrsaliye(SqlConnection scn, SqlTransaction trn, string elirssno, HavuzIslem havuz = null)
        {
            return null;
        }

        public ResultInfo IrsaliyeDuzelt(SqlConnection scn, SqlTransaction trn)
        {
            return null;
        }

        #region Yukle

        public static ResultInfo BayatSevk(SqlConnection scn, SqlTransaction trn, DateTime tarih, long aracid, long guzergahid, int sevkno, CariKart cari, StokBilgi sb, StokFiyat sf, double fiyat, double miktar)
        {
            return null;
        }

        #endregion

        #region Silme

        public static ResultInfo BedelsizSevk(SqlConnection scn, SqlTransaction trn, DateTime tarih, long aracid, long guzergahid, int sevkno, CariKart cari, StokBilgi sb, double miktar)
        {
            return null;
        }

        public static ResultInfo SevkiyatSil(SqlConnection scn, SqlTransaction trn, DateTime tarih, int sevkno, long aracid, long surucuid, long guzergahid)
        {
            return null;
        }

        #endregion

        public static StokKartiList BayiStokListesi(SqlConnection scn, SqlTransaction trn, long bayiid, DateTime tarih, long aracid, int sevkno, string siralama)
        {
            return null;
        }

        public static bool DinamikSevkiyat(SqlConnection scn, SqlTransaction trn)
        {
            return true;
        }

        #region Arac Sevk

        public static ResultInfo AracSevk(SqlConnection scn, SqlTransaction trn, DateTime tarih, int sevkno, long sevkdepoid, long aracid, StokKarti stok)
        {
            return null;
        }

        /// <summary>
        /// Adds a quantity and the bayat and iade flags to the arguments that AracSevk takes.
        /// </summary>
        private static ResultInfo AracSevkKayit(SqlConnection scn, SqlTransaction trn, DateTime tarih, int sevkno, long sevkdepoid, long aracid, StokKarti stok, double miktar, bool bayat, bool iade)
        {
            return null;
        }

        #endregion
    }
}
