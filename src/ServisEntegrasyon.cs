/*
 * Runs the integration for every company database on the server, one after another, and records
 * each run's state in the central ServisEntegrasyonDurum table: running before the work, done
 * after it, error when it throws.
 */
using pumaMerkez;
using pumaSistem;
using System;
using System.Data.SqlClient;

namespace pumaService
{
	/// <summary>
	/// ServisEntegrasyon
	/// </summary>
	public class ServisEntegrasyon
	{
		#region İşlemler
		/// <summary>
		/// Filters DB_List with the same prefix and live-database rules as Program.FirmaListe and
		/// runs each company with an empty operation name; each company's failure is caught inside,
		/// so the loop reaches the end and clears blnEntegrasyon.
		/// </summary>
		static public void EntegreEt() {
			SqlConnection scn;
			String strConStr;

			strConStr = Cryptography.Decrypt(Program.strConStr, false, Program.strConfigKey);

			scn = new SqlConnection();
			scn.ConnectionString = strConStr;

			foreach(string strFirma in Program.DB_List()) {
				if(!strFirma.ToUpper().StartsWith("PUMADB_") && !strFirma.ToUpper().StartsWith("PUMAXDENEME_")) continue;
                if(Program.strDBName == strFirma) continue;

                Program.LogHata("EntegreEt", "Firma : " + strFirma);
                EntegreEt(strFirma, "");
			}
			Program.blnEntegrasyon = false;
		}

		/// <summary>
		/// A status row is written only while the central connection is open, so a failure to open
		/// it is logged without an error row.
		/// </summary>
		static public void EntegreEt(string firma, string islem) {
        
            using (SqlConnection scn = new SqlConnection(Program.strConStrMerkez)) {
                try {
                    scn.Open();
                    EntegrasyonDurum(scn, null, firma, islem, pumaMerkez.ServisEntegrasyon.Entegrasyon.Suruyor);
                    EntegreEt3 objEntegreEt3 = new EntegreEt3();
                    objEntegreEt3.EntegreEt(firma, islem);
                    EntegrasyonDurum(scn, null, firma, islem, pumaMerkez.ServisEntegrasyon.Entegrasyon.Tamam);
                } catch (Exception ex) {
                    Program.LogHataEx("EntegreEt " + firma, ex);
                    if (scn.State == System.Data.ConnectionState.Open) EntegrasyonDurum(scn, null, firma, islem, pumaMerkez.ServisEntegrasyon.Entegrasyon.Hata);
                }
            }
        }

		static private void EntegrasyonDurum(SqlConnection scn, SqlTransaction trn, string firma, string islem, pumaMerkez.ServisEntegrasyon.Entegrasyon entegrasyon) {
            ResultInfo objSonuc = VeriKayit.Calistir(scn, trn, "update ServisEntegrasyonDurum set Entegrasyon=@p2, Zaman=@p3 where VeriTabani=@p0 and Islem=@p1", firma, islem, (int)entegrasyon, DateTime.Now);
            // Update first; when Tag reports 0, no row exists for this database and operation, so
            // one is inserted. A failed update inserts nothing.
            if (objSonuc.Success && (int)objSonuc.Tag == 0)
                VeriKayit.Calistir(scn, trn, "insert into ServisEntegrasyonDurum (VeriTabani, Islem, Entegrasyon, Zaman) values (@p0, @p1, @p2, @p3)", firma, islem, (int)entegrasyon, DateTime.Now);
		}

		#endregion

    }
}
