using System;
using System.Data;
using System.Security;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Collections;

namespace pumaService
{
	#region CLASS DATA
	/// <summary>
	/// Read-only view of one mobile device's settings, captured when the instance is created.
	/// </summary>
	public class pumaMOCData
	{
		#region TANIMLAMALAR
		private DataSet m_dsData;
		private int m_intKilitGun;
		private int m_intEntHavuz;
		private long m_lngKullaniciID, m_lngDepoID, m_lngCariID, m_lngPOSYazici, m_lngPOSID;
		private string m_strSiparisSeri, m_strInternetIP;
		private bool m_blnFiyatYetki, m_blnTezgahSiparis, m_blnDurumBayi, m_blnDurumArac, m_blnFisEntegrasyon;
		private pumaMerkez.MobilCihaz m_objMOC;
		#endregion

		#region GETTER PROPERTY
		public DataSet Data
		{
			get
			{
				return m_dsData;
			}
		}
		public long KullaniciID
		{
			get
			{
				return m_lngKullaniciID;
			}
		}
		public long DepoID
		{
			get
			{
				return m_lngDepoID;
			}
		}
		public long CariID
		{
			get
			{
				return m_lngCariID;
			}
		}
		public long POSYazici
		{
			get
			{
				return m_lngPOSYazici;
			}
		}
		public long POSID
		{
			get
			{
				return m_lngPOSID;
			}
		}
		public string SiparisSeri
		{
			get
			{
				return m_strSiparisSeri;
			}
		}
		public string InternetIP
		{
			get
			{
				return m_strInternetIP;
			}
		}
		public bool FiyatYetki
		{
			get
			{
				return m_blnFiyatYetki;
			}
		}
		public int KilitGun
		{
			get
			{
				return m_intKilitGun;
			}
		}
		public bool TezgahSiparis
		{
			get
			{
				return m_blnTezgahSiparis;
			}
		}
		public bool BayiDurum
		{
			get
			{
				return m_blnDurumBayi;
			}
		}
		public bool AracDurum
		{
			get
			{
				return m_blnDurumArac;
			}
		}
		public bool FisEntegrasyon
		{
			get
			{
				return m_blnFisEntegrasyon;
			}
		}
		public int EntHavuz
		{
			get
			{
				return m_intEntHavuz;
			}
		}
		public pumaMerkez.MobilCihaz MOC
		{
			get
			{
				return m_objMOC;
			}
		}
		#endregion

		#region CONSTRUCTOR
		/// <summary>
		/// Takes a snapshot of the device settings. moc must not be null, or the first read throws
		/// NullReferenceException. Values are copied once here, so later changes to the same fields
		/// on moc are not seen through the getters, though MOC still returns the live object.
		/// </summary>
		public pumaMOCData(pumaMerkez.MobilCihaz moc)
		{
			m_objMOC = moc;

			m_lngKullaniciID = m_objMOC.KullaniciID;
			m_lngDepoID = m_objMOC.DepoID;
			m_lngCariID = m_objMOC.CariID;
			m_lngPOSID = m_objMOC.POSID;
			m_lngPOSYazici = m_objMOC.POSYazici;

			m_strSiparisSeri = m_objMOC.SiparisSeri;
			m_strInternetIP = m_objMOC.InternetIP;

			m_intKilitGun = m_objMOC.KilitGun;

			// Each instance gets its own empty DataSet, so Data is never null.
			m_dsData = new DataSet();

			m_blnFiyatYetki = m_objMOC.FiyatYetki;
			m_blnTezgahSiparis = m_objMOC.TezgahSiparis;
			m_blnDurumBayi = m_objMOC.BayiDurum;
			m_blnDurumArac = m_objMOC.AracDurum;
			m_blnFisEntegrasyon = m_objMOC.FisEntegrasyon;
			m_intEntHavuz = m_objMOC.EntHavuz;
		}
		#endregion
	}
	#endregion

	#region CLASS UYGULAMA
	public class pumaMobilSube
	{
		#region FIELD
		/// <summary>
		/// Static fields, so one value is shared by every pumaMobilSube instance.
		/// </summary>
		public static string Hata, Tamam;
		private readonly pumaMerkez.MobilCihaz m_objMOC;
		private readonly long m_lngHesapKasaID, m_lngHesapKasaMadeniID;
		private readonly int m_intUretimNo;
		private readonly string m_strMakbuzSeriTahsilat, m_strMakbuzSeriTediye, m_strTSEGSeriAlis, m_strTSEGSeriSatis;
		#endregion

		#region GETTER PROPERTY
		public pumaMerkez.MobilCihaz MOC
		{
			get
			{
				return m_objMOC;
			}
		}
		public long HesapKasaID
		{
			get
			{
				return m_lngHesapKasaID;
			}
		}
		public long HesapKasaMadeniID
		{
			get
			{
				return m_lngHesapKasaMadeniID;
			}
		}
		public int UretimNo
		{
			get
			{
				return m_intUretimNo;
			}
		}
		public string MakbuzSeriTahsilat
		{
			get
			{
				return m_strMakbuzSeriTahsilat;
			}
		}
		public string MakbuzSeriTediye
		{
			get
			{
				return m_strMakbuzSeriTediye;
			}
		}
		public string TSEGSeriAlis
		{
			get
			{
				return m_strTSEGSeriAlis;
			}
		}
		public string TSEGSeriSatis
		{
			get
			{
				return m_strTSEGSeriSatis;
			}
		}
		#endregion

		#region CONSTRUCTOR
		public pumaMobilSube(pumaMerkez.MobilCihaz moc)
		{ }
		#endregion

		#region METHOD
		private bool Kontrol()
		{
			return true;
		}
		private string DblToTxt(double deger)
		{
			return null;
		}
		private Hashtable Data(object obj, params string[] sahalar)
		{
			return null;
		}
		private Hashtable PrmData(string modul, string kod, string deger)
		{
			return null;
		}
		public bool ServisEntegrasyon(string data)
		{
			return true;
		}
		private bool IDKontrol(SqlConnection scn, SqlTransaction trn, string tablo, string kosul, long id)
		{
			return true;
		}
		private bool IDKontrolMasraf(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			return true;
		}
		public string Uygula(string data)
		{
			return null;
		}
		public bool Kayit(SqlConnection scn, SqlTransaction trn, string data)
		{
			return true;
		}
		private string Veri(string prm)
		{
			return null;
		}
		private bool AracSevk(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			return true;
		}
		private bool StokTransfer(SqlConnection scn, SqlTransaction trn, Hashtable evrak, pumaMobilSubeIslem islem)
		{
			return true;
		}
		private bool StokEvrak(SqlConnection scn, SqlTransaction trn, Hashtable evrak, pumaMobilSubeIslem islem)
		{
			return true;
		}
		private DataTable UretimGerekenTablo(pumaUretim.Recete Recete, pumaUretim.ReceteDetayList ReceteDetayListesi, pumaStok.StokKartiList MalzemeListesi, pumaSistem.ParametreList Parametreler, double UretimMiktar)
		{
			return null;
		}
		private bool UretimHarcananKaydet(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem Islem, string KaynakTip, pumaSistem.ParametreList Parametreler, DataTable MalzemeTablosu)
		{
			return true;
		}
		private bool UretimUretilenKaydet(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem Islem, string KaynakTip, pumaSistem.ParametreList Parametreler)
		{
			return true;
		}
		private bool Uretim(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			return true;
		}
		private bool Makbuz(SqlConnection scn, SqlTransaction trn, Hashtable evrak, pumaMobilSubeIslem islem)
		{
			return true;
		}
		private bool KasaMasraf(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			return true;
		}
		private bool KasaGelir(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			return true;
		}
		private bool PersonelAvans(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			return true;
		}
		private bool GunSonuStok(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			return true;
		}
		private bool GunSonuKasa(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			return true;
		}
		#endregion
	}
	#endregion

	#region CLASS ISLEM
	/// <summary>
	/// One transaction item taken from a device. Every property starts at the value set in Init
	/// until it is assigned.
	/// </summary>
	public class pumaMobilSubeIslem
	{
		#region FIELD
		private string m_strReferans, m_strIslemTipi;
		private int m_intKalemNo;
		private DateTime m_dtTarih, m_dtVadeTarihi, m_dtIslemZamani;
		private string m_strKayitTipi;
		private long m_lngKayitID, m_lngBorcCariID, m_lngAlacakCariID, m_lngMasrafMerkeziID, m_lngMasrafID, m_lngGirisDepoID, m_lngCikisDepoID, m_lngStokID;
		private string m_strStokBirim;
		private bool m_blnBayat, m_blnHesapBirim2, m_blnKDVDahil;
		private double m_dblMiktar1, m_dblMiktar2, m_dblFiyat, m_dblKDVYuzde, m_dblIskontoYuzde, m_dblIskontoTutar, m_dblTutar;
		private string m_strAciklama;
		#endregion

		#region PROPERTY
		public string Referans
		{
			get
			{
				return m_strReferans;
			}
			set
			{
				m_strReferans = value;
			}
		}
		public string IslemTipi
		{
			get
			{
				return m_strIslemTipi;
			}
			set
			{
				m_strIslemTipi = value;
			}
		}
		public int KalemNo
		{
			get
			{
				return m_intKalemNo;
			}
			set
			{
				m_intKalemNo = value;
			}
		}
		public DateTime Tarih
		{
			get
			{
				return m_dtTarih;
			}
			set
			{
				m_dtTarih = value;
			}
		}
		public DateTime VadeTarihi
		{
			get
			{
				return m_dtVadeTarihi;
			}
			set
			{
				m_dtVadeTarihi = value;
			}
		}
		public DateTime IslemZamani
		{
			get
			{
				return m_dtIslemZamani;
			}
			set
			{
				m_dtIslemZamani = value;
			}
		}
		public string KayitTipi
		{
			get
			{
				return m_strKayitTipi;
			}
			set
			{
				m_strKayitTipi = value;
			}
		}
		public long KayitID
		{
			get
			{
				return m_lngKayitID;
			}
			set
			{
				m_lngKayitID = value;
			}
		}
		public long BorcCariID
		{
			get
			{
				return m_lngBorcCariID;
			}
			set
			{
				m_lngBorcCariID = value;
			}
		}
		public long AlacakCariID
		{
			get
			{
				return m_lngAlacakCariID;
			}
			set
			{
				m_lngAlacakCariID = value;
			}
		}
		public long MasrafMerkeziID
		{
			get
			{
				return m_lngMasrafMerkeziID;
			}
			set
			{
				m_lngMasrafMerkeziID = value;
			}
		}
		public long MasrafID
		{
			get
			{
				return m_lngMasrafID;
			}
			set
			{
				m_lngMasrafID = value;
			}
		}
		public long GirisDepoID
		{
			get
			{
				return m_lngGirisDepoID;
			}
			set
			{
				m_lngGirisDepoID = value;
			}
		}
		public long CikisDepoID
		{
			get
			{
				return m_lngCikisDepoID;
			}
			set
			{
				m_lngCikisDepoID = value;
			}
		}
		public long StokID
		{
			get
			{
				return m_lngStokID;
			}
			set
			{
				m_lngStokID = value;
			}
		}
		public string StokBirim
		{
			get
			{
				return m_strStokBirim;
			}
			set
			{
				m_strStokBirim = value;
			}
		}
		public bool Bayat
		{
			get
			{
				return m_blnBayat;
			}
			set
			{
				m_blnBayat = value;
			}
		}
		public bool HesapBirim2
		{
			get
			{
				return m_blnHesapBirim2;
			}
			set
			{
				m_blnHesapBirim2 = value;
			}
		}
		public bool KDVDahil
		{
			get
			{
				return m_blnKDVDahil;
			}
			set
			{
				m_blnKDVDahil = value;
			}
		}
		public double Miktar1
		{
			get
			{
				return m_dblMiktar1;
			}
			set
			{
				m_dblMiktar1 = value;
			}
		}
		public double Miktar2
		{
			get
			{
				return m_dblMiktar2;
			}
			set
			{
				m_dblMiktar2 = value;
			}
		}
		public double Fiyat
		{
			get
			{
				return m_dblFiyat;
			}
			set
			{
				m_dblFiyat = value;
			}
		}
		public double KDVYuzde
		{
			get
			{
				return m_dblKDVYuzde;
			}
			set
			{
				m_dblKDVYuzde = value;
			}
		}
		public double IskontoYuzde
		{
			get
			{
				return m_dblIskontoYuzde;
			}
			set
			{
				m_dblIskontoYuzde = value;
			}
		}
		public double IskontoTutar
		{
			get
			{
				return m_dblIskontoTutar;
			}
			set
			{
				m_dblIskontoTutar = value;
			}
		}
		public double Tutar
		{
			get
			{
				return m_dblTutar;
			}
			set
			{
				m_dblTutar = value;
			}
		}
		public string Aciklama
		{
			get
			{
				return m_strAciklama;
			}
			set
			{
				m_strAciklama = value;
			}
		}
		#endregion

		#region METHOD
		/// <summary>
		/// Resets every field so a new item never carries nulls. Strings start as "", numbers as 0
		/// and dates as DateTimeConv.Sifir. Bayat, HesapBirim2 and KDVDahil start as true, so a
		/// source that omits them leaves them true, not false.
		/// </summary>
		private void Init()
		{
			m_strReferans = "";
			m_strIslemTipi = "";
			m_intKalemNo = 0;
			m_dtTarih = DateTimeConv.Sifir;
			m_dtVadeTarihi = DateTimeConv.Sifir;
			m_dtIslemZamani = DateTimeConv.Sifir;
			m_strKayitTipi = "";
			m_lngKayitID = 0;
			m_lngBorcCariID = 0;
			m_lngAlacakCariID = 0;
			m_lngMasrafMerkeziID = 0;
			m_lngMasrafID = 0;
			m_lngGirisDepoID = 0;
			m_lngCikisDepoID = 0;
			m_lngStokID = 0;
			m_strStokBirim = "";
			m_blnBayat = true;
			m_blnHesapBirim2 = true;
			m_blnKDVDahil = true;
			m_dblMiktar1 = 0;
			m_dblMiktar2 = 0;
			m_dblFiyat = 0;
			m_dblKDVYuzde = 0;
			m_dblIskontoYuzde = 0;
			m_dblIskontoTutar = 0;
			m_dblTutar = 0;
			m_strAciklama = "";
		}
		#endregion

		#region CONSTRUCTOR
		public pumaMobilSubeIslem()
		{
			Init();
		}
		#endregion

		#region STATIC METHOD
		/// <summary>
		/// Lenient parse overloads: they never throw on bad input and return varsayilan instead,
		/// e.g. Deger("12x", 5) gives 5 and Deger(null, 5) gives 5.
		/// </summary>
		public static int Deger(string txt, int varsayilan)
		{
			int sayi;
			return int.TryParse(txt, out sayi) ? sayi : varsayilan;
		}
		public static long Deger(string txt, long varsayilan)
		{
			long sayi;
			return long.TryParse(txt, out sayi) ? sayi : varsayilan;
		}
		public static double Deger(string txt, double varsayilan)
		{
			double sayi;
			// The decimal and group separators come from the current thread culture, so the same
			// text can parse differently on hosts with different regional settings. Unparsable or
			// null text returns varsayilan, e.g. Deger("abc", 0.0) gives 0.0.
			return double.TryParse(txt, out sayi) ? sayi : varsayilan;
		}
		/// <summary>
		/// Empty text gives variables.BeginDate, not varsayilan, so the fallback only covers text
		/// that is present but unparsable. Null text is not equal to "", so it fails TryParse and
		/// returns varsayilan. Parsing follows the current thread culture.
		/// </summary>
		public static DateTime Deger(string txt, bool tarih, bool saat, DateTime varsayilan)
		{
			DateTime sonuc;
			return txt == "" ? variables.BeginDate : (DateTime.TryParse(txt, out sonuc) ? sonuc : varsayilan);
		}
		/// <summary>
		/// bool.TryParse accepts only "True" or "False" in any letter case, so "1" or "evet"
		/// returns varsayilan.
		/// </summary>
		public static bool Deger(string txt, bool varsayilan)
		{
			bool sonuc;
			return bool.TryParse(txt, out sonuc) ? sonuc : varsayilan;
		}
		public static pumaMobilSubeIslem JSON(string data)
		{
			return null;
		}
		#endregion
	}
	#endregion
}
