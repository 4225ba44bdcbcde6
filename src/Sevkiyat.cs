/*
 * Records one dispatch of a vehicle to a dealer account: stock movements, a cash collection, and a
 * waybill built from those movements. The constructor fixes the date, dispatch number, vehicle,
 * route, driver and dealer. Each movement, the collection and the waybill header carry the date
 * and the dealer's ID, with source type "SEVKIYAT" and the dispatch number as source ID.
 * SevkiyatSil passes that same type and number to Entegrasyon.Kaldir. StokIslem must run before
 * BayiIrsaliye, because the waybill's total and lines come from the movements StokIslem collects
 * in m_lstSH. All writes go through the connection and transaction the caller passes.
 */
using System;
using System.Data.SqlClient;
using pumaCari;
using pumaStok;
using pumaHavuz;
using pumaSistem;
using pumaPOS;
using pumaPersonel;
using pumaArac;
using pumaMaliyet;

namespace pumaService
{
    public class Sevkiyat
    {
        /// <summary>
        /// Describes one stock card as a dispatch line sees it, with its Birim, Ondalik1, Ondalik2
        /// and SevkSatir values. All of them are passed in at construction and can be set
        /// afterwards. StokIslem reads only Stok.ID from it.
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
                get { return m_objStok; }
                set { m_objStok = value; }
            }

            public string Birim
            {
                get { return m_strBirim; }
                set { m_strBirim = value; }
            }

            public int Ondalik1
            {
                get { return m_intOndalik1; }
                set { m_intOndalik1 = value; }
            }

            public int Ondalik2
            {
                get { return m_intOndalik2; }
                set { m_intOndalik2 = value; }
            }

            public int SevkSatir
            {
                get { return m_intSevkSatir; }
                set { m_intSevkSatir = value; }
            }

            public StokBilgi(StokKarti stok, string birim, int ondalik1, int ondalik2, int sevksatir)
            {
                m_objStok = stok;
                m_strBirim = birim;
                m_intOndalik1 = ondalik1;
                m_intOndalik2 = ondalik2;
                m_intSevkSatir = sevksatir;
            }

            public bool Kontrol()
            {
                return true;
            }
        }

        /// <summary>
        /// Source type put on the movements, the collection and the waybill header, and handed to
        /// Entegrasyon.Kaldir when a dispatch is deleted.
        /// </summary>
        static string KaynakTip = "SEVKIYAT";
        DateTime m_dtmTarih;
        int m_intSevkNo;
        long m_lngAracID;
        long m_lngGuzergahID;
        long m_lngSurucuID;
        CariKart m_objBayi;
        CariHareket m_objNakitTahsilat;
        /// <summary>
        /// Movements saved by StokIslem on this instance, in save order. A movement whose save
        /// failed is never added. BayiIrsaliye totals these and makes one waybill line from each.
        /// </summary>
        StokHareketList m_lstSH;
        /// <summary>
        /// Waybill and its lines from the last BayiIrsaliye call. Each call replaces both, and they
        /// stay null until the first call.
        /// </summary>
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

        static StokDepo SevkDepo = null;
        StokDepo m_objSevkDepo;

        /// <summary>
        /// Only m_lstSH is created here. The collection and the waybill stay null until
        /// NakitTahsilat and BayiIrsaliye run. The dealer card must carry its ID, because every
        /// movement, collection and waybill takes its CariID from it.
        /// </summary>
        public Sevkiyat(SqlConnection scn, SqlTransaction trn, DateTime tarih, int sevkno, long aracid, long guzergahid, long surucuid, CariKart bayi)
        {
            m_dtmTarih = tarih;
            m_intSevkNo = sevkno;
            m_lngAracID = aracid;
            m_lngGuzergahID = guzergahid;
            m_lngSurucuID = surucuid;
            m_objBayi = bayi;
            m_lstSH = new StokHareketList();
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
        /// Writes up to two movements for the stock card, both in the vehicle's depot. One is a
        /// dispatch with Cikis set to sevk1, the other a return with Giris set to iade1. Both use
        /// the same price and description.
        /// </summary>
        public ResultInfo StokIslem(SqlConnection scn, SqlTransaction trn, StokBilgi sb, StokFiyat sf, bool iskonto, double fiyat, double sevk1, double iade1, double sevk2, double iade2, string aciklama, HavuzStok hs = null)
        {
            ResultInfo objSonuc = new ResultInfo(true, "", null);
            // The dispatch is written first and the return second, so within one call the dispatch
            // comes before the return in m_lstSH.
            foreach (bool iade in new bool[] { false, true })
            {
                double miktar = iade ? iade1 : sevk1;
                // An amount of 0 writes nothing. When both amounts are 0, the call returns the
                // initial success result.
                if (miktar == 0) continue;
                StokHareket sh = new StokHareket();
                sh.Tarih = m_dtmTarih;
                sh.StokID = sb.Stok.ID;
                // The vehicle ID is used as the depot ID, so for stock purposes the vehicle is a
                // depot.
                sh.DepoID = m_lngAracID;
                sh.IslemTipi = (int)(iade ? StokHareket.StokIslemTipi.Iade : StokHareket.StokIslemTipi.Sevkiyat);
                // Example: sevk1 = 10 and iade1 = 2 give one movement with Cikis 10 and Giris 0,
                // and a second with Giris 2 and Cikis 0.
                sh.Giris = iade ? miktar : 0;
                sh.Cikis = iade ? 0 : miktar;
                sh.Fiyat = fiyat;
                sh.CariID = m_objBayi.ID;
                sh.Aciklama = aciklama;
                sh.KaynakTip = KaynakTip;
                sh.KaynakID = m_intSevkNo;
                objSonuc = sh.Save(scn, trn);
                // A failed save returns at once, before that movement is added. A dispatch already
                // saved in the same call stays in m_lstSH and in the caller's transaction.
                if (!objSonuc.Success) return objSonuc;
                m_lstSH.Add(sh);
            }
            return objSonuc;
        }      

        /// <summary>
        /// Saves a collection from the dealer as a credit (Alacak) of tutar and replaces any
        /// collection object this instance kept before. With no pool record the payment type is
        /// cash and the description empty. With a pool record, both come from hc.
        /// </summary>
        public ResultInfo NakitTahsilat(SqlConnection scn, SqlTransaction trn, int satir, double tutar, string makbuzsno, HavuzCari hc = null)
        {
            m_objNakitTahsilat = new CariHareket();
            m_objNakitTahsilat.Tarih = m_dtmTarih;
            m_objNakitTahsilat.CariID = m_objBayi.ID;
            m_objNakitTahsilat.IslemTipi = (int)CariHareket.CariIslemTipi.Tahsilat;
            m_objNakitTahsilat.OdemeTipi = hc == null ? (int)CariHareket.CariOdemeTipi.Nakit : hc.OdemeTipi;
            m_objNakitTahsilat.Alacak = tutar;
            m_objNakitTahsilat.EvrakSeriNo = makbuzsno;
            m_objNakitTahsilat.Aciklama = hc == null ? "" : hc.Aciklama;
            m_objNakitTahsilat.KaynakTip = KaynakTip;
            m_objNakitTahsilat.KaynakID = m_intSevkNo;
            return m_objNakitTahsilat.Save(scn, trn);
        }

        /// <summary>
        /// Saves a type-1 waybill for the dealer out of the vehicle depot. It then saves one line
        /// per collected movement, numbered from 1 in m_lstSH order.
        /// </summary>
        public ResultInfo BayiIrsaliye(SqlConnection scn, SqlTransaction trn, string elirssno, HavuzIslem havuz = null)
        {
            m_objIrsaliye = new IrsaliyeFatura();
            m_objIrsaliye.Tip = 1;
            m_objIrsaliye.SeriNo = elirssno;
            m_objIrsaliye.Tarih = m_dtmTarih;
            m_objIrsaliye.CariID = m_objBayi.ID;
            m_objIrsaliye.DepoID = m_lngAracID;
            m_objIrsaliye.Aciklama = havuz == null ? "" : havuz.Aciklama;
            m_objIrsaliye.KaynakTip = KaynakTip;
            m_objIrsaliye.KaynakID = m_intSevkNo;
            // The header total is the net of all movements at their prices. A dispatch of 10 at 5
            // and a return of 2 at 5 give 10*5 + (-2)*5 = 40.
            foreach (StokHareket sh in m_lstSH) m_objIrsaliye.Tutar += (sh.Cikis - sh.Giris) * sh.Fiyat;
            ResultInfo objSonuc = m_objIrsaliye.Save(scn, trn);
            m_lstIrsaliyeKalem = new EvrakKalemList();
            foreach (StokHareket sh in m_lstSH)
            {
                // Once the header or any line fails, the loop stops and that failure is returned.
                // The failed line has already been added to m_lstIrsaliyeKalem, and a failed
                // header leaves that list empty.
                if (!objSonuc.Success) break;
                EvrakKalem ek = new EvrakKalem();
                ek.EvrakID = m_objIrsaliye.ID;
                ek.EvrakTip = "IRSALIYE";
                ek.EvrakSeriNo = elirssno;
                // KalemNo follows the number of lines already added, so lines run 1, 2, 3 in
                // movement order. Each line's KaynakID points back to the movement it came from.
                ek.KalemNo = m_lstIrsaliyeKalem.Count + 1;
                ek.StokID = sh.StokID;
                ek.DepoID = sh.DepoID;
                // A return gives a negative amount and a negative line total: Giris 2 at price 5
                // gives Miktar -2 and Tutar -10.
                ek.Miktar = sh.Cikis - sh.Giris;
                ek.Fiyat = sh.Fiyat;
                ek.Tutar = ek.Miktar * ek.Fiyat;
                ek.KaynakID = sh.ID;
                objSonuc = ek.Save(scn, trn);
                m_lstIrsaliyeKalem.Add(ek);
            }
            return objSonuc;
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
            // Removal goes by source type and dispatch number alone. The date, vehicle, driver and
            // route are not passed on.
            return Entegrasyon.Kaldir(scn, trn, KaynakTip, sevkno);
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

        private static ResultInfo AracSevkKayit(SqlConnection scn, SqlTransaction trn, DateTime tarih, int sevkno, long sevkdepoid, long aracid, StokKarti stok, double miktar, bool bayat, bool iade)
        {
            return null;
        }

        #endregion
    }
}
