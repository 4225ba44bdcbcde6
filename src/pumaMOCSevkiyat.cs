using System;
namespace pumaService
{
	public class pumaMOCSevkiyat
	{
		private int m_intSevkSayi;
		private global::System.Collections.Generic.Dictionary<long, global::pumaCari.CariKart> m_dicCari;
		private global::System.Collections.Generic.Dictionary<long, global::pumaStok.StokKarti> m_dicStok;
		private global::System.Collections.Generic.Dictionary<long, global::pumaStok.StokFiyatList> m_dicFiyat;
		/// <summary>
		/// Uses the same long key type as m_dicFiyat, so a time entry can be looked up with the
		/// same key as a price list.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<long, DateTime> m_dicFiyatZaman;
		private global::System.Collections.Generic.Dictionary<string, pumaMOCSevkiyat.SevkiyatCari> m_dicSevkiyatCari;
		/// <summary>
		/// Uses the same string key type as m_dicSevkiyatCari. Each key maps to a list, so one key
		/// can hold many stock lines.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.List<pumaMOCSevkiyat.SevkiyatStok>> m_dicSevkiyatStok;
		public pumaMOCSevkiyat()
		{
		}
		private bool CariFiyatYukle(global::System.Data.SqlClient.SqlConnection scn, global::System.Data.SqlClient.SqlTransaction trn, long cariid)
		{
			return true;
		}
		public void Temizle()
		{
		}
		/// <summary>
		/// The transaction must belong to scn. SqlClient rejects commands on a connection with a
		/// pending local transaction unless that transaction is attached to them.
		/// </summary>
		public void TahsilatEkle(global::System.Data.SqlClient.SqlConnection scn, global::System.Data.SqlClient.SqlTransaction trn, global::pumaService.pumaMOCData mocData, string data)
		{
		}
		public void SevkiyatEkle(global::System.Data.SqlClient.SqlConnection scn, global::System.Data.SqlClient.SqlTransaction trn, global::pumaService.pumaMOCData mocData, string data)
		{
		}
		public global::pumaSistem.ResultInfo HavuzKaydet(global::System.Data.SqlClient.SqlConnection scn, global::System.Data.SqlClient.SqlTransaction trn, global::pumaService.pumaMOCData mocData)
		{
			return null;
		}
		public global::pumaSistem.ResultInfo Kaydet(global::System.Data.SqlClient.SqlConnection scn, global::System.Data.SqlClient.SqlTransaction trn, global::pumaService.pumaMOCData mocData)
		{
			return null;
		}
		private static global::pumaSistem.ResultInfo SevkiyatKayit_Kontrol(global::System.Data.SqlClient.SqlConnection scn, global::System.Data.SqlClient.SqlTransaction trn, DateTime Tarih, int SevkNo, long AracID, long SurucuID, long GuzergahID)
		{
			return null;
		}
		/// <summary>
		/// Overload of the check above that also receives the customer card and the stock card.
		/// </summary>
		private static global::pumaSistem.ResultInfo SevkiyatKayit_Kontrol(global::System.Data.SqlClient.SqlConnection scn, global::System.Data.SqlClient.SqlTransaction trn, DateTime Tarih, int SevkNo, long AracID, long SurucuID, long GuzergahID, global::pumaCari.CariKart Cari, global::pumaStok.StokKarti Stok)
		{
			return null;
		}
		private class SevkiyatCari
		{
			public DateTime Kayit;
			public DateTime FiiliSevk;
			public DateTime Tarih;
			public long GuzergahID;
			public long CariID;
			public int SevkNo;
			/// <summary>
			/// Holds one double per long key, because a dictionary cannot hold the same key twice.
			/// </summary>
			public global::System.Collections.Generic.Dictionary<long, double> Tahsilat;
			public string IrsaliyeSNo;
			public string FaturaSNo;
			public string ETTN;
			public string MakbuzSNo;
			public SevkiyatCari(DateTime tarih, long guzergahid, int sevkno, long cariid)
			{
			}
		}
		private class SevkiyatStok
		{
			public long StokID;
			public string Birim1;
			public string Birim2;
			public string Aciklama;
			/// <summary>
			/// Quantities come in two numbered pairs, matching the two numbered unit fields above.
			/// </summary>
			public double Sevk1;
			public double Sevk2;
			public double Fiyat;
			public double Iade1;
			public double Iade2;
			public SevkiyatStok(long stokid, double sevk, double iade, string birim, double fiyat)
			{
			}
		}
	}
}
