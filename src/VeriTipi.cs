/*
 * Maps rows of pumaStokSonDurumView, one per stock card, stale flag, depot and date, to objects,
 * and loads them one by one or as a list. A row's key is StokID, BayatStok, DepoID and Tarih;
 * these four have no public setters, so after Init or Load they name the row that Save updates or
 * inserts and Delete removes. SQL is built as text, with dates from Database.SqlDate, strings
 * through Quoted and doubles in the invariant culture. The list's Load reads the keys first and
 * then loads each row with its own query.
 */
using pumaCari;
using pumaEDevlet;
using pumaEntegrasyon;
using pumaMagaza;
using pumaPersonel;
using pumaPOS;
using pumaSistem;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;

namespace pumaService
{
	/// <summary>
	/// pumaStokSonDurumView
	/// </summary>
	public partial class pumaStokSonDurumView
	{
		#region Üyeler
		private Int64 m_lngStokID;
		private String m_strStokKod;
		private Int32 m_intStokTip;
		private String m_strStokIsim;
		private String m_strStokBirim;
		private Boolean m_blnBayatStok;
        private Int64 m_lngDepoID;
        private String m_strDepoKod;
        private Int32 m_intDepoTip;
        private String m_strDepoIsim;
        private DateTime m_dtmTarih;
        private Double m_dblToplamGiris;
        private Double m_dblToplamCikis;
		#endregion

		#region Özellikler
            /// <summary>
            /// StokID, BayatStok, DepoID and Tarih form the key and are read-only to callers.
            /// </summary>
            public Int64 StokID { get {return m_lngStokID;} }
            public String StokKod { get {return m_strStokKod;} set {m_strStokKod=value;} }
            public Int32 StokTip { get {return m_intStokTip;} set {m_intStokTip=value;} }
            public String StokIsim { get {return m_strStokIsim;} set {m_strStokIsim=value;} }
            public String StokBirim { get {return m_strStokBirim;} set {m_strStokBirim=value;} }
            public Boolean BayatStok { get {return m_blnBayatStok;} }
            public Int64 DepoID { get {return m_lngDepoID;} }
            public String DepoKod { get {return m_strDepoKod;} set {m_strDepoKod=value;} }
            public Int32 DepoTip { get {return m_intDepoTip;} set {m_intDepoTip=value;} }
            public String DepoIsim { get {return m_strDepoIsim;} set {m_strDepoIsim=value;} }
            public DateTime Tarih { get {return m_dtmTarih;} }
            public Double ToplamGiris { get {return m_dblToplamGiris;} set {m_dblToplamGiris=value;} }
            public Double ToplamCikis { get {return m_dblToplamCikis;} set {m_dblToplamCikis=value;} }
			#endregion

		#region İşlemler
		/// <summary>
		/// An unloaded object has StokID 0, DepoID 0, BayatStok true and Tarih now, so Save or
		/// Delete on it addresses that key.
		/// </summary>
		private void Init() {
			m_lngStokID = 0;
			m_strStokKod = "";
			m_intStokTip = 0;
			m_strStokIsim = "";
			m_strStokBirim = "";
			m_blnBayatStok = true;
            m_lngDepoID = 0;
            m_strDepoKod = "";
            m_intDepoTip = 0;
            m_strDepoIsim = "";
            m_dtmTarih = DateTime.Now;
            m_dblToplamGiris = 0;
            m_dblToplamCikis = 0;
		}

        public pumaStokSonDurumView() { 
            Init();
        }
        /// <summary>
        /// Finds the row by its full key; for StokID 5, a fresh card and DepoID 2 the filter is
        /// StokID=5 and BayatStok=0 and DepoID=2 and Tarih= followed by the SqlDate text.
        /// </summary>
        public pumaStokSonDurumView(Int64 StokID, Boolean BayatStok, Int64 DepoID, DateTime Tarih) {
			Init();
			Load("StokID=" + StokID.ToString() 
			+ " and BayatStok=" + (BayatStok? "1" : "0")
			+ " and DepoID=" + DepoID.ToString() 
			+ " and Tarih=" + pumaSistem.Database.SqlDate(Tarih) + "");
        }
        /// <summary>
        /// Same lookup on the caller's connection and transaction, so it sees rows written in that
        /// transaction.
        /// </summary>
        public pumaStokSonDurumView(SqlConnection scn, SqlTransaction trn, Int64 StokID, Boolean BayatStok, Int64 DepoID, DateTime Tarih) { 
            Init();
            Load(scn, trn, "StokID=" + StokID.ToString() 
            + " and BayatStok=" + (BayatStok? "1" : "0")
            + " and DepoID=" + DepoID.ToString() 
            + " and Tarih=" + pumaSistem.Database.SqlDate(Tarih) + "");
        }

		/// <summary>
		/// Init runs first, so when nothing matches the object holds defaults instead of an earlier
		/// row. Only the first row is read, and Tag is set to true only then, so callers can tell a
		/// hit from a miss. An empty SqlWhere reads the first row of the whole view. The ordinals
		/// below follow the select's column order.
		/// </summary>
		public ResultInfo Load(SqlConnection scn, SqlTransaction trn, String SqlWhere) {
			SqlDataReader enm;
			ResultInfo objSonuc;

			Init();
			objSonuc = new ResultInfo();
			enm = Database.GetDataReader(scn, trn, " select StokID, StokKod, StokTip, StokIsim, StokBirim, BayatStok, DepoID, DepoKod, DepoTip, DepoIsim, Tarih, ToplamGiris, ToplamCikis from pumaStokSonDurumView " + (SqlWhere == "" ? "" : " where " + SqlWhere) + "");
			if(enm.Read()) {
                objSonuc.Tag = true;
                
                m_lngStokID = enm.GetInt64(0);
                m_strStokKod = enm.GetString(1);
                m_intStokTip = enm.GetInt32(2);
                m_strStokIsim = enm.GetString(3);
                m_strStokBirim = enm.GetString(4);
                m_blnBayatStok = enm.GetBoolean(5);
                m_lngDepoID = enm.GetInt64(6);
                m_strDepoKod = enm.GetString(7);
                m_intDepoTip = enm.GetInt32(8);
                m_strDepoIsim = enm.GetString(9);
                m_dtmTarih = enm.GetDateTime(10);
                m_dblToplamGiris = enm.GetDouble(11);
                m_dblToplamCikis = enm.GetDouble(12);
			}
			// The reader is closed before returning so the connection is free for the next
			// command.
			enm.Close();

			return objSonuc;
		}

		/// <summary>
		/// Upsert by key: a count above zero updates every non-key column, otherwise all thirteen
		/// columns are inserted. The key columns are never changed by the update.
		/// </summary>
		public ResultInfo Save(SqlConnection scn, SqlTransaction trn) {
			ResultInfo objSonuc;
			bool blnKontrol;

			objSonuc = new ResultInfo();

            if(objSonuc.Result == Sonuc.Basarisiz) return objSonuc;

            blnKontrol = Database.GetAsInt(scn, trn, " select count(*) from pumaStokSonDurumView where StokID=" + m_lngStokID.ToString() 
            + " and BayatStok=" + (m_blnBayatStok? "1" : "0")
            + " and DepoID=" + m_lngDepoID.ToString() 
            + " and Tarih=" + pumaSistem.Database.SqlDate(m_dtmTarih) + "") > 0;
			if(blnKontrol) {
				// Doubles use the invariant culture so the decimal point is a dot: 12.5 is written
				// 12.5 and not 12,5 as a Turkish culture would give.
				objSonuc = Database.Exec(scn, trn, " update pumaStokSonDurumView set " 
                + " StokKod=" + m_strStokKod.Quoted() 
                + ", StokTip=" + m_intStokTip.ToString() 
                + ", StokIsim=" + m_strStokIsim.Quoted() 
                + ", StokBirim=" + m_strStokBirim.Quoted() 
                + ", DepoKod=" + m_strDepoKod.Quoted() 
                + ", DepoTip=" + m_intDepoTip.ToString() 
                + ", DepoIsim=" + m_strDepoIsim.Quoted() 
                + ", ToplamGiris=" + m_dblToplamGiris.ToString(CultureInfo.InvariantCulture) 
                + ", ToplamCikis=" + m_dblToplamCikis.ToString(CultureInfo.InvariantCulture) 
                + " where StokID=" + m_lngStokID.ToString() 
                + " and BayatStok=" + (m_blnBayatStok? "1" : "0")
                + " and DepoID=" + m_lngDepoID.ToString() 
                + " and Tarih=" + pumaSistem.Database.SqlDate(m_dtmTarih) + "");
			} else {
				objSonuc = Database.Exec(scn, trn, " insert into pumaStokSonDurumView (" 
                + " StokID"
                + ", StokKod"
                + ", StokTip"
                + ", StokIsim"
                + ", StokBirim"
                + ", BayatStok"
                + ", DepoID"
                + ", DepoKod"
                + ", DepoTip"
                + ", DepoIsim"
                + ", Tarih"
                + ", ToplamGiris"
                + ", ToplamCikis"
                + ") values (" 
                + m_lngStokID.ToString()
                + "," + m_strStokKod.Quoted()
                + "," + m_intStokTip.ToString()
                + "," + m_strStokIsim.Quoted()
                + "," + m_strStokBirim.Quoted()
                + "," + (m_blnBayatStok? "1" : "0")
                + "," + m_lngDepoID.ToString()
                + "," + m_strDepoKod.Quoted()
                + "," + m_intDepoTip.ToString()
                + "," + m_strDepoIsim.Quoted()
                + "," + pumaSistem.Database.SqlDate(m_dtmTarih)
                + "," + m_dblToplamGiris.ToString(CultureInfo.InvariantCulture)
                + "," + m_dblToplamCikis.ToString(CultureInfo.InvariantCulture)
                + ")");
			}
			return objSonuc;
		}

        public Int64 InUse(SqlConnection scn, SqlTransaction trn) {

            return 0;
        }

		/// <summary>
		/// Removes every row with the object's four key values.
		/// </summary>
		public ResultInfo Delete(SqlConnection scn, SqlTransaction trn) {
			ResultInfo objSonuc;

			objSonuc = new ResultInfo();

            if(objSonuc.Result == Sonuc.Basarisiz) return objSonuc;

            objSonuc = Database.Exec(scn, trn, "delete from pumaStokSonDurumView where StokID=" + m_lngStokID.ToString() 
            + " and BayatStok=" + (m_blnBayatStok? "1" : "0")
            + " and DepoID=" + m_lngDepoID.ToString() 
            + " and Tarih=" + pumaSistem.Database.SqlDate(m_dtmTarih) + "");

            return objSonuc;
        }

		#endregion
	}

	/// <summary>
	/// pumaStokSonDurumViewList
	/// </summary>
	public class pumaStokSonDurumViewList : List<pumaStokSonDurumView>
	{
		#region İşlemler
		public void Init() {
		}

		/// <summary>
		/// Init does nothing, so loaded rows are appended to what the list already holds; calling
		/// Load twice adds each row twice.
		/// </summary>
		public ResultInfo Load(SqlConnection scn, SqlTransaction trn, String SqlWhere, String SqlOrder) {
			pumaStokSonDurumView objNesne;
			SqlDataReader enm;
			ResultInfo objSonuc;

			Init();
			objSonuc = new ResultInfo();
			// Where and order clauses are optional; StokSonDurum.DurumListe passes DepoID= with
			// the depot and orders by StokKod, BayatStok, and the list keeps that order.
			enm = Database.GetDataReader(scn, trn, " select StokID, StokKod, StokTip, StokIsim, StokBirim, BayatStok, DepoID, DepoKod, DepoTip, DepoIsim, Tarih, ToplamGiris, ToplamCikis from pumaStokSonDurumView " + (SqlWhere == "" ? "" : " where " + SqlWhere) + (SqlOrder == "" ? "" : " order by " + SqlOrder) + "");
			List<String> lstKosul = new List<String>();
			while (enm.Read()) {
				// Each row is re-read with its own query once the outer reader is closed, as the
				// connection has no MultipleActiveResultSets.
				lstKosul.Add("StokID=" + enm.GetInt64(0).ToString() 
                + " and BayatStok=" + (enm.GetBoolean(5) ? "1" : "0")
                + " and DepoID=" + enm.GetInt64(6).ToString() 
                + " and Tarih=" + pumaSistem.Database.SqlDate(enm.GetDateTime(10)) + "");
			}
			enm.Close();
			// Each key gets a separate query, so n rows cost n+1 round trips. If a row is gone by
			// then, Load leaves that object at Init defaults and it is still added.
			foreach (String strKosul in lstKosul) {
				objNesne = new pumaStokSonDurumView();
				objNesne.Load(scn, trn, strKosul);
                Add(objNesne);
			}

			return objSonuc;
		}
		/// <summary>
		/// Linear scan for the first full-key match, or -1; Tarih is compared with ==, time of day
		/// included.
		/// </summary>
		public int IndexOf(Int64 StokID, Boolean BayatStok, Int64 DepoID, DateTime Tarih) {
			int intI;

			for(intI = 0; intI < this.Count; intI++) {
				if(this[intI].StokID == StokID 
                && this[intI].BayatStok == BayatStok 
                && this[intI].DepoID == DepoID 
                && this[intI].Tarih == Tarih) return intI;
			}

			return -1;
		}
		#endregion

		#region İndexer
		/// <summary>
		/// Null when the key is absent; a found key scans the list twice.
		/// </summary>
		public virtual pumaStokSonDurumView this[Int64 StokID, Boolean BayatStok, Int64 DepoID, DateTime Tarih] {
			 get {
				if(IndexOf(StokID, BayatStok, DepoID, Tarih) > -1) return this[IndexOf(StokID, BayatStok, DepoID, Tarih)];
				return null;
			 }
		 }
		#endregion
	}
}
