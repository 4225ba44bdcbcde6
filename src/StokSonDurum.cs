using pumaCari;
using pumaMerkez;
using pumaSistem;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaService;

namespace pumaService
{
    /// <summary>
    /// StokDurumData
    /// </summary>
    public class StokDurumData
	{
		#region Özellikler
        public Int64 DepoID { get; set; }
        public Int64 StokID { get; set; }
        public Boolean Bayat { get; set; }
        public DateTime Tarih { get; set; }
        public Double ToplamGiris { get; set; }
        public Double ToplamCikis { get; set; }
        public DateTime GuncellemeZamani { get; set; }

        /// <summary>
        /// This can be negative. Example: 12.5 in and 4 out gives 8.5, while 3 in and 5 out gives
        /// -2.
        /// </summary>
        public Double Mevcut {
            get { return this.ToplamGiris - this.ToplamCikis; }
        }
		#endregion

		#region İşlemler
		public StokDurumData(Int64 depoid, Int64 stokid, Boolean bayat) {
			this.DepoID = depoid;
			this.StokID = stokid;
			this.Bayat = bayat;
			// Today's date with the time part removed. GuncellemeZamani is left unset and stays
			// DateTime.MinValue.
			this.Tarih = DateTime.Now.Date;
			this.ToplamGiris = 0;
			this.ToplamCikis = 0;
		}

		/// <summary>
		/// Durum bilgisi
		/// </summary>
		static public StokDurumData Durum(List<StokDurumData> liste, Int64 depoid, Int64 stokid, Boolean bayat) {
			StokDurumData objStok;

			// Returns the first entry matching depot, item and BayatStok together, or null if none
			// matches.
			objStok = liste.Find(s => s.DepoID == depoid && s.StokID == stokid && s.Bayat == bayat);

			return objStok;
		}

		/// <summary>
		/// Durum bilgisini sil
		/// </summary>
		static public void Sil(List<StokDurumData> liste, Int64 depoid, Int64 stokid, Boolean bayat) {
			StokDurumData objStok;

			// Removes only the first matching entry. Duplicates added through Durum(liste, durum)
			// stay in the list.
			objStok = liste.Find(s => s.DepoID == depoid && s.StokID == stokid && s.Bayat == bayat);
			if(objStok != null) {
				liste.Remove(objStok);
			}
		}

		/// <summary>
		/// Durum bilgisini geri ekle
		/// </summary>
		static public void Durum(List<StokDurumData> liste, StokDurumData durum) {
			// Adds without checking for an existing entry with the same key. A later Durum lookup
			// returns whichever matching entry comes first.
			liste.Add(durum);
		}
		#endregion
	}

    /// <summary>
    /// StokSonDurum
    /// </summary>
    public class StokSonDurum
	{
		#region Üyeler
        private Int64 m_lngDepoID;
        private String m_strConStr;
        private String m_strFirmaYil;
        private ResultInfo m_objSonuc;
		private List<StokDurumData> m_lstDurum;
		#endregion

		#region İşlemler
		public StokSonDurum(Int64 depoid, Boolean kiosk, String constr = "") {
		}

		/// <summary>
		/// Durum Güncelle
		/// </summary>
		public Boolean Guncelle(Int64 stokid) {
			// The single-argument form always passes true for sifirla.
			return Guncelle(true, stokid);
		}

		/// <summary>
		/// Durum Güncelle
		/// </summary>
		public Boolean Guncelle(Boolean sifirla, Int64 stokid) {
			return true;
		}

		/// <summary>
		/// Mevcut Durum
		/// </summary>
		public StokDurumData Mevcut(Int64 stokid, Boolean bayat, Boolean havuz) {
			// Uses the depot held by this instance in m_lngDepoID.
			return Mevcut(m_lngDepoID, stokid, bayat, havuz);
		}

		/// <summary>
		/// Mevcut Durum
		/// </summary>
		public StokDurumData Mevcut(Int64 depoid, Int64 stokid, Boolean bayat, Boolean havuz) {
            return null;
		}

		static public List<StokDurumData> DurumListe(SqlConnection scn, SqlTransaction trn, Int64 depoid, Boolean havuz) {
			return new List<StokDurumData>();
		}
		#endregion
	}
    public class YetkiKontrol
    {
        /// <summary>
        /// Son Girilen Özel İşaretlenmiş Evrak Tarihi
        /// </summary>
        static public DateTime SonIslem(SqlConnection scn, SqlTransaction trn) {
            return new DateTime(2020, 1, 1);
        }

        /// <summary>
        /// Son Girilen GHK Tarihi
        /// </summary>
        static public DateTime SonGHK(SqlConnection scn, SqlTransaction trn) {
            return new DateTime(0);
        }

        /// <summary>
        /// Son Girilen GHK Tarihi
        /// </summary>
        static public DateTime SonGHK(SqlConnection scn, SqlTransaction trn, String StokKosul, String CariKosul) {
            return new DateTime(0);
        }

        /// <summary>
        /// Yetki kontrol
        /// </summary>
        static public Boolean Yetki(SqlConnection scn, SqlTransaction trn, Int64 KullaniciID, String MenuKod, YetkiIslem Islem) {
	        // The user's rights in the central KullaniciYetki: one row per menu and operation allowed.
	        using (SqlCommand scmd = VeriKayit.Komut(scn, trn, "select count(*) from KullaniciYetki where KullaniciID=@p0 and MenuKod=@p1 and Islem=@p2", KullaniciID, MenuKod, (int)Islem)) {
	            return convert.cint(scmd.ExecuteScalar()) > 0;
	        }
        }

        /// <summary>
        /// Yetki tarihli kontrol
        /// </summary>
        static public Boolean Yetki(SqlConnection scn, SqlTransaction trn, Int64 KullaniciID, String MenuKod, YetkiIslem Islem, DateTime Tarih) {
	        return true;
        }
    }

}
