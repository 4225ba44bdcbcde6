using System;
using System.Data.SqlClient;

using pumaSistem;
using db = pumaSistem.DBQuery;
using pumaMerkez;
using pumaCari;

namespace pumaService
{
	public class pumaMobilKasaAjanda
	{
		#region TOOLS
		private static string DblToTxt(double Number)
		{
			return pumaMOC.DblToTxt(Number);
		}
		#endregion

		#region LISTE
		/// <summary>
		/// OnculListe and ArdilListe return nothing. Their results go through the liste argument.
		/// </summary>
		private static void OnculListe(SqlConnection scn, Ajanda ajanda, AjandaList liste)
		{
			// The entries this one was put off from, back to the first.
			Ajanda objOncul = new Ajanda();
			if (ajanda.OnculID == 0 || liste.Exists(a => a.ID == ajanda.OnculID) || !objOncul.Load(scn, null, ajanda.OnculID)) return;
			liste.Add(objOncul);
			OnculListe(scn, objOncul, liste);
		}

		private static void ArdilListe(SqlConnection scn, Ajanda ajanda, AjandaList liste)
		{
			// The entries that this one was put off to.
			foreach (Ajanda objArdil in VeriKayit.Liste<Ajanda>(scn, null, "OnculID=@p0", "ID", ajanda.ID))
			{
				if (liste.Exists(a => a.ID == objArdil.ID)) continue;
				liste.Add(objArdil);
				ArdilListe(scn, objArdil, liste);
			}
		}

		/// <summary>
		/// Takes the operation kind as well as the device, so permission can differ per YetkiIslem.
		/// </summary>
		public static bool AjandaYetki(MobilCihaz moc, YetkiIslem islem)
		{
			// The device's user's right on the agenda menu, from the central database.
			using (SqlConnection scn = new SqlConnection(Program.strConStrMerkez))
			{
				scn.Open();
				return YetkiKontrol.Yetki(scn, null, moc.KullaniciID, "AJANDA", islem);
			}
		}

		/// <summary>
		/// The date range comes as two separate values, tarih0 and tarih1: the device user's own and the company's entries starting in the range, each with the
		/// entries it was put off from and to.
		/// </summary>
		public static AjandaList Liste(SqlConnection scn, MobilCihaz moc, DateTime tarih0, DateTime tarih1)
		{
			AjandaList liste = new AjandaList();
			liste.Load(scn, null, "(KullaniciID=@p0 or Firma=1) and Baslangic between @p1 and @p2", "Baslangic, ID", moc.KullaniciID, tarih0, tarih1);
			foreach (Ajanda objAjanda in liste.ToArray())
			{
				OnculListe(scn, objAjanda, liste);
				ArdilListe(scn, objAjanda, liste);
			}
			return liste;
		}

		public static string ListeJSON(AjandaList liste)
		{
			System.Collections.ArrayList lstJSON = new System.Collections.ArrayList();
			foreach (Ajanda objAjanda in liste)
			{
				System.Collections.Hashtable ht = new System.Collections.Hashtable();
				ht["ID"] = objAjanda.ID;
				ht["Firma"] = objAjanda.Firma;
				ht["Tip"] = objAjanda.Tip;
				ht["Onem"] = objAjanda.Onem;
				ht["Baslangic"] = objAjanda.Baslangic.ToString("yyyy-MM-dd HH:mm:ss");
				ht["Bitis"] = objAjanda.Bitis.ToString("yyyy-MM-dd HH:mm:ss");
				ht["Konu"] = objAjanda.Konu;
				ht["Tutar"] = DblToTxt(objAjanda.Tutar);
				ht["Sonuc"] = objAjanda.Sonuc;
				ht["OnculID"] = objAjanda.OnculID;
				lstJSON.Add(ht);
			}
			return JSON.JsonEncode(lstJSON);
		}

		public static ResultInfo AjandaKayit(SqlConnection scn, MobilCihaz moc, long id, bool firma, Ajanda.AjandaTipi tip, Ajanda.AjandaOnemDerecesi onem,
			DateTime baslangic, DateTime bitis, string konu, double tutar)
		{
			// id 0 adds a new entry for the device's user, else that entry (the user's own or the
			// company's) is changed. Tag is the entry's ID.
			Ajanda objAjanda = new Ajanda();
			if (id != 0 && !objAjanda.Load(scn, null, "ID=@p0 and (KullaniciID=@p1 or Firma=1)", id, moc.KullaniciID)) return new ResultInfo(false, "Ajanda kaydı yok", null);
			if (id == 0) objAjanda.KullaniciID = moc.KullaniciID;
			objAjanda.Firma = firma;
			objAjanda.Tip = (int)tip;
			objAjanda.Onem = (int)onem;
			objAjanda.Baslangic = baslangic;
			objAjanda.Bitis = bitis;
			objAjanda.Konu = konu;
			objAjanda.Tutar = tutar;
			return objAjanda.Save(scn, null);
		}

		/// <summary>
		/// Records the entry's result; put off (Ertelendi), it is followed by a new waiting entry of
		/// the same length starting at ertele.
		/// </summary>
		public static ResultInfo AjandaSonucKayit(SqlConnection scn, MobilCihaz moc, long id, Ajanda.AjandaSonuc sonuc, DateTime ertele)
		{
			Ajanda objAjanda = new Ajanda();
			if (!objAjanda.Load(scn, null, "ID=@p0 and (KullaniciID=@p1 or Firma=1)", id, moc.KullaniciID)) return new ResultInfo(false, "Ajanda kaydı yok", null);
			objAjanda.Sonuc = (int)sonuc;
			ResultInfo objSonuc = objAjanda.Save(scn, null);
			if (!objSonuc.Success || sonuc != Ajanda.AjandaSonuc.Ertelendi) return objSonuc;

			objAjanda.Bitis = ertele + (objAjanda.Bitis - objAjanda.Baslangic);
			objAjanda.Baslangic = ertele;
			objAjanda.Sonuc = (int)Ajanda.AjandaSonuc.Bekliyor;
			objAjanda.OnculID = objAjanda.ID;
			objAjanda.ID = 0;
			return objAjanda.Save(scn, null);
		}

		public static ResultInfo AjandaSil(SqlConnection scn, MobilCihaz moc, long id)
		{
			Ajanda objAjanda = new Ajanda();
			if (!objAjanda.Load(scn, null, "ID=@p0 and (KullaniciID=@p1 or Firma=1)", id, moc.KullaniciID)) return new ResultInfo(false, "Ajanda kaydı yok", null);
			return objAjanda.Delete(scn, null);
		}
		#endregion
	}
}
