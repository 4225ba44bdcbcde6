/*
 * Serves a mobile branch device: it answers the device's data requests with JSON lists of cards,
 * recipes and settings, and it posts the stock and cash operations the device sends. pumaMobilSube
 * copies the device's cash accounts, recipe number and document series from a
 * pumaMerkez.MobilCihaz when it is built. Uygula answers list requests over its own connection to
 * the company database. ServisEntegrasyon only queues a transfer; Kayit later posts it inside a
 * transaction the caller supplies. Kayit turns each element into a pumaMobilSubeIslem, gives empty
 * depots the device's depot and dispatches on IslemTipi. Every handler first looks up KaynakTip
 * and KayitID, so an operation already posted under its kind is skipped and counts as success.
 */
using System;
using System.Data;
using System.Security;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Collections;
using pumaSistem;
using pumaStok;
using pumaCari;

namespace pumaService
{
	#region CLASS DATA
	/// <summary>
	/// Snapshot of a device's settings, copied field by field once in the constructor. Later
	/// changes to the MobilCihaz object do not reach the copied fields, although MOC still returns
	/// that same object.
	/// </summary>
	public class pumaMOCData
	{
		#region TANIMLAMALAR
		/// <summary>
		/// Created empty by the constructor and exposed through Data; nothing in this class fills
		/// it.
		/// </summary>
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
		/// moc must not be null, because reading m_objMOC.KullaniciID would throw a
		/// NullReferenceException before any other field is set.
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
	/// <summary>
	/// Device-side service for one branch device. The readonly fields are copied from the
	/// MobilCihaz in the constructor, while DepoID, ID and VeriTabani are read live from m_objMOC
	/// each time they are needed.
	/// </summary>
	public class pumaMobilSube
	{
		#region FIELD
		/// <summary>
		/// Both strings are copied from pumaMobilKasa once, when this type is initialised. Uygula
		/// and Veri return Hata as their failure reply.
		/// </summary>
		public static string Hata = pumaMobilKasa.Hata, Tamam = pumaMobilKasa.Tamam;
		private readonly pumaMerkez.MobilCihaz m_objMOC;
		/// <summary>
		/// The main cash account and the coin cash account. GunSonuKasa chooses between them by
		/// KayitTipi, and the other cash handlers use only the main account.
		/// </summary>
		private readonly long m_lngHesapKasaID, m_lngHesapKasaMadeniID;
		/// <summary>
		/// Recipe number. RECETE, RECETEDETAY and Uretim read only the recipes whose ReceteNo
		/// equals it.
		/// </summary>
		private readonly int m_intUretimNo;
		/// <summary>
		/// Series prefixes. Each document number is a prefix followed by the operation's Referans.
		/// </summary>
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
		/// <summary>
		/// The device's movements carry KaynakTip MOBSUBE_deviceID and KaynakID the device's record id.
		/// </summary>
		private string KaynakTip
		{
			get
			{
				// Rebuilt on every read from the live device ID, so a device with ID 7 gives
				// "MOBSUBE_7". IDKontrol searches for exactly this text.
				return "MOBSUBE_" + m_objMOC.ID.ToString();
			}
		}
		#endregion

		#region CONSTRUCTOR
		/// <summary>
		/// moc must not be null; the first property read would throw a NullReferenceException.
		/// </summary>
		public pumaMobilSube(pumaMerkez.MobilCihaz moc)
		{
			m_objMOC = moc;
			m_lngHesapKasaID = moc.HesapKasaID;
			m_lngHesapKasaMadeniID = moc.HesapKasaMadeniID;
			m_intUretimNo = moc.UretimNo;
			m_strMakbuzSeriTahsilat = moc.MakbuzSeriTahsilat;
			m_strMakbuzSeriTediye = moc.MakbuzSeriTediye;
			m_strTSEGSeriAlis = moc.TSEGSeriAlis;
			m_strTSEGSeriSatis = moc.TSEGSeriSatis;
		}
		#endregion

		#region METHOD
		/// <summary>
		/// The device gets its data only once its depot and cash account are set.
		/// </summary>
		private bool Kontrol()
		{
			// DepoID comes live from the device object, while HesapKasaID is the copy taken at
			// construction. If either is 0 or negative, every Uygula request is answered with
			// Hata.
			return m_objMOC.DepoID > 0 && m_lngHesapKasaID > 0;
		}
		private string DblToTxt(double deger)
		{
			return pumaMOC.DblToTxt(deger);
		}
		/// <summary>
		/// The named public fields of a record as text, numbers through DblToTxt.
		/// </summary>
		private Hashtable Data(object obj, params string[] sahalar)
		{
			Hashtable htData = new Hashtable();
			foreach (string saha in sahalar)
			{
				// Each name must be a field of obj's runtime type that GetField can find.
				// Otherwise GetField returns null and the GetValue call throws.
				object deger = obj.GetType().GetField(saha).GetValue(obj);
				// Doubles go through DblToTxt; any other value goes through Convert.ToString,
				// which gives an empty string for null. For example, Fiyat 12.5 becomes
				// DblToTxt(12.5) and ID 3 becomes "3".
				htData[saha] = deger is double ? DblToTxt((double)deger) : Convert.ToString(deger);
			}
			return htData;
		}
		/// <summary>
		/// One settings entry with the keys Modul, Kod and Deger. The device's own settings and the
		/// company's Parametre rows share this shape in the PARAMETRE list.
		/// </summary>
		private Hashtable PrmData(string modul, string kod, string deger)
		{
			Hashtable htData = new Hashtable();
			htData["Modul"] = modul;
			htData["Kod"] = kod;
			htData["Deger"] = deger;
			return htData;
		}
		/// <summary>
		/// Queues the operations after "PUMAMOBILSUBETRANSFER:" for the device's company as the next
		/// SiraNo of Yer MOBSUBE_deviceID_time; EntegreEt3 posts them later with Kayit.
		/// </summary>
		public bool ServisEntegrasyon(string data)
		{
			// Only the first colon is looked for, and the text before it is not compared.
			// "PUMAMOBILSUBETRANSFER:[...]" queues "[...]", and any colons inside the payload are
			// kept.
			int idx = data.IndexOf(':');
			// A text with no colon returns false and queues nothing.
			if (idx < 0) return false;
			return pumaMobilKasa.Kuyruk(m_objMOC, "MOBSUBE", data.Substring(idx + 1));
		}
		/// <summary>
		/// True when the device's record id is already posted: the table has rows of the condition
		/// with this device's KaynakTip and that KaynakID.
		/// </summary>
		private bool IDKontrol(SqlConnection scn, SqlTransaction trn, string tablo, string kosul, long id)
		{
			// tablo and kosul are joined into the SQL text, and only KaynakTip and id are passed
			// as parameters. The callers in this class build kosul only from enum integers.
			using (SqlCommand scmd = VeriKayit.Komut(scn, trn, "select count(*) from " + tablo + " where KaynakTip=@p0 and KaynakID=@p1 and " + kosul, KaynakTip, id))
			{
				// Any count above zero means this KayitID is already posted under that kind.
				return Convert.ToInt32(scmd.ExecuteScalar()) > 0;
			}
		}
		private bool IDKontrolMasraf(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			// Expense operations are recognised by the Masraf kind in CariHareket, the same kind
			// KasaMasraf writes.
			return IDKontrol(scn, trn, "CariHareket", "IslemTipi=" + (int)CariHareket.CariIslemTipi.Masraf, islem.KayitID);
		}
		/// <summary>
		/// PUMAMOBILSUBEVERI:list answers the list; other requests, or a device whose settings are
		/// incomplete, get Hata.
		/// </summary>
		public string Uygula(string data)
		{
			// The prefix is checked before Kontrol, so text with the wrong prefix gets Hata
			// without the settings being read.
			if (!data.StartsWith("PUMAMOBILSUBEVERI:") || !Kontrol()) return Hata;
			// 18 is the length of "PUMAMOBILSUBEVERI:", so "PUMAMOBILSUBEVERI:STOK" passes "STOK"
			// to Veri.
			return Veri(data.Substring(18));
		}
		/// <summary>
		/// Posts a queued transfer (a JSON array of operations) in the caller's transaction; false
		/// when an operation fails or is of an unknown kind. Depots left 0 are the device's.
		/// </summary>
		public bool Kayit(SqlConnection scn, SqlTransaction trn, string data)
		{
			// The payload must decode to an array. A JSON object or unparseable text returns false
			// before anything is written.
			ArrayList lstIslem = pumaSistem.JSON.JsonDecode(data) as ArrayList;
			if (lstIslem == null) return false;
			// Maps Referans to the IrsaliyeFatura created earlier in this call. It lives only for
			// one Kayit call, so a later transfer with the same Referans starts a new document.
			Hashtable evrak = new Hashtable();
			foreach (object obj in lstIslem)
			{
				// Each element is encoded back to text and parsed by pumaMobilSubeIslem.JSON. An
				// element that is not an object gives null.
				pumaMobilSubeIslem islem = pumaMobilSubeIslem.JSON(pumaSistem.JSON.JsonEncode(obj));
				// Returning false partway through does not undo the operations already written
				// through trn; the caller's transaction decides whether they are kept.
				if (islem == null) return false;
				// When both depots are missing, both become the device's depot. A StokTransfer of
				// that kind then moves goods out of and back into the same depot.
				if (islem.CikisDepoID == 0) islem.CikisDepoID = m_objMOC.DepoID;
				if (islem.GirisDepoID == 0) islem.GirisDepoID = m_objMOC.DepoID;
				bool blnSonuc;
				// The match is case-sensitive. An unknown IslemTipi gives false, which stops the
				// whole transfer at that element.
				switch (islem.IslemTipi)
				{
					case "AracSevk": blnSonuc = AracSevk(scn, trn, islem); break;
					case "StokTransfer": blnSonuc = StokTransfer(scn, trn, evrak, islem); break;
					case "StokEvrak": blnSonuc = StokEvrak(scn, trn, evrak, islem); break;
					case "Uretim": blnSonuc = Uretim(scn, trn, islem); break;
					case "Makbuz": blnSonuc = Makbuz(scn, trn, evrak, islem); break;
					case "KasaMasraf": blnSonuc = KasaMasraf(scn, trn, islem); break;
					case "KasaGelir": blnSonuc = KasaGelir(scn, trn, islem); break;
					case "PersonelAvans": blnSonuc = PersonelAvans(scn, trn, islem); break;
					case "GunSonuStok": blnSonuc = GunSonuStok(scn, trn, islem); break;
					case "GunSonuKasa": blnSonuc = GunSonuKasa(scn, trn, islem); break;
					default: blnSonuc = false; break;
				}
				if (!blnSonuc) return false;
			}
			return true;
		}
		/// <summary>
		/// The list prm names as JSON: STOK, DEPO, CARI (cards), RECETE and RECETEDETAY (the recipes
		/// of the device's UretimNo), PARAMETRE (the device's settings, then the company's parameters).
		/// </summary>
		private string Veri(string prm)
		{
			ArrayList lstVeri = new ArrayList();
			// The connection is opened for this request only and disposed by the using block,
			// including on the Hata return. FirmaConStr is given the device's VeriTabani.
			using (SqlConnection scn = new SqlConnection(Program.FirmaConStr(m_objMOC.VeriTabani)))
			{
				scn.Open();
				switch (prm)
				{
					case "STOK":
						// Each card is cut down by Data to the listed public fields. Fiyat goes
						// through DblToTxt and the other fields through Convert.ToString.
						foreach (StokKarti kart in VeriKayit.Liste<StokKarti>(scn, null, "", "Kod")) lstVeri.Add(Data(kart, "ID", "Kod", "Isim", "Birim", "Tip", "Fiyat"));
						break;
					case "DEPO":
						foreach (StokDepo depo in VeriKayit.Liste<StokDepo>(scn, null, "", "Kod")) lstVeri.Add(Data(depo, "ID", "Kod", "Isim", "Tip"));
						break;
					case "CARI":
						foreach (CariKart kart in VeriKayit.Liste<CariKart>(scn, null, "", "Kod")) lstVeri.Add(Data(kart, "ID", "Kod", "Isim", "Tip"));
						break;
					case "RECETE":
						// Only recipes whose ReceteNo equals the device's UretimNo are listed.
						foreach (pumaUretim.Recete recete in VeriKayit.Liste<pumaUretim.Recete>(scn, null, "ReceteNo=@p0", "ID", m_intUretimNo)) lstVeri.Add(Data(recete, "ID", "StokID", "Miktar"));
						break;
					case "RECETEDETAY":
						// The subquery uses the same UretimNo, so the details match the recipes
						// RECETE returns.
						foreach (pumaUretim.ReceteDetay detay in VeriKayit.Liste<pumaUretim.ReceteDetay>(scn, null, "ReceteID in (select ID from Recete where ReceteNo=@p0)", "ID", m_intUretimNo)) lstVeri.Add(Data(detay, "ReceteID", "StokID", "Miktar"));
						break;
					case "PARAMETRE":
						// The device's own settings come first, then every company Parametre row,
						// all in the Modul/Kod/Deger shape. The numbers are converted with
						// ToString.
						lstVeri.Add(PrmData("Sube", "DepoID", m_objMOC.DepoID.ToString()));
						lstVeri.Add(PrmData("Sube", "HesapKasaID", m_lngHesapKasaID.ToString()));
						lstVeri.Add(PrmData("Sube", "HesapKasaMadeniID", m_lngHesapKasaMadeniID.ToString()));
						lstVeri.Add(PrmData("Sube", "UretimNo", m_intUretimNo.ToString()));
						lstVeri.Add(PrmData("Makbuz", "SeriTahsilat", m_strMakbuzSeriTahsilat));
						lstVeri.Add(PrmData("Makbuz", "SeriTediye", m_strMakbuzSeriTediye));
						lstVeri.Add(PrmData("TSEG", "SeriAlis", m_strTSEGSeriAlis));
						lstVeri.Add(PrmData("TSEG", "SeriSatis", m_strTSEGSeriSatis));
						foreach (Parametre parametre in VeriKayit.Liste<Parametre>(scn, null, "", "ID")) lstVeri.Add(PrmData(parametre.Modul, parametre.Kod, parametre.Deger));
						break;
					default:
						// An unknown list name returns Hata; the using block still closes the
						// connection.
						return Hata;
				}
			}
			return pumaSistem.JSON.JsonEncode(lstVeri);
		}
		/// <summary>
		/// One stock movement of the operation: miktar in (above 0) or out (below 0) of the depot.
		/// </summary>
		private bool Hareket(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem, string kaynaktip, long stokid, long depoid, StokHareket.StokIslemTipi tip, double miktar, double fiyat, long cariid, string evraksno)
		{
			// The sign of miktar decides the column. For example, -5 gives Giris 0 and Cikis 5, 3
			// gives Giris 3 and Cikis 0, and 0 saves a movement with both at zero. KaynakID is
			// always the operation's KayitID, which IDKontrol later searches for.
			StokHareket hareket = new StokHareket { Tarih = islem.Tarih, StokID = stokid, DepoID = depoid, IslemTipi = (int)tip, Giris = Math.Max(miktar, 0), Cikis = Math.Max(-miktar, 0), Fiyat = fiyat, CariID = cariid, EvrakSeriNo = evraksno, Aciklama = islem.Aciklama, KaynakTip = kaynaktip, KaynakID = islem.KayitID };
			// The result is only the Save call's Success flag; nothing is rolled back here when it
			// fails.
			return hareket.Save(scn, trn).Success;
		}
		/// <summary>
		/// One cash movement of the operation: tutar debit (above 0) or credit (below 0) of the account.
		/// </summary>
		private bool CariKayit(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem, long cariid, CariHareket.CariIslemTipi tip, double tutar, string evraksno)
		{
			// Tutar 100 gives Borc 100, and -100 gives Alacak 100. The payment type is always
			// cash. Unlike Hareket, the source type is always this device's KaynakTip property.
			CariHareket hareket = new CariHareket { Tarih = islem.Tarih, CariID = cariid, IslemTipi = (int)tip, OdemeTipi = (int)CariHareket.CariOdemeTipi.Nakit, Borc = Math.Max(tutar, 0), Alacak = Math.Max(-tutar, 0), EvrakSeriNo = evraksno, Aciklama = islem.Aciklama, KaynakTip = KaynakTip, KaynakID = islem.KayitID };
			return hareket.Save(scn, trn).Success;
		}
		/// <summary>
		/// Goods loaded on a vehicle: out of CikisDepoID into the vehicle's depot GirisDepoID.
		/// </summary>
		private bool AracSevk(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			// The check runs before any write. The out movement is written before the in movement,
			// and if the second save fails the first stays in trn.
			if (IDKontrol(scn, trn, "StokHareket", "IslemTipi=" + (int)StokHareket.StokIslemTipi.Sevkiyat, islem.KayitID)) return true;
			return Hareket(scn, trn, islem, KaynakTip, islem.StokID, islem.CikisDepoID, StokHareket.StokIslemTipi.Sevkiyat, -islem.Miktar1, islem.Fiyat, islem.BorcCariID, islem.Referans)
				&& Hareket(scn, trn, islem, KaynakTip, islem.StokID, islem.GirisDepoID, StokHareket.StokIslemTipi.Sevkiyat, islem.Miktar1, islem.Fiyat, islem.BorcCariID, islem.Referans);
		}
		private bool StokTransfer(SqlConnection scn, SqlTransaction trn, Hashtable evrak, pumaMobilSubeIslem islem)
		{
			// The same out-then-in pair as AracSevk, written with the Transfer kind and account 0.
			if (IDKontrol(scn, trn, "StokHareket", "IslemTipi=" + (int)StokHareket.StokIslemTipi.Transfer, islem.KayitID)) return true;
			return Hareket(scn, trn, islem, KaynakTip, islem.StokID, islem.CikisDepoID, StokHareket.StokIslemTipi.Transfer, -islem.Miktar1, islem.Fiyat, 0, islem.Referans)
				&& Hareket(scn, trn, islem, KaynakTip, islem.StokID, islem.GirisDepoID, StokHareket.StokIslemTipi.Transfer, islem.Miktar1, islem.Fiyat, 0, islem.Referans);
		}
		/// <summary>
		/// A purchase (KayitTipi other than "Cikis": from AlacakCariID into GirisDepoID) or sale
		/// ("Cikis": out of CikisDepoID to BorcCariID) line. The lines of one Referans share one
		/// IrsaliyeFatura, numbered with the TSEG series, kept in evrak.
		/// </summary>
		private bool StokEvrak(SqlConnection scn, SqlTransaction trn, Hashtable evrak, pumaMobilSubeIslem islem)
		{
			// Anything but exactly "Cikis", including an empty KayitTipi, is treated as a
			// purchase.
			bool blnGiris = islem.KayitTipi != "Cikis";
			// Purchases and sales share one check, so a KayitID posted as either kind is skipped.
			if (IDKontrol(scn, trn, "StokHareket", "IslemTipi in (" + (int)StokHareket.StokIslemTipi.Giris + ", " + (int)StokHareket.StokIslemTipi.Cikis + ")", islem.KayitID)) return true;
			IrsaliyeFatura irsfat = evrak[islem.Referans] as IrsaliyeFatura;
			if (irsfat == null)
			{
				// Tip 1 is a purchase and 2 a sale. With series "A" and Referans "15", SeriNo is
				// "A15". The account, depot and KaynakID are taken from the first line of that
				// Referans.
				irsfat = new IrsaliyeFatura { Tip = blnGiris ? 1 : 2, SeriNo = (blnGiris ? m_strTSEGSeriAlis : m_strTSEGSeriSatis) + islem.Referans, Tarih = islem.Tarih, CariID = blnGiris ? islem.AlacakCariID : islem.BorcCariID, DepoID = blnGiris ? islem.GirisDepoID : islem.CikisDepoID, Aciklama = islem.Aciklama, KaynakTip = KaynakTip, KaynakID = islem.KayitID };
				evrak[islem.Referans] = irsfat;
			}
			// The total builds up across the lines: after lines of 10 and 20 the document is saved
			// again with Tutar 30.
			irsfat.Tutar += islem.Tutar;
			if (!irsfat.Save(scn, trn).Success) return false;
			// The line takes irsfat.ID after the save. Its depot comes from the document, so a
			// later line with a different depot is still booked to the first line's depot.
			EvrakKalem kalem = new EvrakKalem { EvrakID = irsfat.ID, EvrakTip = "TSEG", EvrakSeriNo = irsfat.SeriNo, KalemNo = islem.KalemNo, StokID = islem.StokID, DepoID = irsfat.DepoID, Miktar = islem.Miktar1, Fiyat = islem.Fiyat, Tutar = islem.Tutar, KaynakID = islem.KayitID };
			// The stock movement uses the document's account and SeriNo. A sale line goes out of
			// the depot as a negative quantity.
			return kalem.Save(scn, trn).Success
				&& Hareket(scn, trn, islem, KaynakTip, islem.StokID, irsfat.DepoID, blnGiris ? StokHareket.StokIslemTipi.Giris : StokHareket.StokIslemTipi.Cikis, blnGiris ? islem.Miktar1 : -islem.Miktar1, islem.Fiyat, irsfat.CariID, irsfat.SeriNo);
		}
		/// <summary>
		/// Each material of the recipe for UretimMiktar of its product, at the material's price,
		/// rounded to the company's Uretim/MiktarHane decimals when that parameter is set.
		/// </summary>
		private DataTable UretimGerekenTablo(pumaUretim.Recete Recete, pumaUretim.ReceteDetayList ReceteDetayListesi, pumaStok.StokKartiList MalzemeListesi, pumaSistem.ParametreList Parametreler, double UretimMiktar)
		{
			DataTable dttGereken = new DataTable();
			dttGereken.Columns.Add("StokID", typeof(long));
			dttGereken.Columns.Add("Miktar", typeof(double));
			dttGereken.Columns.Add("Fiyat", typeof(double));
			// When this lookup returns null, the quantities are left unrounded.
			Parametre prmHane = Parametreler["Uretim", "MiktarHane"];
			foreach (pumaUretim.ReceteDetay detay in ReceteDetayListesi)
			{
				// Scales the recipe to the amount produced. A recipe for 10 units that uses 2 of a
				// material gives 2*25/10 = 5 when 25 are made. As this is double division, a
				// Recete.Miktar of 0 yields infinity or NaN rather than an exception.
				double dblMiktar = detay.Miktar * UretimMiktar / Recete.Miktar;
				// With MiktarHane "2", 5.1234 becomes 5.12.
				if (prmHane != null) dblMiktar = Math.Round(dblMiktar, convert.cint(prmHane.Deger));
				// The price is read from the material card whose ID matches the detail's StokID.
				dttGereken.Rows.Add(detay.StokID, dblMiktar, MalzemeListesi.Find(kart => kart.ID == detay.StokID).Fiyat);
			}
			return dttGereken;
		}
		private bool UretimHarcananKaydet(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem Islem, string KaynakTip, pumaSistem.ParametreList Parametreler, DataTable MalzemeTablosu)
		{
			foreach (DataRow row in MalzemeTablosu.Rows)
			{
				// Each material is written as a Tuketim movement out of CikisDepoID at its card
				// price. The first failed save stops the loop.
				if (!Hareket(scn, trn, Islem, KaynakTip, (long)row["StokID"], Islem.CikisDepoID, StokHareket.StokIslemTipi.Tuketim, -(double)row["Miktar"], (double)row["Fiyat"], 0, Islem.Referans)) return false;
			}
			return true;
		}
		private bool UretimUretilenKaydet(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem Islem, string KaynakTip, pumaSistem.ParametreList Parametreler)
		{
			// The product goes into GirisDepoID at the operation's own Fiyat, not at a price
			// worked out from the materials.
			return Hareket(scn, trn, Islem, KaynakTip, Islem.StokID, Islem.GirisDepoID, StokHareket.StokIslemTipi.Uretim, Islem.Miktar1, Islem.Fiyat, 0, Islem.Referans);
		}
		/// <summary>
		/// Miktar1 of the product StokID made by its recipe of the device's UretimNo: the materials
		/// out of CikisDepoID, the product into GirisDepoID.
		/// </summary>
		private bool Uretim(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			// Only the product movement carries the Uretim kind, so this check looks at the
			// product and not at the Tuketim material movements.
			if (IDKontrol(scn, trn, "StokHareket", "IslemTipi=" + (int)StokHareket.StokIslemTipi.Uretim, islem.KayitID)) return true;
			pumaUretim.Recete recete = new pumaUretim.Recete();
			// If the product has no recipe under the device's UretimNo, this returns false and the
			// transfer stops.
			if (!recete.Load(scn, trn, "StokID=@p0 and ReceteNo=@p1", islem.StokID, m_intUretimNo)) return false;
			pumaUretim.ReceteDetayList detaylar = new pumaUretim.ReceteDetayList();
			detaylar.Load(scn, trn, "ReceteID=@p0", "ID", recete.ID);
			StokKartiList malzemeler = new StokKartiList();
			malzemeler.Load(scn, trn, "ID in (select StokID from ReceteDetay where ReceteID=@p0)", "ID", recete.ID);
			ParametreList parametreler = new ParametreList();
			// Only the Uretim module's parameters are loaded, which is where MiktarHane is looked
			// up.
			parametreler.Load(scn, trn, "Modul=@p0", "ID", "Uretim");
			DataTable dttGereken = UretimGerekenTablo(recete, detaylar, malzemeler, parametreler, islem.Miktar1);
			// The materials are written first and the product last; && skips the product once a
			// material save fails.
			return UretimHarcananKaydet(scn, trn, islem, KaynakTip, parametreler, dttGereken) && UretimUretilenKaydet(scn, trn, islem, KaynakTip, parametreler);
		}
		/// <summary>
		/// A receipt into the cash account from AlacakCariID (Tahsilat) or, with KayitTipi "Tediye",
		/// out of it to BorcCariID, numbered with the receipt series.
		/// </summary>
		private bool Makbuz(SqlConnection scn, SqlTransaction trn, Hashtable evrak, pumaMobilSubeIslem islem)
		{
			// Anything but exactly "Tediye" is treated as a Tahsilat.
			bool blnTahsilat = islem.KayitTipi != "Tediye";
			CariHareket.CariIslemTipi tip = blnTahsilat ? CariHareket.CariIslemTipi.Tahsilat : CariHareket.CariIslemTipi.Odeme;
			if (IDKontrol(scn, trn, "CariHareket", "IslemTipi=" + (int)tip, islem.KayitID)) return true;
			string strSeriNo = (blnTahsilat ? m_strMakbuzSeriTahsilat : m_strMakbuzSeriTediye) + islem.Referans;
			// For a Tahsilat of 100, the cash account gets Borc 100 and AlacakCariID gets Alacak
			// 100. For a Tediye of 100, the cash account gets Alacak 100 and BorcCariID gets Borc
			// 100. Both lines carry the same SeriNo.
			double dblTutar = blnTahsilat ? islem.Tutar : -islem.Tutar;
			return CariKayit(scn, trn, islem, m_lngHesapKasaID, tip, dblTutar, strSeriNo)
				&& CariKayit(scn, trn, islem, blnTahsilat ? islem.AlacakCariID : islem.BorcCariID, tip, -dblTutar, strSeriNo);
		}
		private bool KasaMasraf(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			if (IDKontrolMasraf(scn, trn, islem)) return true;
			// A single credit of the cash account with no counter-entry: Tutar 50 gives Alacak 50.
			// Referans is used as the document number.
			return CariKayit(scn, trn, islem, m_lngHesapKasaID, CariHareket.CariIslemTipi.Masraf, -islem.Tutar, islem.Referans);
		}
		private bool KasaGelir(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			if (IDKontrol(scn, trn, "CariHareket", "IslemTipi=" + (int)CariHareket.CariIslemTipi.Gelir, islem.KayitID)) return true;
			// A single debit of the cash account: Tutar 50 gives Borc 50.
			return CariKayit(scn, trn, islem, m_lngHesapKasaID, CariHareket.CariIslemTipi.Gelir, islem.Tutar, islem.Referans);
		}
		/// <summary>
		/// An advance out of the cash account to the staff member's account BorcCariID.
		/// </summary>
		private bool PersonelAvans(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			if (IDKontrol(scn, trn, "CariHareket", "IslemTipi=" + (int)CariHareket.CariIslemTipi.Avans, islem.KayitID)) return true;
			// The staff account gets Borc Tutar and the cash account gets Alacak Tutar, in that
			// order.
			return CariKayit(scn, trn, islem, islem.BorcCariID, CariHareket.CariIslemTipi.Avans, islem.Tutar, islem.Referans)
				&& CariKayit(scn, trn, islem, m_lngHesapKasaID, CariHareket.CariIslemTipi.Avans, -islem.Tutar, islem.Referans);
		}
		/// <summary>
		/// The day's count Miktar1 of StokID in CikisDepoID: the difference from its balance as a Devir movement.
		/// </summary>
		private bool GunSonuStok(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			if (IDKontrol(scn, trn, "StokHareket", "IslemTipi=" + (int)StokHareket.StokIslemTipi.Devir, islem.KayitID)) return true;
			double dblBakiye;
			// The balance is read inside trn, so it includes stock movements posted earlier in the
			// same transfer.
			using (SqlCommand scmd = VeriKayit.Komut(scn, trn, "select sum(Giris) - sum(Cikis) from StokHareket where StokID=@p0 and DepoID=@p1", islem.StokID, islem.CikisDepoID))
			{
				dblBakiye = convert.cdbl(scmd.ExecuteScalar());
			}
			// With a balance of 40 and a count of 37, the movement is -3, which is written as
			// Cikis 3. When the count equals the balance, a zero movement is still saved.
			return Hareket(scn, trn, islem, KaynakTip, islem.StokID, islem.CikisDepoID, StokHareket.StokIslemTipi.Devir, islem.Miktar1 - dblBakiye, islem.Fiyat, 0, islem.Referans);
		}
		/// <summary>
		/// The day's count Tutar of the cash account (KayitTipi "Madeni": the coin account): the
		/// difference from its balance as a Devir movement.
		/// </summary>
		private bool GunSonuKasa(SqlConnection scn, SqlTransaction trn, pumaMobilSubeIslem islem)
		{
			if (IDKontrol(scn, trn, "CariHareket", "IslemTipi=" + (int)CariHareket.CariIslemTipi.Devir, islem.KayitID)) return true;
			// Only the exact text "Madeni" selects the coin account.
			long lngKasaID = islem.KayitTipi == "Madeni" ? m_lngHesapKasaMadeniID : m_lngHesapKasaID;
			double dblBakiye;
			using (SqlCommand scmd = VeriKayit.Komut(scn, trn, "select sum(Borc) - sum(Alacak) from CariHareket where CariID=@p0", lngKasaID))
			{
				dblBakiye = convert.cdbl(scmd.ExecuteScalar());
			}
			// With a count of 500 and a balance of 520, the movement is -20, which is written as
			// Alacak 20 on that cash account.
			return CariKayit(scn, trn, islem, lngKasaID, CariHareket.CariIslemTipi.Devir, islem.Tutar - dblBakiye, islem.Referans);
		}
		#endregion
	}
	#endregion

	#region CLASS ISLEM
	/// <summary>
	/// One device operation as a property bag. JSON fills it, and Kayit's handlers read it to build
	/// their movements.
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
		/// The defaults that JSON keeps when a name is missing or does not parse. The three flags
		/// start true, so a missing flag stays true.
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
			// double.TryParse follows the current culture, so whether "1.5" or "1,5" is read as
			// one and a half depends on the server's culture.
			return double.TryParse(txt, out sayi) ? sayi : varsayilan;
		}
		public static DateTime Deger(string txt, bool tarih, bool saat, DateTime varsayilan)
		{
			DateTime sonuc;
			// An empty text returns variables.BeginDate instead of varsayilan. Any other text that
			// DateTime.TryParse rejects returns varsayilan.
			return txt == "" ? variables.BeginDate : (DateTime.TryParse(txt, out sonuc) ? sonuc : varsayilan);
		}
		public static bool Deger(string txt, bool varsayilan)
		{
			bool sonuc;
			// bool.TryParse accepts only "true" or "false" in any letter case. Text such as "1"
			// falls back to varsayilan.
			return bool.TryParse(txt, out sonuc) ? sonuc : varsayilan;
		}
		/// <summary>
		/// One operation from a JSON object whose names are the properties'; a name left out keeps
		/// the Init value. null when the text is not a JSON object.
		/// </summary>
		public static pumaMobilSubeIslem JSON(string data)
		{
			// A JSON array or invalid text is not a Hashtable, so the method returns null and
			// Kayit stops.
			Hashtable ht = pumaSistem.JSON.JsonDecode(data) as Hashtable;
			if (ht == null) return null;
			// A missing name gives null from the Hashtable, and Convert.ToString turns that into
			// an empty string. The string properties then become empty, and the numbers keep their
			// defaults.
			Func<string, string> txt = saha => Convert.ToString(ht[saha]);
			// Each Deger call receives the property's current Init value as its fallback.
			pumaMobilSubeIslem islem = new pumaMobilSubeIslem();
			islem.Referans = txt("Referans");
			islem.IslemTipi = txt("IslemTipi");
			islem.KalemNo = Deger(txt("KalemNo"), islem.KalemNo);
			// A missing Tarih arrives as an empty string and so becomes variables.BeginDate, not
			// the Init value.
			islem.Tarih = Deger(txt("Tarih"), true, false, islem.Tarih);
			islem.VadeTarihi = Deger(txt("VadeTarihi"), true, false, islem.VadeTarihi);
			islem.IslemZamani = Deger(txt("IslemZamani"), true, true, islem.IslemZamani);
			islem.KayitTipi = txt("KayitTipi");
			islem.KayitID = Deger(txt("KayitID"), islem.KayitID);
			islem.BorcCariID = Deger(txt("BorcCariID"), islem.BorcCariID);
			islem.AlacakCariID = Deger(txt("AlacakCariID"), islem.AlacakCariID);
			islem.MasrafMerkeziID = Deger(txt("MasrafMerkeziID"), islem.MasrafMerkeziID);
			islem.MasrafID = Deger(txt("MasrafID"), islem.MasrafID);
			islem.GirisDepoID = Deger(txt("GirisDepoID"), islem.GirisDepoID);
			islem.CikisDepoID = Deger(txt("CikisDepoID"), islem.CikisDepoID);
			islem.StokID = Deger(txt("StokID"), islem.StokID);
			islem.StokBirim = txt("StokBirim");
			islem.Bayat = Deger(txt("Bayat"), islem.Bayat);
			islem.HesapBirim2 = Deger(txt("HesapBirim2"), islem.HesapBirim2);
			islem.KDVDahil = Deger(txt("KDVDahil"), islem.KDVDahil);
			islem.Miktar1 = Deger(txt("Miktar1"), islem.Miktar1);
			islem.Miktar2 = Deger(txt("Miktar2"), islem.Miktar2);
			islem.Fiyat = Deger(txt("Fiyat"), islem.Fiyat);
			islem.KDVYuzde = Deger(txt("KDVYuzde"), islem.KDVYuzde);
			islem.IskontoYuzde = Deger(txt("IskontoYuzde"), islem.IskontoYuzde);
			islem.IskontoTutar = Deger(txt("IskontoTutar"), islem.IskontoTutar);
			islem.Tutar = Deger(txt("Tutar"), islem.Tutar);
			islem.Aciklama = txt("Aciklama");
			return islem;
		}
		#endregion
	}
	#endregion
}
