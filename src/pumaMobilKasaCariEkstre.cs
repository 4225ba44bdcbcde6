/*
 * Builds an account statement as JSON for the mobile cash requests. The constructor fixes the
 * period and creates two empty tables. Olustur then fills them from the given connection: the
 * opening balance, the period's movements with a running balance, and, on request, the item lines
 * of the account's IrsaliyeFatura documents. JSON() serializes the period, both balances and the
 * tables, so it must follow Olustur. Each Olustur call clears the rows of the previous one, so one
 * object can serve several accounts in turn.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using db = pumaSistem.DBQuery;
using pumaStok;

namespace pumaService
{
	public class pumaMobilKasaCariEkstre
	{
		#region VARIABLES
		/// <summary>
		/// Set by Olustur; it decides whether JSON() writes the StokKalem array.
		/// </summary>
		private bool m_blnStokKalem;

		private DateTime m_dtmTarih0;
		private DateTime m_dtmTarih1;
		/// <summary>
		/// Balance of all movements before m_dtmTarih0, as the debit sum minus the credit sum.
		/// </summary>
		private double m_dblDonemBasi;
		/// <summary>
		/// Running balance after the period's last movement; equals DonemBasi when the period has
		/// no movements.
		/// </summary>
		private double m_dblDonemSonu;

		private System.Data.DataTable m_datEkstre;
		private System.Data.DataTable m_datStokKalem;
		#endregion

		#region TOOLS
		private string DblToTxt(double Number)
		{
			return pumaMOC.DblToTxt(Number);
		}

		private double TxtToDbl(string Number)
		{
			return pumaMOC.TxtToDbl(Number);
		}

		/// <summary>
		/// Ekstre çıktısı için tablolar
		/// </summary>
		private void EkstreTablo()
		{
			m_datEkstre = new DataTable("Ekstre");
			m_datEkstre.Columns.Add("Tarih", typeof(DateTime));
			m_datEkstre.Columns.Add("IslemTipi", typeof(int));
			m_datEkstre.Columns.Add("EvrakSeriNo", typeof(string));
			m_datEkstre.Columns.Add("Aciklama", typeof(string));
			m_datEkstre.Columns.Add("Borc", typeof(double));
			m_datEkstre.Columns.Add("Alacak", typeof(double));
			m_datEkstre.Columns.Add("Bakiye", typeof(double));

			m_datStokKalem = new DataTable("StokKalem");
			m_datStokKalem.Columns.Add("EvrakSeriNo", typeof(string));
			m_datStokKalem.Columns.Add("StokKod", typeof(string));
			m_datStokKalem.Columns.Add("StokIsim", typeof(string));
			m_datStokKalem.Columns.Add("Miktar", typeof(double));
			m_datStokKalem.Columns.Add("Fiyat", typeof(double));
			m_datStokKalem.Columns.Add("Tutar", typeof(double));
		}
		#endregion

		#region CALISTIR
		public pumaMobilKasaCariEkstre()
		{
			// The statement runs from the start of the year (a company database holds one year)
			// to the end of today.
			m_dtmTarih0 = new DateTime(DateTime.Today.Year, 1, 1);
			// Adding one day and subtracting one second gives 23:59:59 today, so the "between"
			// filters in Olustur take in movements at any time of today.
			m_dtmTarih1 = DateTime.Today.AddDays(1).AddSeconds(-1);
			EkstreTablo();
		}

		/// <summary>
		/// The balance brought forward, the account's movements of the period with the running
		/// balance, and with stokkalem the item lines of its documents in the period.
		/// </summary>
		public bool Olustur(SqlConnection scn, long cariid, bool stokkalem)
		{
			m_blnStokKalem = stokkalem;
			m_datEkstre.Rows.Clear();
			m_datStokKalem.Rows.Clear();
			using (SqlCommand scmd = pumaSistem.VeriKayit.Komut(scn, null, "select sum(Borc), sum(Alacak) from CariHareket where CariID=@p0 and Tarih<@p1", cariid, m_dtmTarih0))
			using (SqlDataReader enm = scmd.ExecuteReader())
			{
				// An aggregate query without group by always returns exactly one row, with NULL
				// sums when there are no earlier movements, so a single unchecked Read is enough.
				enm.Read();
				// For example, earlier debits of 1500 and credits of 400 give an opening balance
				// of 1100.
				m_dblDonemBasi = pumaSistem.convert.cdbl(enm[0]) - pumaSistem.convert.cdbl(enm[1]);
			}
			m_dblDonemSonu = m_dblDonemBasi;
			foreach (pumaCari.CariHareket objHareket in pumaSistem.VeriKayit.Liste<pumaCari.CariHareket>(scn, null, "CariID=@p0 and Tarih between @p1 and @p2", "Tarih, ID", cariid, m_dtmTarih0, m_dtmTarih1))
			{
				// Continuing from 1100, a movement with Borc 200 gives 1300, and a later one with
				// Alacak 500 gives 800. Each row stores the balance after itself, and ordering by
				// Tarih, ID keeps the sequence stable.
				m_dblDonemSonu += objHareket.Borc - objHareket.Alacak;
				m_datEkstre.Rows.Add(objHareket.Tarih, objHareket.IslemTipi, objHareket.EvrakSeriNo, objHareket.Aciklama, objHareket.Borc, objHareket.Alacak, m_dblDonemSonu);
			}
			// Without stokkalem, the item table stays empty and JSON() leaves it out.
			if (!stokkalem) return true;

			// Rows are ordered by document date, document ID and line number, so the lines of one
			// document stay together. The getters need non-null values and float columns for
			// Miktar, Fiyat and Tutar.
			using (SqlCommand scmd = pumaSistem.VeriKayit.Komut(scn, null, "select i.SeriNo, s.Kod, s.Isim, k.Miktar, k.Fiyat, k.Tutar from IrsaliyeFatura i join EvrakKalem k on k.EvrakID=i.ID join StokKarti s on s.ID=k.StokID where i.CariID=@p0 and i.Tarih between @p1 and @p2 order by i.Tarih, i.ID, k.KalemNo", cariid, m_dtmTarih0, m_dtmTarih1))
			using (SqlDataReader enm = scmd.ExecuteReader())
			{
				while (enm.Read()) m_datStokKalem.Rows.Add(enm.GetString(0), enm.GetString(1), enm.GetString(2), enm.GetDouble(3), enm.GetDouble(4), enm.GetDouble(5));
			}
			return true;
		}
		#endregion

		#region YAZDIR
		private string JSON(DataTable dt)
		{
			// One object per row; numbers as DblToTxt writes them, dates as yyyy-MM-dd HH:mm:ss.
			System.Collections.ArrayList lstSatir = new System.Collections.ArrayList();
			foreach (DataRow dr in dt.Rows)
			{
				System.Collections.Hashtable htSatir = new System.Collections.Hashtable();
				foreach (DataColumn dc in dt.Columns)
				{
					object deger = dr[dc];
					// Only double and DateTime values are converted; ints and strings go to the
					// encoder unchanged.
					if (deger is double) deger = DblToTxt((double)deger);
					if (deger is DateTime) deger = ((DateTime)deger).ToString("yyyy-MM-dd HH:mm:ss");
					htSatir[dc.ColumnName] = deger;
				}
				lstSatir.Add(htSatir);
			}
			return pumaSistem.JSON.JsonEncode(lstSatir);
		}

		public string JSON()
		{
			// The outer object is assembled by hand. The period dates carry only yyyy-MM-dd, the
			// balances are quoted strings, and the table arrays are inserted as already-encoded
			// JSON.
			return "{\"Tarih0\":\"" + m_dtmTarih0.ToString("yyyy-MM-dd") + "\",\"Tarih1\":\"" + m_dtmTarih1.ToString("yyyy-MM-dd") + "\""
				+ ",\"DonemBasi\":\"" + DblToTxt(m_dblDonemBasi) + "\",\"DonemSonu\":\"" + DblToTxt(m_dblDonemSonu) + "\""
				+ ",\"Ekstre\":" + JSON(m_datEkstre) + (m_blnStokKalem ? ",\"StokKalem\":" + JSON(m_datStokKalem) : "") + "}";
		}
		#endregion
	}
}
