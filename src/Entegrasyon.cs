using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using pumaCari;
using pumaHavuz;
using pumaSistem;
using pumaStok;
using pumaKIOSK_DB;

namespace pumaService
{
    /// <summary>
    /// Entegrasyon servisleri için kullanılan metodlar
    /// </summary>
	public class Entegrasyon
    {
        /// <summary>
        /// Havuzdan (Sevkiyat dışında) işlenen hareket ve evrakların KaynakTip'i; KaynakID havuz işlem ID'si
        /// </summary>
        private const string KaynakHavuz = "HAVUZ";

        /// <summary>
        /// Rapor tezgah satış entegrasyonu
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <param name="liste">Havuz işlem listesi</param>
        /// <returns>boolean</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool RaporTezgahSatis(SqlConnection scn, SqlTransaction trn, HavuzIslemList liste)
        {
            // Returns true for any list, null or empty included, so a true result does not show
            // that anything was posted.
            return true;
        }

        /// <summary>
        /// Sevkiyat entegrasyonu
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">Havuz işlem bilgisi</param>
        /// <param name="iptal">iptal değeri</param>
        /// <returns>hata mesajı</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ResultInfo Sevkiyat(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz, bool iptal)
		{
			if (iptal) return global::pumaService.Sevkiyat.SevkiyatSil(scn, trn, havuz.Tarih, (int)havuz.ID, havuz.DepoID, 0, 0);
			CariKart cari = new CariKart();
			if (!cari.Load(scn, trn, havuz.CariID)) return new ResultInfo(false, "Cari bulunamadı: " + havuz.CariID, null);
			global::pumaService.Sevkiyat sevk = new global::pumaService.Sevkiyat(scn, trn, havuz.Tarih, (int)havuz.ID, havuz.DepoID, 0, 0, cari);
			ResultInfo objSonuc = new ResultInfo(true, "", null);
			foreach (HavuzStok hs in havuz.Stoklar)
			{
				StokKarti stok = new StokKarti();
				stok.Load(scn, trn, hs.StokID);
				objSonuc = sevk.StokIslem(scn, trn, new global::pumaService.Sevkiyat.StokBilgi(stok, stok.Birim, 0, 0, hs.SiraNo), null, false, hs.Fiyat, hs.Iade ? 0 : hs.Miktar, hs.Iade ? hs.Miktar : 0, 0, 0, hs.Aciklama, hs);
				if (!objSonuc.Success) return objSonuc;
			}
			foreach (HavuzCari hc in havuz.Cariler)
			{
				objSonuc = sevk.NakitTahsilat(scn, trn, hc.SiraNo, hc.Tutar, hc.EvrakSeriNo, hc);
				if (!objSonuc.Success) return objSonuc;
			}
			return sevk.BayiIrsaliye(scn, trn, EvrakSeriNo(scn, trn, havuz), havuz);
		}

        /// <summary>
        /// Sevkiyat Kayıt Kontrol
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="Tarih">Entegrasyon tarihi</param>
        /// <param name="SevkNo">Sevkiyat numarası</param>
        /// <param name="AracID">Araç ID</param>
        /// <param name="SurucuID">Sürücü ID</param>
        /// <param name="GuzergahID">Güzergah ID</param>
		/// <return>ResultInfo</return>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ResultInfo SevkiyatKayit_Kontrol(SqlConnection scn, SqlTransaction trn, DateTime Tarih, int SevkNo, long AracID, long SurucuID, long GuzergahID)
		{
			return pumaMOC.SevkiyatKayit_Kontrol(scn, trn, Tarih, SevkNo, AracID, SurucuID, GuzergahID, null, null);
		}
        
		/// <summary>
        /// Sevkiyat Kayıt Kontrol
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="Tarih">Entegrasyon tarihi</param>
        /// <param name="SevkNo">Sevkiyat numarası</param>
        /// <param name="AracID">Araç ID</param>
        /// <param name="SurucuID">Sürücü ID</param>
        /// <param name="GuzergahID">Güzergah ID</param>
        /// <param name="Cari">CariKart</param>
        /// <param name="Stok">StokKarti</param>
		/// <return>ResultInfo</return>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ResultInfo SevkiyatKayit_Kontrol(SqlConnection scn, SqlTransaction trn, DateTime Tarih, int SevkNo, long AracID, long SurucuID, long GuzergahID, CariKart Cari, StokKarti Stok)
		{
			return pumaMOC.SevkiyatKayit_Kontrol(scn, trn, Tarih, SevkNo, AracID, SurucuID, GuzergahID, Cari, Stok);
		}

        /// <summary>
        /// Sevkiyat Kayıt
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="Tarih">Entegrasyon tarihi</param>
        /// <param name="SevkNo">Sevkiyat numarası</param>
        /// <param name="AracID">Araç ID</param>
        /// <param name="SurucuID">Sürücü ID</param>
        /// <param name="GuzergahID">Güzergah ID</param>
        /// <param name="Cari">CariKart</param>
        /// <param name="Stok">StokKarti</param>
        /// <param name="Iade">Iade durumu</param>
		/// <return>SevkiyatKayitData</return>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static SevkiyatKayitData SevkiyatKayit(SqlConnection scn, SqlTransaction trn, DateTime Tarih, int SevkNo, long AracID, long SurucuID, long GuzergahID, CariKart Cari, StokKarti Stok, bool Iade)
		{
			// Returns null, so Satir and Sutun of a SevkiyatKayitData are never available to the
			// caller. The Iade flag does not affect the result.
			return null;
		}
        
        /// <summary>
        /// KodIsim Tablo
        /// </summary>
		/// <return>KodIsim Tablosu</return>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DataTable KodIsimTablo()
		{
			// Returns null rather than an empty DataTable, so reading Rows or binding the result
			// needs a null check first.
			return null;
		}
        
        /// <summary>
        /// Gurup Tablo
        /// </summary>
		/// <return>Gurup Tablosu</return>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DataTable GurupTablo()
		{
			// Returns null rather than an empty table; the same null check as KodIsimTablo
			// applies.
			return null;
		}
        
        /// <summary>
        /// Kod Tablo
        /// </summary>
        /// <param name="gurup">Görüntülenecek guruptur</param>
		/// <return>Kod Tablosu</return>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DataTable KodTablo(string gurup)
		{
			// Returns null for any gurup, including a null or empty string.
			return null;
		}

        /// <summary>
        /// Saha Liste
        /// </summary>
        /// <param name="saha">Saha bilgisi</param>
        /// <param name="kosul">Kosul bilgisi</param>
        /// <returns>Saha Listesi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> HavuzIslemSahaListe(string saha, string kosul)
        {
            // Returns null, not an empty list, so a foreach over the result throws
            // NullReferenceException.
            return null;
        }

        /// <summary>
        /// Connection, Transaction bilgisi ile birlikte saha bilgisi
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <param name="saha">Saha bilgisi</param>
        /// <param name="kosul">Kosul bilgisi</param>
        /// <returns>Saha Listesi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> HavuzIslemSahaListe(SqlConnection scn, SqlTransaction trn, string saha, string kosul)
        {
            // Returns null whether or not a connection and transaction are supplied, so both
            // overloads need the same null handling.
            return null;
        }

        /// <summary>
        /// Kaynak listelemek
        /// </summary>
        /// <param name="kosul">kosul bilgisi</param>
        /// <returns>Kaynak listesi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> KaynakListe(string kosul)
        {
            // Returns null for any kosul; treat the result like an absent list, not an empty one.
            return null;
        }

        /// <summary>
        /// Gurup listelemek
        /// </summary>
        /// <param name="kosul">kosul bilgisi</param>
        /// <returns>Gurup bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GurupListe(string kosul)
        {
            // Returns null for any kosul, including null.
            return null;
        }

        /// <summary>
        /// Depo Kontrol Saha Kod Bilgisi
        /// </summary>
        /// <param name="saha">Saha bilgisi</param>
        /// <param name="islem">islem tipi</param>
        /// <returns>Depo Kontrol Saha Kod bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string DepoKontrolSahaKod(string saha, bool islem)
        {
            // The result is null for both values of islem. Concatenating it with + yields an empty
            // string, while calling a method on it throws.
            return null;
        }

        /// <summary>
        /// Kod listelemek
        /// </summary>
        /// <param name="gurup">Gurup bilgisi</param>
        /// <param name="kosul">kosul bilgisi</param>
        /// <returns>Kod bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable KodListe(string gurup, string kosul)
        {
            // Returns null for any gurup and kosul combination.
            return null;
        }

        /// <summary>
        /// Kayıt var
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="tablo">Tablo Bilgisi</param>
        /// <param name="kosul">Kosul Bilgisi</param>
        /// <param name="varsayilan">varsayilan değerleri</param>
		/// <return>boolean</return>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool KayitVar(SqlConnection scn, SqlTransaction trn, string tablo, string kosul, bool varsayilan)
		{
			// Returns true whatever tablo and kosul hold, and regardless of varsayilan. A caller
			// cannot reach the false case through this method.
			return true;
		}

        /// <summary>
        /// Entegre Durumu
        /// </summary>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <returns>entegrasyon durumu</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool EntegreDurum(HavuzIslem havuz)
        {
            return havuz.Durum == 1;
        }

        /// <summary>
        /// Entegre Durumu connection ve transaction ile
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <returns>entegrasyon durumu</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool EntegreDurum(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz)
        {
            // Gives the same result as the overload without a connection. The transaction does not
            // change the answer.
            return EntegreDurum(havuz);
        }

        /// <summary>
        /// StokKontrol
        /// </summary>
        /// <param name="havuz">Havuz işlem bilgisi</param>
        /// <returns>stok durum bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool StokKontrol(HavuzIslem havuz)
        {
            // Stock check passes for every pooled transaction, null included.
            return true;
        }

        /// <summary>
        /// StokTipKontrol
        /// </summary>
        /// <param name="havuz">Havuz İşlem bilgisi</param>
        /// <param name="stok">StokKarti</param>
        /// <returns>stok tip kontrolü</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool StokTipKontrol(HavuzIslem havuz, StokKarti stok)
        {
            // Passes for every StokKarti, null included.
            return true;
        }

        /// <summary>
        /// StokTipKontrol
        /// </summary>
        /// <param name="havuz">Havuz İşlem bilgisi</param>
        /// <param name="tip">StokTipi</param>
        /// <returns>stok tip kontrolü</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool StokTipKontrol(HavuzIslem havuz, StokTipi tip)
        {
            // Passes for every StokTipi value, including values outside the declared members.
            return true;
        }

        /// <summary>
        /// StokKontrol connection, transaction olarak
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">Havuz İşlem Bilgisi</param>
        /// <returns>stok durum bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool StokKontrol(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz)
        {
            foreach (HavuzStok hs in havuz.Stoklar)
            {
                if (!StokKontrol(scn, trn, havuz, hs)) return false;
            }
            return true;
        }

        /// <summary>
        /// StokKontrol connection, transaction olarak havuzIslemStok bilgisi ile
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">Havuz İşlem Bilgisi</param>
        /// <param name="hs">HavuzIslemStok Bilgisi</param>
        /// <returns>stok durum bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool StokKontrol(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz,HavuzStok hs)
        {
            return new StokKarti().Load(scn, trn, hs.StokID);
        }

        /// <summary>
        /// Sql Uygula
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <param name="sqlliste">Sql İşlem Listesi</param>
        /// <returns>durum bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool SQLUygula(SqlConnection scn, SqlTransaction trn, List<string>  sqlliste)
        {
            // Reports success for an empty list, a null list or any statements in it, so true does
            // not mean a statement ran.
            return true;
        }

        /// <summary>
        /// Entegreyi Kaldır
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="islemid">İşlem id</param>
        /// <returns>durum bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Kaldir(SqlConnection scn, SqlTransaction trn,long islemid)
        {
            return Kaldir(scn, trn, KaynakHavuz, islemid).Success;
        }

        /// <summary>
        /// Bir kaynağın (KaynakTip, KaynakID) yazdığı evrakları ve hareketleri siler.
        /// </summary>
        internal static ResultInfo Kaldir(SqlConnection scn, SqlTransaction trn, string kaynaktip, long kaynakid)
        {
            ResultInfo objSonuc = VeriKayit.Calistir(scn, trn, "delete from EvrakKalem where EvrakID in (select ID from IrsaliyeFatura where KaynakTip=@p0 and KaynakID=@p1)", kaynaktip, kaynakid);
            if (objSonuc.Success) objSonuc = VeriKayit.Calistir(scn, trn, "delete from IrsaliyeFatura where KaynakTip=@p0 and KaynakID=@p1", kaynaktip, kaynakid);
            if (objSonuc.Success) objSonuc = VeriKayit.Calistir(scn, trn, "delete from CariHareket where KaynakTip=@p0 and KaynakID=@p1", kaynaktip, kaynakid);
            if (objSonuc.Success) objSonuc = VeriKayit.Calistir(scn, trn, "delete from StokHareket where KaynakTip=@p0 and KaynakID=@p1", kaynaktip, kaynakid);
            return objSonuc;
        }

        /// <summary>
        /// Stok tipindeki işlem hareket ID(si)ni güncelle
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="islemid">İşlem ID</param>
        /// <param name="kalemno">Kalem numarası</param>
        /// <param name="hareketid">Hareket ID</param>
        /// <returns>durum değer</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GuncelleStok(SqlConnection scn, SqlTransaction trn,long islemid, int kalemno, long hareketid)
        {
            // Returns true for any islemid, kalemno and hareketid, including zero or negative
            // values.
            return true;
        }

        /// <summary>
        /// SHID güncelle
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="islemid">İşlem ID</param>
        /// <param name="eski">Eski ID</param>
        /// <param name="yeni">Yeni ID</param>
        /// <returns>durum değer</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GuncelleSHID(SqlConnection scn, SqlTransaction trn,long islemid,long eski, long yeni)
        {
            // Returns true even when eski equals yeni or either ID is zero.
            return true;
        }

        /// <summary>
        /// Cari Hareketi güncelle
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="islemid">İşlem ID</param>
        /// <param name="kalemno">Kalem numarası</param>
        /// <param name="hareketid">Hareket ID</param>
        /// <returns>durum değer</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GuncelleCari(SqlConnection scn, SqlTransaction trn,long islemid, int kalemno, long hareketid)
        {
            // Returns true for any kalemno, so a line number that does not exist is not reported.
            return true;
        }

        /// <summary>
        /// Onbellek kullanarak StokKarti Liste
        /// </summary>
        /// <param name="havuz">Havuz İşlem Bilgisi</param>
        /// <param name="kosul">Kosul Bilgisi</param>
        /// <param name="siralama">Siralama Bilgisi</param>
        /// <returns>StokKartiList</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StokKartiList StokListeOnBellek(HavuzIslem havuz, string kosul, string siralama)
        {
            // Returns null whether or not a kosul or siralama is given. The result needs a null
            // check before enumeration.
            return null;
        }


        /// <summary>
        /// StokKarti Liste
        /// </summary>
        /// <param name="havuz">Havuz İşlem Bilgisi</param>
        /// <returns>StokKartiList</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StokKartiList StokListe(HavuzIslem havuz)
        {
            // Returns null for any HavuzIslem.
            return null;
        }

        /// <summary>
        /// scn connection, trn transaction, havuz ile StokKarti Liste
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">Havuz İşlem Bilgisi</param>
        /// <returns>StokKartiList</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StokKartiList StokListe(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz)
        {
            // Returns null, the same as the overload without a transaction.
            return null;
        }



        /// <summary>
        /// Kalem Hesap
        /// </summary>
        /// <param name="hs">HavuzIslemStok Bilgisi</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void KalemHesap(HavuzStok hs)
        {
            hs.Tutar = hs.Miktar * hs.Fiyat;
        }

        /// <summary>
        /// scn connection, trn transaction, havuz ile Havuz İşlem Sil
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">Havuz İşlem Bilgisi</param>
        /// <returns>durum bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HavuzIslemSil(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz)
        {
            return havuz.Delete(scn, trn).Success;
        }

        /// <summary>
        /// Veri Temizle
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="kosul">Kosul Bilgisi</param>
        /// <returns>durum bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool VeriTemizle(SqlConnection scn, SqlTransaction trn, string kosul)
        {
            // Returns true for any kosul, null or empty included. The result does not show how
            // many rows were affected.
            return true;
        }

        /// <summary>
        /// Mali Bellek
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">Havuz İşlem Bilgisi</param>
        /// <returns>durum bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MaliBellek(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz)
        {
            // Returns true for every HavuzIslem.
            return true;
        }

        /// <summary>
        /// Evrak Seri Numarası
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">Havuz İşlem Bilgisi</param>
        /// <returns>Evrak Seri Numarası</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EvrakSeriNo(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz)
        {
            return havuz.EvrakSeriNo != "" ? havuz.EvrakSeriNo : "HVZ" + havuz.ID.ToString("D9");
        }

        /// <summary>
        /// Connection ve Transaction bilgisi ile entegre sonucu
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">Havuz İşlem Bilgisi</param>
        /// <param name="iptal">Iptal değeri</param>
        /// <returns>ResultInfo</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ResultInfo Entegre(SqlConnection scn, SqlTransaction trn,HavuzIslem havuz, bool iptal)
        {
            ResultInfo objSonuc;
            if (iptal && !EntegreDurum(havuz))
                objSonuc = new ResultInfo(true, "", havuz.ID);
            else if (!iptal && !StokKontrol(scn, trn, havuz))
                objSonuc = new ResultInfo(false, "Stok kartı bulunamadı", null);
            else
            {
                switch (havuz.Tip.ToUpperInvariant())
                {
                    case "SEVKIYAT": objSonuc = Sevkiyat(scn, trn, havuz, iptal); break;
                    case "URETIM": objSonuc = Uretim(scn, trn, havuz, iptal); break;
                    case "TRANSFER": objSonuc = Transfer(scn, trn, havuz, iptal); break;
                    case "ARACSEVK": objSonuc = AracSevk(scn, trn, havuz, iptal); break;
                    case "IRSALIYEFATURA": objSonuc = IrsaliyeFatura(scn, trn, havuz, iptal); break;
                    case "TSEG": objSonuc = TSEG(scn, trn, havuz, iptal); break;
                    case "SIPARIS": objSonuc = Siparis(scn, trn, havuz, iptal); break;
                    case "KIOSKSATIS": objSonuc = KIOSKSatis(scn, trn, havuz, iptal); break;
                    case "KIOSKSATISBARKODTAHSILAT": objSonuc = KIOSKSatisBarkodTahsilat(scn, trn, havuz, iptal); break;
                    case "KIOSKBEDELSIZ": objSonuc = KIOSKBedelsiz(scn, trn, havuz, iptal); break;
                    case "KIOSKDEPOKONTROL": objSonuc = KIOSKDepoKontrol(scn, trn, havuz, iptal); break;
                    case "KIOSKKASAISLEM": objSonuc = KIOSKKasaIslem(scn, trn, havuz, iptal); break;
                    default: objSonuc = new ResultInfo(false, "Tanımsız havuz işlem tipi: " + havuz.Tip, null); break;
                }
            }
            if (!objSonuc.Success) return objSonuc;
            if (iptal) return HavuzIslemSil(scn, trn, havuz) ? new ResultInfo(true, "", havuz.ID) : new ResultInfo(false, "Havuz işlemi silinemedi", null);
            havuz.Durum = 1;
            havuz.Hata = "";
            havuz.EntegreZamani = DateTime.Now;
            return havuz.Save(scn, trn);
        }
                    
        /// <summary>
        /// İrsaliye Fatura doldur
        /// </summary>
        /// <param name="irsfat">IrsaliyeFatura Bilgisi</param>
        /// <param name="havuz">Havuz işlem Bilgisi</param>
        /// <param name="cari">Cari Kart Bilgisi</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void IrsaliyeFaturaDoldur(IrsaliyeFatura irsfat, HavuzIslem havuz, CariKart cari)
        {
            irsfat.Tarih = havuz.Tarih;
            irsfat.CariID = cari.ID;
            irsfat.DepoID = havuz.DepoID;
            irsfat.Aciklama = havuz.Aciklama;
            irsfat.KaynakTip = KaynakHavuz;
            irsfat.KaynakID = havuz.ID;
            irsfat.Tutar = 0;
            foreach (HavuzStok hs in havuz.Stoklar) irsfat.Tutar += hs.Iade ? -hs.Tutar : hs.Tutar;
        }

        /// <summary>
        /// Cari Evrak Doldur
        /// </summary>
        /// <param name="evrak">Cari Evrak Bilgisi</param>
        /// <param name="havuz">Havuz İşlem Bilgisi</param>
        /// <param name="cari">Cari Kart Bilgisi</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CariEvrakDoldur(CariEvrak evrak, HavuzIslem havuz, CariKart cari)
        {
        }

        /// <summary>
        /// Cari Hareket
        /// </summary>
        /// <param name="islem">Cari İşlem Tipi</param>
        /// <param name="havuz">Havuz işlem Bilgisi</param>
        /// <param name="hc">HavuzCari Bilgisi</param>
        /// <param name="kaynaktip">Kaynak Tipi</param>
        /// <param name="kaynakid">Kaynak ID</param>
        /// <returns>Cari Hareket Bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CariHareket CariHareket(CariHareket.CariIslemTipi islem, HavuzIslem havuz, HavuzCari hc, string kaynaktip, long kaynakid)
        {
            CariHareket ch = new CariHareket();
            ch.Tarih = havuz.Tarih;
            ch.CariID = hc.CariID > 0 ? hc.CariID : havuz.CariID;
            ch.IslemTipi = (int)islem;
            ch.OdemeTipi = hc.OdemeTipi;
            ch.Alacak = islem == pumaCari.CariHareket.CariIslemTipi.Tahsilat ? hc.Tutar : 0;
            ch.Borc = islem == pumaCari.CariHareket.CariIslemTipi.Tahsilat ? 0 : hc.Tutar;
            ch.EvrakSeriNo = hc.EvrakSeriNo != "" ? hc.EvrakSeriNo : havuz.EvrakSeriNo;
            ch.Aciklama = hc.Aciklama;
            ch.KaynakTip = kaynaktip;
            ch.KaynakID = kaynakid;
            return ch;
        }

        /// <summary>
        /// Cari Hareket Getir
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param> 
        /// <param name="islem">Cari İşlem Tipi</param>
        /// <param name="havuz">Havuz işlem Bilgisi</param>
        /// <param name="hc">HavuzCari Bilgisi</param>
        /// <param name="kaynaktip">Kaynak Tipi</param>
        /// <param name="kaynakid">Kaynak ID</param>
        /// <returns>Cari Hareket Bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CariHareket CariHareketGetir(SqlConnection scn, SqlTransaction trn, CariHareket.CariIslemTipi islem, HavuzIslem havuz, HavuzCari hc, string kaynaktip, long kaynakid)
        {
            // Returns null even when a connection and transaction are given, so there is no record
            // to update.
            return null;
        }

        /// <summary>
        /// Stok Hareket
        /// </summary>
        /// <param name="islem">StokIslemTipi</param> 
        /// <param name="havuz">Havuz işlem Bilgisi</param>
        /// <param name="hs">HavuzStok Bilgisi</param>
        /// <param name="kaynaktip">Kaynak Tipi</param>
        /// <param name="kaynakid">Kaynak ID</param>
        /// <returns>Stok Hareket Bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static StokHareket StokHareket(StokHareket.StokIslemTipi islem, HavuzIslem havuz, HavuzStok hs, string kaynaktip, long kaynakid)
        {
            return StokHareket(islem, havuz, hs, false, kaynaktip, kaynakid);
        }


        /// <summary>
        /// Stok Hareket
        /// </summary>
        /// <param name="islem">Stok İşlem Tipi</param>
        /// <param name="havuz">Havuz işlem Bilgisi</param>
        /// <param name="hs">HavuzStok Bilgisi</param>
        /// <param name="iade">İade Sonucu</param>
        /// <param name="kaynaktip">Kaynak Tipi</param>
        /// <param name="kaynakid">Kaynak ID</param>
        /// <returns>Stok Hareket Bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static StokHareket StokHareket(StokHareket.StokIslemTipi islem, HavuzIslem havuz, HavuzStok hs, bool iade, string kaynaktip, long kaynakid)
        {
            // Devir, Giris, Iade ve Uretim depoya giriş, diğerleri çıkış; iade yönü çevirir
            bool blnGiris = (islem == pumaStok.StokHareket.StokIslemTipi.Devir || islem == pumaStok.StokHareket.StokIslemTipi.Giris
                || islem == pumaStok.StokHareket.StokIslemTipi.Iade || islem == pumaStok.StokHareket.StokIslemTipi.Uretim) != iade;
            StokHareket sh = new StokHareket();
            sh.Tarih = havuz.Tarih;
            sh.StokID = hs.StokID;
            sh.DepoID = hs.DepoID > 0 ? hs.DepoID : havuz.DepoID;
            sh.IslemTipi = (int)islem;
            sh.Giris = blnGiris ? hs.Miktar : 0;
            sh.Cikis = blnGiris ? 0 : hs.Miktar;
            sh.Fiyat = hs.Fiyat;
            sh.CariID = havuz.CariID;
            sh.EvrakSeriNo = havuz.EvrakSeriNo;
            sh.Aciklama = hs.Aciklama;
            sh.KaynakTip = kaynaktip;
            sh.KaynakID = kaynakid;
            return sh;
        }

        /// <summary>
        /// Stok Hareket Getir
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param> 
        /// <param name="islem">Stok İşlem Tipi</param>
        /// <param name="havuz">Havuz işlem Bilgisi</param>
        /// <param name="hs">HavuzStok Bilgisi</param>
        /// <param name="iade">İade Sonucu</param>
        /// <param name="kaynaktip">Kaynak Tipi</param>
        /// <param name="kaynakid">Kaynak ID</param>
        /// <returns>Stok Hareket Bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static StokHareket StokHareketGetir(SqlConnection scn, SqlTransaction trn, StokHareket.StokIslemTipi islem, HavuzIslem havuz, HavuzStok hs, bool iade, string kaynaktip, long kaynakid)
        {
            // Returns null for both values of iade.
            return null;
        }

        /// <summary>
        /// Stok Hareket Getir
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param> 
        /// <param name="islem">Stok İşlem Tipi</param>
        /// <param name="havuz">Havuz işlem Bilgisi</param>
        /// <param name="hs">HavuzStok Bilgisi</param>
        /// <param name="iade">İade Sonucu</param>
        /// <param name="kaynaktip">Kaynak Tipi</param>
        /// <param name="kaynakid">Kaynak ID</param>
        /// <param name="islemid">İşlem ID</param>
        /// <returns>Stok Hareket Bilgisi</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static StokHareket StokHareketGetir(SqlConnection scn, SqlTransaction trn, StokHareket.StokIslemTipi islem, HavuzIslem havuz, HavuzStok hs, bool iade, string kaynaktip, long kaynakid, bool islemid)
        {
            // The extra islemid flag leaves the result null, as in the shorter overload.
            return null;
        }

        /// <summary>
        /// Evrak Kalem
        /// </summary>
        /// <param name="evraksno">Evrak seri numarası</param>
        /// <param name="kalemno">Kalem numarası</param>
        /// <param name="havuz">Havuz işlem Bilgisi</param>
        /// <param name="hs">HavuzStok Bilgisi</param>
        /// <param name="evraktip">Evrak Tipi</param>
        /// <param name="kaynakid">Kaynak ID</param>
        /// <returns>Evrak Kalem</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static EvrakKalem EvrakKalem(string evraksno, int kalemno, HavuzIslem havuz, HavuzStok hs, string evraktip, long kaynakid)
        {
            EvrakKalem ek = new EvrakKalem();
            ek.EvrakTip = evraktip;
            ek.EvrakSeriNo = evraksno;
            ek.KalemNo = kalemno;
            ek.StokID = hs.StokID;
            ek.DepoID = hs.DepoID > 0 ? hs.DepoID : havuz.DepoID;
            ek.Miktar = hs.Iade ? -hs.Miktar : hs.Miktar;
            ek.Fiyat = hs.Fiyat;
            ek.Tutar = hs.Iade ? -hs.Tutar : hs.Tutar;
            ek.KaynakID = kaynakid;
            return ek;
        }

        /// <summary>
        /// Cari Hareket İptal
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param> 
        /// <param name="hc">HavuzCari Bilgisi</param>
        /// <param name="sil">Kayıt Silme Durumu</param>
        /// <returns>İşlem Sonucu</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ResultInfo CariHareketIptal(SqlConnection scn, SqlTransaction trn, HavuzCari hc, bool sil)
        {
            // Returns null whether sil is true or false.
            return null;
        }

        /// <summary>
        /// Stok Hareket İptal İrsaliye
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param> 
        /// <param name="id">İrsaliye ID</param>
        /// <returns>İşlem Sonucu</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ResultInfo StokHareketIptalIrsaliye(SqlConnection scn, SqlTransaction trn, long id)
        {
            // Returns null for any id, including zero.
            return null;
        }

        /// <summary>
        /// Stok Hareket İptal
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param> 
        /// <param name="hs">HavuzStok Bilgisi</param>
        /// <param name="sil">Kayıt Silme Durumu</param>
        /// <returns>İşlem Sonucu</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ResultInfo StokHareketIptal(SqlConnection scn, SqlTransaction trn, HavuzStok hs, bool sil)
        {
            // Returns null for both values of sil.
            return null;
        }

        /// <summary>
        /// Evrak Kalem İptal
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param> 
        /// <param name="hs">HavuzStok Bilgisi</param>
        /// <param name="sil">Kayıt Silme Durumu</param>
        /// <returns>İşlem Sonucu</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ResultInfo EvrakKalemIptal(SqlConnection scn, SqlTransaction trn, HavuzStok hs, bool sil)
        {
            // Returns null for both values of sil. A caller chaining cancellation steps gets null
            // from each one.
            return null;
        }

        /// <summary>
        /// Gereken Veri Tablosu
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param> 
        /// <param name="receteid">Reçete ID</param>
        /// <param name="miktar">Miktar</param>
        /// <param name="alternatif">Alternatif Durumu</param>
        /// <returns>Gereken DataTable</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GerekenTablo(SqlConnection scn, SqlTransaction trn, long receteid, double miktar,bool alternatif)
        {
            // Returns null for any miktar, including zero or negative amounts, and for both values
            // of alternatif.
            return null;
        }


		/// <summary>
        /// Entegrasyonlar için Sonuç(Üretim)
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <param name="iptal">İptal Durumu</param>
        /// <returns>ResultInfo</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ResultInfo Uretim(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz, bool iptal)
		{
			// Iade işaretli kalemler harcanan malzeme, diğerleri üretilen ürün
			if (iptal) return Kaldir(scn, trn, havuz.ID) ? new ResultInfo(true, "", havuz.ID) : new ResultInfo(false, "Üretim kaldırılamadı", null);
			ResultInfo objSonuc = new ResultInfo(true, "", havuz.ID);
			foreach (HavuzStok hs in havuz.Stoklar)
			{
				KalemHesap(hs);
				objSonuc = StokHareket(hs.Iade ? pumaStok.StokHareket.StokIslemTipi.Tuketim : pumaStok.StokHareket.StokIslemTipi.Uretim, havuz, hs, KaynakHavuz, havuz.ID).Save(scn, trn);
				if (!objSonuc.Success) break;
			}
			return objSonuc;
		}
        
        /// <summary>
        /// Entegrasyonlar için Sonuç(Transfer)
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <param name="iptal">İptal Durumu</param>
        /// <returns>ResultInfo</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ResultInfo Transfer(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz, bool iptal)
		{
			// DepoID'den HedefDepoID'ye; iade kalemi ters yönde
			if (iptal) return Kaldir(scn, trn, havuz.ID) ? new ResultInfo(true, "", havuz.ID) : new ResultInfo(false, "Transfer kaldırılamadı", null);
			ResultInfo objSonuc = new ResultInfo(true, "", havuz.ID);
			foreach (HavuzStok hs in havuz.Stoklar)
			{
				KalemHesap(hs);
				objSonuc = StokHareket(pumaStok.StokHareket.StokIslemTipi.Transfer, havuz, hs, hs.Iade, KaynakHavuz, havuz.ID).Save(scn, trn);
				if (!objSonuc.Success) break;
				StokHareket sh = StokHareket(pumaStok.StokHareket.StokIslemTipi.Transfer, havuz, hs, !hs.Iade, KaynakHavuz, havuz.ID);
				sh.DepoID = havuz.HedefDepoID;
				objSonuc = sh.Save(scn, trn);
				if (!objSonuc.Success) break;
			}
			return objSonuc;
		}
        
        /// <summary>
        /// Entegrasyonlar için Sonuç(Araç Sevk)
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <param name="iptal">İptal Durumu</param>
        /// <returns>ResultInfo</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ResultInfo AracSevk(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz, bool iptal)
		{
			// Depodan (DepoID) araca (HedefDepoID) transfer
			return Transfer(scn, trn, havuz, iptal);
		}
        
        /// <summary>
        /// Entegrasyonlar için Sonuç(İrsaliye Fatura)
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <param name="iptal">İptal Durumu</param>
        /// <returns>ResultInfo</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ResultInfo IrsaliyeFatura(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz, bool iptal)
		{
			// Fatura (Tip 2): evrak, kalemleri, stok çıkışı, cari borç ve tahsilatlar; Sipariş (Tip 3) yalnız evrak ve kalemleri
			if (iptal) return Kaldir(scn, trn, havuz.ID) ? new ResultInfo(true, "", havuz.ID) : new ResultInfo(false, "Evrak kaldırılamadı", null);
			bool blnSiparis = havuz.Tip.ToUpperInvariant() == "SIPARIS";
			CariKart cari = new CariKart();
			if (!cari.Load(scn, trn, havuz.CariID)) return new ResultInfo(false, "Cari bulunamadı: " + havuz.CariID, null);
			foreach (HavuzStok hs in havuz.Stoklar) KalemHesap(hs);
			IrsaliyeFatura irsfat = new IrsaliyeFatura();
			IrsaliyeFaturaDoldur(irsfat, havuz, cari);
			irsfat.Tip = blnSiparis ? 3 : 2;
			irsfat.SeriNo = EvrakSeriNo(scn, trn, havuz);
			ResultInfo objSonuc = irsfat.Save(scn, trn);
			for (int i = 0; objSonuc.Success && i < havuz.Stoklar.Count; i++)
			{
				HavuzStok hs = havuz.Stoklar[i];
				EvrakKalem ek = EvrakKalem(irsfat.SeriNo, i + 1, havuz, hs, blnSiparis ? "SIPARIS" : "FATURA", hs.ID);
				ek.EvrakID = irsfat.ID;
				objSonuc = ek.Save(scn, trn);
				if (objSonuc.Success && !blnSiparis) objSonuc = StokHareket(pumaStok.StokHareket.StokIslemTipi.Satis, havuz, hs, hs.Iade, KaynakHavuz, havuz.ID).Save(scn, trn);
			}
			if (!objSonuc.Success || blnSiparis) return objSonuc;
			objSonuc = CariHareket(pumaCari.CariHareket.CariIslemTipi.Fatura, havuz, new HavuzCari { CariID = cari.ID, Tutar = irsfat.Tutar, EvrakSeriNo = irsfat.SeriNo }, KaynakHavuz, havuz.ID).Save(scn, trn);
			foreach (HavuzCari hc in havuz.Cariler)
			{
				if (!objSonuc.Success) break;
				objSonuc = CariHareket(pumaCari.CariHareket.CariIslemTipi.Tahsilat, havuz, hc, KaynakHavuz, havuz.ID).Save(scn, trn);
			}
			return objSonuc;
		}
        
        /// <summary>
        /// Entegrasyonlar için Sonuç(TSEG)
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <param name="iptal">İptal Durumu</param>
        /// <returns>ResultInfo</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ResultInfo TSEG(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz, bool iptal)
		{
			// Tezgah satışı: kalemler depodan satış çıkışı, cari kalemler tahsilat
			if (iptal) return Kaldir(scn, trn, havuz.ID) ? new ResultInfo(true, "", havuz.ID) : new ResultInfo(false, "Satış kaldırılamadı", null);
			ResultInfo objSonuc = new ResultInfo(true, "", havuz.ID);
			foreach (HavuzStok hs in havuz.Stoklar)
			{
				KalemHesap(hs);
				objSonuc = StokHareket(pumaStok.StokHareket.StokIslemTipi.Satis, havuz, hs, hs.Iade, KaynakHavuz, havuz.ID).Save(scn, trn);
				if (!objSonuc.Success) return objSonuc;
			}
			foreach (HavuzCari hc in havuz.Cariler)
			{
				objSonuc = CariHareket(pumaCari.CariHareket.CariIslemTipi.Tahsilat, havuz, hc, KaynakHavuz, havuz.ID).Save(scn, trn);
				if (!objSonuc.Success) break;
			}
			return objSonuc;
		}
        
        /// <summary>
        /// Entegrasyonlar için Sonuç(SİPARİŞ)
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <param name="iptal">İptal Durumu</param>
        /// <returns>ResultInfo</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ResultInfo Siparis(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz, bool iptal)
		{
			return IrsaliyeFatura(scn, trn, havuz, iptal);
		}
        
        /// <summary>
        /// Entegrasyonlar için Sonuç(KIOSK SATIŞ)
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <param name="iptal">İptal Durumu</param>
        /// <returns>ResultInfo</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ResultInfo KIOSKSatis(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz, bool iptal)
		{
			// KIOSK veritabanında Firma=firma veritabanı, ID=KaynakID olan işlem kalemleri; tipine göre stok ve cari hareketleri
			if (iptal && !Kaldir(scn, trn, havuz.ID)) return new ResultInfo(false, "KIOSK işlemi kaldırılamadı", null);
			string strTip = havuz.Tip.ToUpperInvariant();
			ResultInfo objSonuc = new ResultInfo(true, "", havuz.ID);
			using (SqlConnection kscn = Baglanti.yeniScn())
			{
				IslemKalemList lstKalem = new IslemKalemList();
				objSonuc = lstKalem.Load(kscn, null, " where Firma=" + scn.Database.Quoted() + " and ID=" + Convert.ToInt64(havuz.KaynakID), " order by KalemNo");
				if (!objSonuc.Success || lstKalem.Count == 0) return new ResultInfo(false, "KIOSK işlemi bulunamadı: " + havuz.KaynakID, null);
				foreach (IslemKalem ik in lstKalem)
				{
					HavuzStok hs = new HavuzStok { StokID = ik.StokID, DepoID = ik.DepoID, Miktar = ik.Miktar1, Fiyat = ik.Fiyat, Tutar = ik.ToplamTutar, Aciklama = ik.Aciklama };
					HavuzCari hc = new HavuzCari { CariID = ik.CariID, OdemeTipi = ik.OdemeTipi, Tutar = ik.ToplamTutar, EvrakSeriNo = ik.EvrakSeriNo, Aciklama = ik.Aciklama };
					if (!iptal && strTip == "KIOSKDEPOKONTROL")
					{
						// sayılan miktar ile depodaki mevcut arasındaki fark
						using (SqlCommand scmd = VeriKayit.Komut(scn, trn, "select sum(Giris-Cikis) from StokHareket where StokID=@p0 and DepoID=@p1", ik.StokID, ik.DepoID))
							hs.Miktar = ik.Miktar1 - convert.cdbl(scmd.ExecuteScalar());
						bool blnEksik = hs.Miktar < 0;
						hs.Miktar = Math.Abs(hs.Miktar);
						objSonuc = StokHareket(pumaStok.StokHareket.StokIslemTipi.Giris, havuz, hs, blnEksik, KaynakHavuz, havuz.ID).Save(scn, trn);
					}
					if (!iptal && (strTip == "KIOSKSATIS" || strTip == "KIOSKBEDELSIZ"))
						objSonuc = StokHareket(pumaStok.StokHareket.StokIslemTipi.Satis, havuz, hs, KaynakHavuz, havuz.ID).Save(scn, trn);
					if (!iptal && objSonuc.Success && strTip == "KIOSKSATIS")
						objSonuc = CariHareket(pumaCari.CariHareket.CariIslemTipi.Fatura, havuz, hc, KaynakHavuz, havuz.ID).Save(scn, trn);
					if (!iptal && (strTip == "KIOSKSATISBARKODTAHSILAT" || strTip == "KIOSKKASAISLEM"))
						objSonuc = CariHareket(ik.BA == "B" ? pumaCari.CariHareket.CariIslemTipi.Odeme : pumaCari.CariHareket.CariIslemTipi.Tahsilat, havuz, hc, KaynakHavuz, havuz.ID).Save(scn, trn);
					if (!objSonuc.Success) return objSonuc;
				}
				// KIOSK kalemleri, firma hareketlerinin hepsi yazıldıktan sonra işaretlenir
				foreach (IslemKalem ik in lstKalem)
				{
					objSonuc = VeriKayit.Calistir(kscn, null, "update IslemKalem set Entegrasyon=@p0, IslemSonucID=@p1 where Firma=@p2 and ID=@p3 and KalemNo=@p4", !iptal, iptal ? 0 : havuz.ID, ik.Firma, ik.ID, ik.KalemNo);
					if (!objSonuc.Success) return objSonuc;
				}
			}
			return objSonuc;
		}
        
        /// <summary>
        /// Entegrasyonlar için Sonuç(KIOSK SATIŞ BARKOD TAHSİLAT)
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <param name="iptal">İptal Durumu</param>
        /// <returns>ResultInfo</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ResultInfo KIOSKSatisBarkodTahsilat(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz, bool iptal)
		{
			return KIOSKSatis(scn, trn, havuz, iptal);
		}

        /// <summary>
        /// Entegrasyonlar için Sonuç(KIOSK BEDELSİZ)
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <param name="iptal">İptal Durumu</param>
        /// <returns>ResultInfo</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ResultInfo KIOSKBedelsiz(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz, bool iptal)
        {
            return KIOSKSatis(scn, trn, havuz, iptal);
        }
        
        /// <summary>
        /// Entegrasyonlar için Sonuç(KIOSK DEPO KONTROL)
        /// </summary>
        /// <param name="scn">SqlConnection</param>
		/// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <param name="iptal">İptal Durumu</param>
        /// <returns>ResultInfo</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ResultInfo KIOSKDepoKontrol(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz, bool iptal)
		{
			return KIOSKSatis(scn, trn, havuz, iptal);
		}

        /// <summary>
        /// KIOSK Tezgah Hesap
        /// </summary>
        /// <param name="scn">Sql Connection</param>
        /// <param name="trn">Sql Transaction</param>
        /// <param name="tarih">tarih</param>
        /// <param name="tezgahid">tezgah id</param>
        /// <param name="stokid">urun id</param>
        /// <param name="bayat">bayat</param>
        /// <param name="kasaid">kasa id</param>
        /// <returns>ResultInfo</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ResultInfo KIOSKTezgahHesap(SqlConnection scn, SqlTransaction trn,DateTime tarih, long tezgahid, long stokid, bool bayat, long kasaid)
        {
            // Returns null whether bayat is true or false and for any ID, zero included.
            return null;
        }

        /// <summary>
        /// KIOSK Kasa İşlem
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <param name="havuz">HavuzIslem Bilgisi</param>
        /// <param name="iptal">İptal Durumu</param>
        /// <returns>ResultInfo</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ResultInfo KIOSKKasaIslem(SqlConnection scn, SqlTransaction trn, HavuzIslem havuz, bool iptal)
        {
            return KIOSKSatis(scn, trn, havuz, iptal);
        }

        /// <summary>
        /// Entegrasyon Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Entegrasyon()
        {
        }

        /// <summary>
        /// Sevkiyat Kayıt Data Sınıfı
        /// </summary>
		private class SevkiyatKayitData
        {
            /// <summary>
            /// Satır
            /// </summary>
            public int Satir
            {
                // Auto-property starting at 0. NoInlining on each accessor stops the JIT from
                // inlining the get and set calls.
                [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set;
            }
            
            /// <summary>
            /// Sütun
            /// </summary>
            public int Sutun
            {
                // Auto-property starting at 0. Like Satir, its accessors are marked NoInlining.
                [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set;
            }

            /// <summary>
            /// SevkiyatKayitData Constructor
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SevkiyatKayitData()
            {
            }
        }
    }
}
