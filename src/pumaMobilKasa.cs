using System;
using System.Collections;
using System.Data.SqlClient;

using pumaSistem;

using pumaCari;
using pumaStok;
using pumaArac;
using db = pumaSistem.DBQuery;

namespace pumaService
{
	public class pumaMobilKasa
	{
		#region VARIABLES
		/// <summary>
		/// Hata and Tamam are public static fields, not constants, so any code can reassign them at
		/// run time.
		/// </summary>
		public static string Hata = "Hata!";
		public static string Tamam = "Tamam";
		#endregion

		#region TOOLS
		private static string DblToTxt(double Number)
		{
			return pumaMOC.DblToTxt(Number);
		}

		private static double TxtToDbl(string Number)
		{
			return pumaMOC.TxtToDbl(Number);
		}

		/// <summary>
		/// The device's company database (VeriTabani) on the central server.
		/// </summary>
		private static string Baglanti(pumaMerkez.MobilCihaz moc)
		{
			return Program.FirmaConStr(moc.VeriTabani);
		}

		/// <summary>
		/// One value of a request's JSON parameters as text ("" when missing).
		/// </summary>
		private static string Prm(string prm, string ad)
		{
			Hashtable ht = JSON.JsonDecode(prm) as Hashtable;
			return ht == null ? "" : Convert.ToString(ht[ad]);
		}

		/// <summary>
		/// One account movement of an operation: dated IslemTarih, its Referans as the document
		/// number and its KalemNo as the source ID.
		/// </summary>
		private static bool Hareket(SqlConnection scn, SqlTransaction trn, pumaMobilKasaIslem islem, long cariid, double borc, double alacak, CariHareket.CariIslemTipi tip)
		{
			CariHareket objHareket = new CariHareket();
			objHareket.Tarih = islem.IslemTarih;
			objHareket.CariID = cariid;
			objHareket.IslemTipi = (int)tip;
			objHareket.OdemeTipi = (int)islem.OdemeTipi;
			objHareket.Borc = borc;
			objHareket.Alacak = alacak;
			objHareket.EvrakSeriNo = islem.Referans;
			objHareket.Aciklama = islem.Aciklama;
			objHareket.KaynakTip = "MOBILKASA";
			objHareket.KaynakID = islem.KalemNo;
			return objHareket.Save(scn, trn).Success;
		}
		#endregion

		#region ENTEGRASYON
		/// <summary>
		/// Queues PUMAMOBILKASATRANSFER:[operations] for the device's company as a central
		/// ServisEntegrasyon row (Yer KASA_deviceID_time); false when the operations are not a JSON
		/// array or the row is not written.
		/// </summary>
		public static bool ServisEntegrasyon(pumaMerkez.MobilCihaz moc, string data)
		{
			string strKayit = data.Substring(data.IndexOf(':') + 1);
			if (!(JSON.JsonDecode(strKayit) is ArrayList)) return false;

			return Kuyruk(moc, "KASA", strKayit);
		}

		/// <summary>
		/// Writes the device's operations for its company as the next SiraNo of the central
		/// ServisEntegrasyon row Yer tip_deviceID_time, for EntegreEt3 to post.
		/// </summary>
		internal static bool Kuyruk(pumaMerkez.MobilCihaz moc, string tip, string kayit)
		{
			string strYer = tip + "_" + moc.ID.ToString() + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
			using (SqlConnection scn = new SqlConnection(Program.strConStrMerkez))
			{
				scn.Open();
				long lngSiraNo;
				using (SqlCommand scmd = VeriKayit.Komut(scn, null, "select count(*) from ServisEntegrasyon where VeriTabani=@p0 and Yer=@p1", moc.VeriTabani, strYer))
				{
					lngSiraNo = convert.cint(scmd.ExecuteScalar()) + 1;
				}
				pumaMerkez.ServisEntegrasyon kse = new pumaMerkez.ServisEntegrasyon(scn, null, moc.VeriTabani, strYer, lngSiraNo);
				kse.Kayit = kayit;
				kse.Entegrason = pumaMerkez.ServisEntegrasyon.Entegrasyon.Kuyruk;
				return kse.Save(scn, null).Success;
			}
		}

		/// <summary>
		/// PUMAMOBILKASA&lt;ISLEM&gt;:&lt;JSON parameters&gt;: VERI, the agenda's AJANDA… requests, else a
		/// report named ISLEM.
		/// </summary>
		public static string Uygula(pumaMerkez.MobilCihaz moc, string data)
		{
			int intI = data.IndexOf(':');
			string strIslem = (intI < 0 ? data : data.Substring(0, intI)).Substring("PUMAMOBILKASA".Length);
			string strPrm = intI < 0 ? "" : data.Substring(intI + 1);
			switch (strIslem)
			{
				case "VERI": return Veri(moc, strPrm);
				case "AJANDALISTE": return AjandaListe(moc, strPrm);
				case "AJANDAKAYIT": return AjandaKayit(moc, strPrm);
				case "AJANDASONUCKAYIT": return AjandaSonucKayit(moc, strPrm);
				case "AJANDASIL": return AjandaSil(moc, strPrm);
				default: return Rapor(strIslem, moc, strPrm);
			}
		}

		/// <summary>
		/// Kayıt işlemlerinde id testi
		/// </summary>
		/// <param name="scn">İlişki</param>
		/// <param name="trn">Transaction</param>
		/// <param name="tablo">Tablo</param>
		/// <param name="kosul">Koşul</param>
		/// <param name="id">Kayıt ID leri</param>
		private static bool IDKontrol(SqlConnection scn, SqlTransaction trn, string tablo, string kosul, long id)
		{
			// True when the table already holds a row of that source ID under the condition.
			using (SqlCommand scmd = VeriKayit.Komut(scn, trn, "select count(*) from " + tablo + " where " + kosul + " and KaynakID=@p0", id))
			{
				return convert.cint(scmd.ExecuteScalar()) > 0;
			}
		}

		/// <summary>
		/// Takes the caller's connection and transaction rather than opening its own, so its writes
		/// can share one unit of work.
		/// </summary>
		public static bool Kayit(SqlConnection scn, SqlTransaction trn, pumaMerkez.MobilCihaz moc, string data)
		{
			// data: the queued JSON array of operations. An operation already posted (same Referans
			// and KalemNo) is skipped; an unknown one fails the whole transfer.
			ArrayList lstIslem = JSON.JsonDecode(data) as ArrayList;
			if (lstIslem == null) return false;
			foreach (object objIslem in lstIslem)
			{
				pumaMobilKasaIslem islem = pumaMobilKasaIslem.JSON(JSON.JsonEncode(objIslem));
				if (islem == null) return false;
				if (IDKontrol(scn, trn, "CariHareket", "KaynakTip='MOBILKASA' and EvrakSeriNo=" + islem.Referans.Quoted(), islem.KalemNo)) continue;

				bool blnSonuc;
				switch (islem.IslemTip)
				{
					case "Makbuz": blnSonuc = Makbuz(scn, trn, moc, (Hashtable)objIslem, islem); break;
					case "Virman": blnSonuc = Virman(scn, trn, islem); break;
					case "Masraf": blnSonuc = Masraf(scn, trn, islem); break;
					case "PersonelAvans": blnSonuc = PersonelAvans(scn, trn, islem); break;
					default: blnSonuc = false; break;
				}
				if (!blnSonuc) return false;
			}
			return true;
		}
		#endregion

		#region VERI
		private static string Veri(pumaMerkez.MobilCihaz moc, string prm)
		{
			// The company's accounts that the device's operations name: {"Cari":[{ID,Kod,Isim,Tip}…]}.
			using (SqlConnection scn = new SqlConnection(Baglanti(moc)))
			{
				scn.Open();
				Hashtable ht = new Hashtable();
				ht["Cari"] = VeriKayit.Liste<CariKart>(scn, null, "", "Kod");
				return JSON.JsonEncode(ht);
			}
		}
		#endregion

		#region RAPOR
		/// <summary>
		/// The report methods take the device and a parameter string but no transaction, unlike the
		/// record methods.
		/// </summary>
		private static string CariBakiye(pumaMerkez.MobilCihaz moc, string prm)
		{
			long lngCariID = pumaMobilKasaIslem.Deger(Prm(prm, "CariID"), 0L);
			CariDurumData objDurum = new CariSonDurum("", false, Baglanti(moc)).Mevcut(lngCariID, false);
			if (objDurum == null) return Hata;
			Hashtable ht = new Hashtable();
			ht["CariID"] = lngCariID;
			ht["ToplamBorc"] = DblToTxt(objDurum.ToplamBorc);
			ht["ToplamAlacak"] = DblToTxt(objDurum.ToplamAlacak);
			ht["Bakiye"] = DblToTxt(objDurum.Bakiye);
			ht["RiskBakiye"] = DblToTxt(objDurum.RiskBakiye);
			return JSON.JsonEncode(ht);
		}

		private static string CariEkstre(pumaMerkez.MobilCihaz moc, string prm)
		{
			pumaMobilKasaCariEkstre objEkstre = new pumaMobilKasaCariEkstre();
			using (SqlConnection scn = new SqlConnection(Baglanti(moc)))
			{
				scn.Open();
				if (!objEkstre.Olustur(scn, pumaMobilKasaIslem.Deger(Prm(prm, "CariID"), 0L), pumaMobilKasaIslem.Deger(Prm(prm, "StokKalem"), false))) return Hata;
			}
			return objEkstre.JSON();
		}

		private static string Rapor(string kod, pumaMerkez.MobilCihaz moc, string prm)
		{
			switch (kod)
			{
				case "CARIBAKIYE": return CariBakiye(moc, prm);
				case "CARIEKSTRE": return CariEkstre(moc, prm);
				default: return Hata;
			}
		}
		#endregion

		#region MAKBUZ
		/// <summary>
		/// Only Makbuz also receives the device and the evrak table besides the operation.
		/// </summary>
		private static bool Makbuz(SqlConnection scn, SqlTransaction trn, pumaMerkez.MobilCihaz moc, Hashtable evrak, pumaMobilKasaIslem islem)
		{
			// The customer's movement, and the opposite one on the cash account: KarsiCariID, else
			// the device's own account.
			CariHareket.CariIslemTipi tip = islem.AlacakTutar > 0 ? CariHareket.CariIslemTipi.Tahsilat : CariHareket.CariIslemTipi.Odeme;
			long lngKasaID = islem.KarsiCariID != 0 ? islem.KarsiCariID : moc.CariID;
			return Hareket(scn, trn, islem, islem.CariID, islem.BorcTutar, islem.AlacakTutar, tip)
				&& Hareket(scn, trn, islem, lngKasaID, islem.AlacakTutar, islem.BorcTutar, tip);
		}

		/// <summary>
		/// Virman, Masraf and PersonelAvans get only the operation besides the connection and
		/// transaction.
		/// </summary>
		private static bool Virman(SqlConnection scn, SqlTransaction trn, pumaMobilKasaIslem islem)
		{
			return Hareket(scn, trn, islem, islem.CariID, islem.BorcTutar, islem.AlacakTutar, CariHareket.CariIslemTipi.Virman)
				&& Hareket(scn, trn, islem, islem.KarsiCariID, islem.AlacakTutar, islem.BorcTutar, CariHareket.CariIslemTipi.Virman);
		}
		#endregion

		#region MASRAF
		private static bool Masraf(SqlConnection scn, SqlTransaction trn, pumaMobilKasaIslem islem)
		{
			// An expense paid from the cash account CariID.
			return Hareket(scn, trn, islem, islem.CariID, islem.BorcTutar, islem.AlacakTutar, CariHareket.CariIslemTipi.Masraf);
		}

		private static bool PersonelAvans(SqlConnection scn, SqlTransaction trn, pumaMobilKasaIslem islem)
		{
			// The staff member's account CariID and the paying cash account KarsiCariID.
			return Hareket(scn, trn, islem, islem.CariID, islem.BorcTutar, islem.AlacakTutar, CariHareket.CariIslemTipi.Avans)
				&& Hareket(scn, trn, islem, islem.KarsiCariID, islem.AlacakTutar, islem.BorcTutar, CariHareket.CariIslemTipi.Avans);
		}
		#endregion

		#region AJANDA
		private static string AjandaListe(pumaMerkez.MobilCihaz moc, string prm)
		{
			if (!pumaMobilKasaAjanda.AjandaYetki(moc, pumaMerkez.YetkiIslem.Goruntule)) return Hata;
			using (SqlConnection scn = new SqlConnection(Baglanti(moc)))
			{
				scn.Open();
				return pumaMobilKasaAjanda.ListeJSON(pumaMobilKasaAjanda.Liste(scn, moc, pumaMobilKasaIslem.Deger(Prm(prm, "Tarih0"), true, true, DateTime.Today), pumaMobilKasaIslem.Deger(Prm(prm, "Tarih1"), true, true, DateTime.Today)));
			}
		}

		/// <summary>
		/// Answers the entry's ID.
		/// </summary>
		private static string AjandaKayit(pumaMerkez.MobilCihaz moc, string prm)
		{
			long lngID = pumaMobilKasaIslem.Deger(Prm(prm, "ID"), 0L);
			if (!pumaMobilKasaAjanda.AjandaYetki(moc, lngID == 0 ? pumaMerkez.YetkiIslem.Ekle : pumaMerkez.YetkiIslem.Degistir)) return Hata;
			using (SqlConnection scn = new SqlConnection(Baglanti(moc)))
			{
				scn.Open();
				ResultInfo objSonuc = pumaMobilKasaAjanda.AjandaKayit(scn, moc, lngID, pumaMobilKasaIslem.Deger(Prm(prm, "Firma"), false),
					(Ajanda.AjandaTipi)pumaMobilKasaIslem.Deger(Prm(prm, "Tip"), 0), (Ajanda.AjandaOnemDerecesi)pumaMobilKasaIslem.Deger(Prm(prm, "Onem"), 0),
					pumaMobilKasaIslem.Deger(Prm(prm, "Baslangic"), true, true, DateTime.Now), pumaMobilKasaIslem.Deger(Prm(prm, "Bitis"), true, true, DateTime.Now),
					Prm(prm, "Konu"), TxtToDbl(Prm(prm, "Tutar")));
				return objSonuc.Success ? objSonuc.Tag.ToString() : Hata;
			}
		}

		private static string AjandaSonucKayit(pumaMerkez.MobilCihaz moc, string prm)
		{
			if (!pumaMobilKasaAjanda.AjandaYetki(moc, pumaMerkez.YetkiIslem.Degistir)) return Hata;
			using (SqlConnection scn = new SqlConnection(Baglanti(moc)))
			{
				scn.Open();
				return pumaMobilKasaAjanda.AjandaSonucKayit(scn, moc, pumaMobilKasaIslem.Deger(Prm(prm, "ID"), 0L), (Ajanda.AjandaSonuc)pumaMobilKasaIslem.Deger(Prm(prm, "Sonuc"), 0),
					pumaMobilKasaIslem.Deger(Prm(prm, "Ertele"), true, true, DateTime.Now)).Success ? Tamam : Hata;
			}
		}

		private static string AjandaSil(pumaMerkez.MobilCihaz moc, string prm)
		{
			if (!pumaMobilKasaAjanda.AjandaYetki(moc, pumaMerkez.YetkiIslem.Sil)) return Hata;
			using (SqlConnection scn = new SqlConnection(Baglanti(moc)))
			{
				scn.Open();
				return pumaMobilKasaAjanda.AjandaSil(scn, moc, pumaMobilKasaIslem.Deger(Prm(prm, "ID"), 0L)).Success ? Tamam : Hata;
			}
		}
		#endregion
	}
}
