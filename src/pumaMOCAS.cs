/*
 * Builds the SQL statements that refill a mobile device's own tables from the records
 * pumaMOC.CihazVeri returns. GetResetDataSQL passes Tarih.Bos, so VeriSQL empties each table
 * before inserting. GetUpdateDataSQL passes the device's SonGuncelleme, so each returned row is
 * deleted by ID and then inserted again. VeriSQL then stamps the device and saves it on the
 * central connection, and Deyim turns each record's public fields into one INSERT.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Reflection;
using pumaSistem;

namespace pumaService
{
	public class pumaMOCAS
	{
		private static string DblToTxt(double Number)
		{
			return pumaMOC.DblToTxt(Number);
		}
		public static ArrayList GetResetDataSQL(string ConStrMerkez, string ConStr, pumaMerkez.MobilCihaz moc)
		{
			return VeriSQL(ConStrMerkez, ConStr, moc, Tarih.Bos);
		}
		public static ArrayList GetUpdateDataSQL(string ConStrMerkez, string ConStr, pumaMerkez.MobilCihaz moc)
		{
			return VeriSQL(ConStrMerkez, ConStr, moc, moc.SonGuncelleme);
		}
		public pumaMOCAS()
		{
		}

		/// <summary>
		/// The device's data (pumaMOC.CihazVeri) changed since degisim as statements for its own
		/// database: all of it replaces its tables, an update replaces the changed rows. The
		/// device's SonGuncelleme becomes now.
		/// </summary>
		private static ArrayList VeriSQL(string ConStrMerkez, string ConStr, pumaMerkez.MobilCihaz moc, DateTime degisim)
		{
			// Taken before the records are read, so the stamp saved at the end is not later than
			// the data the device receives.
			DateTime dtmSimdi = DateTime.Now;
			Hashtable veri = pumaMOC.CihazVeri(ConStrMerkez, ConStr, moc, degisim);
			ArrayList data = new ArrayList();
			foreach (string strTablo in new string[] { "StokKarti", "StokDepo", "CariKart", "Kullanici" })
			{
				// Tables with no entry in veri get no statements at all, not even a DELETE.
				if (!veri.ContainsKey(strTablo)) continue;
				if (degisim == Tarih.Bos) data.Add("DELETE FROM " + strTablo);
				foreach (VeriKayit kayit in (IList)veri[strTablo])
				{
					// Deleting by ID before inserting means a new record and a changed record both
					// leave exactly one row.
					if (degisim != Tarih.Bos) data.Add("DELETE FROM " + strTablo + " WHERE ID=" + kayit.ID.ToString());
					data.Add(Deyim(strTablo, kayit));
				}
			}
			// Only the device's stamp changes here; it is saved with a null transaction on its own
			// central connection.
			moc.SonGuncelleme = dtmSimdi;
			using (SqlConnection scn = new SqlConnection(ConStrMerkez))
			{
				scn.Open();
				moc.Save(scn, null);
			}
			return data;
		}

		/// <summary>
		/// The insert of one record, its values quoted as Quoted() does.
		/// </summary>
		internal static string Deyim(string tablo, VeriKayit kayit)
		{
			ArrayList alanlar = new ArrayList(), degerler = new ArrayList();
			// Column names are the record's public field names, and columns and values stay paired
			// because both lists grow in the same loop.
			foreach (FieldInfo alan in kayit.GetType().GetFields())
			{
				object deger = alan.GetValue(kayit);
				alanlar.Add(alan.Name);
				if (deger is string) degerler.Add(((string)deger).Quoted());
				else if (deger is DateTime) degerler.Add(((DateTime)deger).ToString("yyyy-MM-dd HH:mm:ss").Quoted());
				else if (deger is bool) degerler.Add((bool)deger ? "1" : "0");
				else degerler.Add(DblToTxt(Convert.ToDouble(deger)));
			}
			return "INSERT INTO " + tablo + " (" + string.Join(", ", alanlar.ToArray()) + ") VALUES (" + string.Join(", ", degerler.ToArray()) + ")";
		}
	}
}
