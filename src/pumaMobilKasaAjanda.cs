using System;
using System.Data.SqlClient;

using pumaSistem;
using pumaMerkez;
using pumaCari;

namespace pumaService
{
	public class pumaMobilKasaAjanda
	{
		#region TOOLS
		private static string DblToTxt(double Number)
		{
			return null;
		}
		#endregion

		#region LISTE
		/// <summary>
		/// OnculListe and ArdilListe return nothing. Their results go through the liste argument.
		/// </summary>
		private static void OnculListe(SqlConnection scn, Ajanda ajanda, AjandaList liste)
		{
		}

		private static void ArdilListe(SqlConnection scn, Ajanda ajanda, AjandaList liste)
		{
		}

		/// <summary>
		/// Takes the operation kind as well as the device, so permission can differ per YetkiIslem.
		/// </summary>
		public static bool AjandaYetki(MobilCihaz moc, YetkiIslem islem)
		{
			return true;
		}

		/// <summary>
		/// The date range comes as two separate values, tarih0 and tarih1.
		/// </summary>
		public static AjandaList Liste(SqlConnection scn, MobilCihaz moc, DateTime tarih0, DateTime tarih1)
		{
			return null;
		}

		public static string ListeJSON(AjandaList liste)
		{
			return null;
		}

		public static ResultInfo AjandaKayit(SqlConnection scn, MobilCihaz moc, long id, bool firma, Ajanda.AjandaTipi tip, Ajanda.AjandaOnemDerecesi onem,
			DateTime baslangic, DateTime bitis, string konu, double tutar)
		{
			return null;
		}

		public static ResultInfo AjandaSonucKayit(SqlConnection scn, MobilCihaz moc, long id, Ajanda.AjandaSonuc sonuc, DateTime ertele)
		{
			return null;
		}

		public static ResultInfo AjandaSil(SqlConnection scn, MobilCihaz moc, long id)
		{
			return null;
		}
		#endregion
	}
}
