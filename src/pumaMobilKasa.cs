using System.Collections;
using System.Data.SqlClient;

using pumaCari;
using pumaStok;
using pumaArac;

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
			return null;
		}

		private static double TxtToDbl(string Number)
		{
			return 0;
		}
		#endregion

		#region ENTEGRASYON
		public static bool ServisEntegrasyon(pumaMerkez.MobilCihaz moc, string data)
		{
			return true;
		}

		public static string Uygula(pumaMerkez.MobilCihaz moc, string data)
		{
			return null;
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
			return true;
		}

		/// <summary>
		/// Takes the caller's connection and transaction rather than opening its own, so its writes
		/// can share one unit of work.
		/// </summary>
		public static bool Kayit(SqlConnection scn, SqlTransaction trn, pumaMerkez.MobilCihaz moc, string data)
		{
			return true;
		}
		#endregion

		#region VERI
		private static string Veri(pumaMerkez.MobilCihaz moc, string prm)
		{
			return null;
		}
		#endregion

		#region RAPOR
		/// <summary>
		/// The report methods take the device and a parameter string but no transaction, unlike the
		/// record methods.
		/// </summary>
		private static string CariBakiye(pumaMerkez.MobilCihaz moc, string prm)
		{
			return null;
		}

		private static string CariEkstre(pumaMerkez.MobilCihaz moc, string prm)
		{
			return null;
		}

		private static string Rapor(string kod, pumaMerkez.MobilCihaz moc, string prm)
		{
			return null;
		}
		#endregion

		#region MAKBUZ
		/// <summary>
		/// Only Makbuz also receives the device and the evrak table besides the operation.
		/// </summary>
		private static bool Makbuz(SqlConnection scn, SqlTransaction trn, pumaMerkez.MobilCihaz moc, Hashtable evrak, pumaMobilKasaIslem islem)
		{
			return true;
		}

		/// <summary>
		/// Virman, Masraf and PersonelAvans get only the operation besides the connection and
		/// transaction.
		/// </summary>
		private static bool Virman(SqlConnection scn, SqlTransaction trn, pumaMobilKasaIslem islem)
		{
			return true;
		}
		#endregion

		#region MASRAF
		private static bool Masraf(SqlConnection scn, SqlTransaction trn, pumaMobilKasaIslem islem)
		{
			return true;
		}

		private static bool PersonelAvans(SqlConnection scn, SqlTransaction trn, pumaMobilKasaIslem islem)
		{
			return true;
		}
		#endregion

		#region AJANDA
		private static string AjandaListe(pumaMerkez.MobilCihaz moc, string prm)
		{
			return null;
		}

		private static string AjandaKayit(pumaMerkez.MobilCihaz moc, string prm)
		{
			return null;
		}

		private static string AjandaSonucKayit(pumaMerkez.MobilCihaz moc, string prm)
		{
			return null;
		}

		private static string AjandaSil(pumaMerkez.MobilCihaz moc, string prm)
		{
			return null;
		}
		#endregion
	}
}
