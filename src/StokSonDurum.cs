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
			// Returns the first entry matching depot, item and BayatStok together, or null if none
			// matches.
			return liste.Find(s => s.DepoID == depoid && s.StokID == stokid && s.Bayat == bayat);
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
			// Without a connection string the live database is read.
			m_lngDepoID = depoid;
			m_strConStr = (constr == "" ? Program.strConStrLive : constr);
			m_objSonuc = new ResultInfo();
			m_lstDurum = new List<StokDurumData>();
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
			// sifirla: the card's stored status in the depot (pumaStokSonDurumView, fresh and
			// stale apart) is summed again from its stock movements. The statuses read so far
			// are dropped either way, so Mevcut reads them anew.
			if(sifirla) {
				using(SqlConnection scn = new SqlConnection(m_strConStr)) {
					scn.Open();
					m_objSonuc = VeriKayit.Calistir(scn, null, "delete from pumaStokSonDurumView where DepoID=@p0 and StokID=@p1", m_lngDepoID, stokid);
					if(m_objSonuc.Success) m_objSonuc = VeriKayit.Calistir(scn, null, "insert into pumaStokSonDurumView (StokID, StokKod, StokTip, StokIsim, StokBirim, BayatStok, DepoID, DepoKod, DepoTip, DepoIsim, Tarih, ToplamGiris, ToplamCikis)"
						+ " select h.StokID, s.Kod, s.Tip, s.Isim, s.Birim, h.BayatStok, h.DepoID, d.Kod, d.Tip, d.Isim, @p2, sum(h.Giris), sum(h.Cikis)"
						+ " from StokHareket h join StokKarti s on s.ID=h.StokID join StokDepo d on d.ID=h.DepoID where h.DepoID=@p0 and h.StokID=@p1"
						+ " group by h.StokID, s.Kod, s.Tip, s.Isim, s.Birim, h.BayatStok, h.DepoID, d.Kod, d.Tip, d.Isim", m_lngDepoID, stokid, DateTime.Now.Date);
				}
			}
			StokDurumData.Sil(m_lstDurum, m_lngDepoID, stokid, false);
			StokDurumData.Sil(m_lstDurum, m_lngDepoID, stokid, true);
			return m_objSonuc.Success;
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
			StokDurumData objDurum;

			// A status read once is kept until Guncelle drops it; a card with no status is 0.
			objDurum = StokDurumData.Durum(m_lstDurum, depoid, stokid, bayat);
			if(objDurum != null) return objDurum;
			using(SqlConnection scn = new SqlConnection(m_strConStr)) {
				scn.Open();
				objDurum = StokDurumData.Durum(DurumListe(scn, null, depoid, havuz), depoid, stokid, bayat) ?? new StokDurumData(depoid, stokid, bayat);
			}
			StokDurumData.Durum(m_lstDurum, objDurum);
			return objDurum;
		}

		/// <summary>
		/// The depot's stored statuses.
		/// </summary>
		static public List<StokDurumData> DurumListe(SqlConnection scn, SqlTransaction trn, Int64 depoid, Boolean havuz) {
			List<StokDurumData> lstDurum = new List<StokDurumData>();
			pumaStokSonDurumViewList lstView = new pumaStokSonDurumViewList();

			lstView.Load(scn, trn, "DepoID=" + depoid.ToString(), "StokKod, BayatStok");
			foreach(pumaStokSonDurumView objView in lstView) {
				StokDurumData.Durum(lstDurum, new StokDurumData(depoid, objView.StokID, objView.BayatStok) { Tarih = objView.Tarih, ToplamGiris = objView.ToplamGiris, ToplamCikis = objView.ToplamCikis });
			}
			return lstDurum;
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
            return DateTime.MinValue;
        }

        /// <summary>
        /// Son Girilen GHK Tarihi
        /// </summary>
        static public DateTime SonGHK(SqlConnection scn, SqlTransaction trn, String StokKosul, String CariKosul) {
            return DateTime.MinValue;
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
