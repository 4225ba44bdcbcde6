/*
 * Groups a device's shipment and collection record lines into customer shipments keyed by date,
 * route, shipment number and customer. Customer cards, customer price lists and stock cards are
 * cached along the way. TahsilatEkle and SevkiyatEkle each add one line, and the groups build up
 * across calls. Kaydet writes every group to the integration pool through HavuzKaydet and then
 * Temizle empties all the dictionaries and the counter, so the instance can take the next batch.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaCari;
using pumaSistem;
using pumaStok;
namespace pumaService
{
	public class pumaMOCSevkiyat
	{
		/// <summary>
		/// Number of distinct customer shipments created since the last Temizle.
		/// </summary>
		private int m_intSevkSayi;
		/// <summary>
		/// Caches keyed by customer ID, filled together by CariFiyatYukle.
		/// </summary>
		private Dictionary<long, CariKart> m_dicCari;
		private Dictionary<long, StokKarti> m_dicStok;
		private Dictionary<long, StokFiyatList> m_dicFiyat;
		/// <summary>
		/// Time each customer's price list was loaded.
		/// </summary>
		private Dictionary<long, DateTime> m_dicFiyatZaman;
		/// <summary>
		/// This dictionary and the next share the same keys: SevkiyatCariEkle adds both entries
		/// together and Temizle clears both.
		/// </summary>
		private Dictionary<string, pumaMOCSevkiyat.SevkiyatCari> m_dicSevkiyatCari;
		private Dictionary<string, List<pumaMOCSevkiyat.SevkiyatStok>> m_dicSevkiyatStok;
		public pumaMOCSevkiyat()
		{
			m_dicCari = new Dictionary<long, CariKart>();
			m_dicStok = new Dictionary<long, StokKarti>();
			m_dicFiyat = new Dictionary<long, StokFiyatList>();
			m_dicFiyatZaman = new Dictionary<long, DateTime>();
			m_dicSevkiyatCari = new Dictionary<string, pumaMOCSevkiyat.SevkiyatCari>();
			m_dicSevkiyatStok = new Dictionary<string, List<pumaMOCSevkiyat.SevkiyatStok>>();
		}
		/// <summary>
		/// Loads the customer card and its price list once; false when there is no such customer.
		/// </summary>
		private bool CariFiyatYukle(SqlConnection scn, SqlTransaction trn, long cariid)
		{
			if (m_dicCari.ContainsKey(cariid)) return true;
			CariKart cari = new CariKart();
			// A failed load caches nothing, so a later call for the same customer tries the
			// database again.
			if (!cari.Load(scn, trn, cariid)) return false;
			StokFiyatList fiyatlar = new StokFiyatList();
			fiyatlar.Load(scn, trn, "CariID=@p0", "StokID", cariid);
			m_dicCari[cariid] = cari;
			m_dicFiyat[cariid] = fiyatlar;
			m_dicFiyatZaman[cariid] = DateTime.Now;
			return true;
		}
		public void Temizle()
		{
			m_intSevkSayi = 0;
			m_dicCari.Clear();
			m_dicStok.Clear();
			m_dicFiyat.Clear();
			m_dicFiyatZaman.Clear();
			m_dicSevkiyatCari.Clear();
			m_dicSevkiyatStok.Clear();
		}
		/// <summary>
		/// The key of a record line's customer shipment (Tarih_GuzergahID_SevkNo_CariID), added when new.
		/// </summary>
		private string SevkiyatCariEkle(SqlConnection scn, SqlTransaction trn, string data)
		{
			// Tarih must be exactly yyyyMMdd, otherwise ParseExact throws a FormatException.
			DateTime tarih = DateTime.ParseExact(pumaMOC.GetValue(data, "Tarih"), "yyyyMMdd", null);
			long guzergahid = pumaMOC.Deger(data, "GuzergahID");
			int sevkno = (int)pumaMOC.Deger(data, "SevkNo");
			long cariid = pumaMOC.Deger(data, "CariID");
			// For example, route 3, shipment 2 and customer 45 give the key "<yyyyMMdd>_3_2_45",
			// so lines with the same four values share one group.
			string anahtar = tarih.ToString("yyyyMMdd") + "_" + guzergahid + "_" + sevkno + "_" + cariid;
			CariFiyatYukle(scn, trn, cariid);
			if (!m_dicSevkiyatCari.ContainsKey(anahtar))
			{
				m_dicSevkiyatCari[anahtar] = new SevkiyatCari(tarih, guzergahid, sevkno, cariid);
				m_dicSevkiyatStok[anahtar] = new List<SevkiyatStok>();
				m_intSevkSayi++;
			}
			return anahtar;
		}
		public void TahsilatEkle(SqlConnection scn, SqlTransaction trn, pumaMOCData mocData, string data)
		{
			SevkiyatCari sc = m_dicSevkiyatCari[SevkiyatCariEkle(scn, trn, data)];
			long odemetipi = pumaMOC.Deger(data, "OdemeTipi");
			double tutar;
			// A new payment type leaves tutar at 0, so amounts add up: lines of 100 and 50 for
			// type 1 give 150.
			sc.Tahsilat.TryGetValue(odemetipi, out tutar);
			sc.Tahsilat[odemetipi] = tutar + pumaMOC.TxtToDbl(pumaMOC.GetValue(data, "Tutar"));
			// Only a non-empty receipt number replaces the stored one, so the last non-empty one
			// wins.
			if (pumaMOC.GetValue(data, "MakbuzSNo") != "") sc.MakbuzSNo = pumaMOC.GetValue(data, "MakbuzSNo");
		}
		/// <summary>
		/// A device without price authority (FiyatYetki) gets the customer's price, else the card's.
		/// </summary>
		public void SevkiyatEkle(SqlConnection scn, SqlTransaction trn, pumaMOCData mocData, string data)
		{
			string anahtar = SevkiyatCariEkle(scn, trn, data);
			SevkiyatCari sc = m_dicSevkiyatCari[anahtar];
			long stokid = pumaMOC.Deger(data, "StokID");
			// Each stock card is loaded at most once per batch.
			if (!m_dicStok.ContainsKey(stokid))
			{
				m_dicStok[stokid] = new StokKarti();
				m_dicStok[stokid].Load(scn, trn, stokid);
			}
			double fiyat = pumaMOC.TxtToDbl(pumaMOC.GetValue(data, "Fiyat"));
			if (!mocData.FiyatYetki)
			{
				// The customer's own price for the stock is preferred, and the stock card's Fiyat
				// is used when the list has none.
				StokFiyat sf = m_dicFiyat[sc.CariID].Find(f => f.StokID == stokid);
				fiyat = sf != null ? sf.Fiyat : m_dicStok[stokid].Fiyat;
			}
			if (pumaMOC.GetValue(data, "IrsaliyeSNo") != "") sc.IrsaliyeSNo = pumaMOC.GetValue(data, "IrsaliyeSNo");
			// Lines are appended without merging, so the same stock on two lines gives two
			// entries.
			m_dicSevkiyatStok[anahtar].Add(new SevkiyatStok(stokid, pumaMOC.TxtToDbl(pumaMOC.GetValue(data, "Sevk")), pumaMOC.TxtToDbl(pumaMOC.GetValue(data, "Iade")), pumaMOC.GetValue(data, "Birim"), fiyat));
		}
		/// <summary>
		/// One pool transaction (Sevkiyat) per customer shipment, KaynakID deviceID_key: its shipped
		/// and returned stock lines from the device's depot and its collections by payment type.
		/// </summary>
		public ResultInfo HavuzKaydet(SqlConnection scn, SqlTransaction trn, pumaMOCData mocData)
		{
			pumaEntegrasyon.Servis servis = new pumaEntegrasyon.Servis(scn, trn, "MOBIL");
			foreach (KeyValuePair<string, SevkiyatCari> kv in m_dicSevkiyatCari)
			{
				// The source key is the device ID plus the group key, for example device 7 gives
				// "7_<yyyyMMdd>_3_2_45".
				pumaEntegrasyon.Evrak evrak = servis.Evrak("Sevkiyat", kv.Value.Tarih, mocData.MOC.ID + "_" + kv.Key);
				evrak.Havuz.CariID = kv.Value.CariID;
				evrak.Havuz.DepoID = mocData.DepoID;
				evrak.Havuz.EvrakSeriNo = kv.Value.IrsaliyeSNo;
				foreach (SevkiyatStok ss in m_dicSevkiyatStok[kv.Key])
				{
					// Zero quantities add nothing. Shipped and returned amounts become separate
					// stock lines from the device's depot, with the boolean argument false for
					// shipped and true for returned.
					if (ss.Sevk1 != 0) evrak.Stok.Ekle(ss.StokID, mocData.DepoID, ss.Sevk1, ss.Fiyat, false, ss.Aciklama);
					if (ss.Iade1 != 0) evrak.Stok.Ekle(ss.StokID, mocData.DepoID, ss.Iade1, ss.Fiyat, true, ss.Aciklama);
				}
				foreach (KeyValuePair<long, double> t in kv.Value.Tahsilat)
					evrak.Cari.Ekle(kv.Value.CariID, (int)t.Key, t.Value, kv.Value.MakbuzSNo, "");
			}
			// All the documents collected above are saved in one Kaydet call on the given
			// transaction.
			return servis.Kaydet();
		}
		public ResultInfo Kaydet(SqlConnection scn, SqlTransaction trn, pumaMOCData mocData)
		{
			ResultInfo sonuc = HavuzKaydet(scn, trn, mocData);
			// The caches are cleared whatever result is returned; only an exception from
			// HavuzKaydet skips this.
			Temizle();
			return sonuc;
		}
		private static ResultInfo SevkiyatKayit_Kontrol(SqlConnection scn, SqlTransaction trn, DateTime Tarih, int SevkNo, long AracID, long SurucuID, long GuzergahID)
		{
			// This overload passes null for both the customer and the stock card.
			return pumaMOC.SevkiyatKayit_Kontrol(scn, trn, Tarih, SevkNo, AracID, SurucuID, GuzergahID, null, null);
		}
		private static ResultInfo SevkiyatKayit_Kontrol(SqlConnection scn, SqlTransaction trn, DateTime Tarih, int SevkNo, long AracID, long SurucuID, long GuzergahID, CariKart Cari, StokKarti Stok)
		{
			return pumaMOC.SevkiyatKayit_Kontrol(scn, trn, Tarih, SevkNo, AracID, SurucuID, GuzergahID, Cari, Stok);
		}
		/// <summary>
		/// Both Kayit and FiiliSevk take the time the group was created, and the text fields start
		/// as "" rather than null.
		/// </summary>
		private class SevkiyatCari
		{
			public DateTime Kayit;
			public DateTime FiiliSevk;
			public DateTime Tarih;
			public long GuzergahID;
			public long CariID;
			public int SevkNo;
			public Dictionary<long, double> Tahsilat;
			public string IrsaliyeSNo;
			public string FaturaSNo;
			public string ETTN;
			public string MakbuzSNo;
			public SevkiyatCari(DateTime tarih, long guzergahid, int sevkno, long cariid)
			{
				Kayit = DateTime.Now;
				FiiliSevk = DateTime.Now;
				Tarih = tarih;
				GuzergahID = guzergahid;
				SevkNo = sevkno;
				CariID = cariid;
				Tahsilat = new Dictionary<long, double>();
				IrsaliyeSNo = "";
				FaturaSNo = "";
				ETTN = "";
				MakbuzSNo = "";
			}
		}
		/// <summary>
		/// Only the first unit and its quantities come from the record line; Birim2 stays "", Sevk2
		/// and Iade2 stay 0, and Aciklama stays "".
		/// </summary>
		private class SevkiyatStok
		{
			public long StokID;
			public string Birim1;
			public string Birim2;
			public string Aciklama;
			public double Sevk1;
			public double Sevk2;
			public double Fiyat;
			public double Iade1;
			public double Iade2;
			public SevkiyatStok(long stokid, double sevk, double iade, string birim, double fiyat)
			{
				StokID = stokid;
				Birim1 = birim;
				Birim2 = "";
				Aciklama = "";
				Sevk1 = sevk;
				Iade1 = iade;
				Fiyat = fiyat;
			}
		}
	}
}
