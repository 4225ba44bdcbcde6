/*
 * Maps one row of the pumaCariSonDurumView table, which holds an account's debit, credit and risk
 * totals, to an object keyed by CariID, Tarih and ParaBirimi. The key has no public setters, so
 * only Init, Load and the five-argument constructor set it. Load fills every field from the first
 * row that a where clause returns. Save writes the fields back, updating the key's row or
 * inserting one when the update changed nothing. Both run on the connection and transaction the
 * caller passes.
 */
using System;
using System.Data.SqlClient;

using pumaSistem;
using pumaCari;
using db = pumaSistem.DBQuery;

namespace pumaService
{
	public class pumaCariSonDurumView
	{
		#region VARIABLES

		private long m_lngCariID;
		private string m_strCariKod;
		private int m_intCariTip;
		private string m_strCariKisaUnvan;
		private DateTime m_dtmTarih;
		private string m_strParaBirimi;
		private Double m_dblToplamBorc;
		private Double m_dblToplamAlacak;
		private Double m_dblToplamRiskBorc;
		private Double m_dblToplamRiskAlacak;

		#endregion

		#region PROPERTIES

		public long CariID { get { return m_lngCariID; } }
		public string CariKod { get { return m_strCariKod; } set { m_strCariKod = value; } }
		public int CariTip { get { return m_intCariTip; } set { m_intCariTip = value; } }
		public string CariKisaUnvan { get { return m_strCariKisaUnvan; } set { m_strCariKisaUnvan = value; } }
		public DateTime Tarih { get { return m_dtmTarih; } }
		public string ParaBirimi { get { return m_strParaBirimi; } }
		public Double ToplamBorc { get { return m_dblToplamBorc; } set { m_dblToplamBorc = value; } }
		public Double ToplamAlacak { get { return m_dblToplamAlacak; } set { m_dblToplamAlacak = value; } }
		public Double ToplamRiskBorc { get { return m_dblToplamRiskBorc; } set { m_dblToplamRiskBorc = value; } }
		public Double ToplamRiskAlacak { get { return m_dblToplamRiskAlacak; } set { m_dblToplamRiskAlacak = value; } }

		#endregion

		#region METHODS

		/// <summary>
		/// Defaults are empty strings, zero totals, today's date without its time, and the currency
		/// "TL". Load calls this first, so no value from an earlier row outlives a miss.
		/// </summary>
		private void Init()
		{
			m_lngCariID = 0;
			m_strCariKod = "";
			m_intCariTip = 0;
			m_strCariKisaUnvan = "";
			m_dtmTarih = DateTime.Now.Date;
			m_strParaBirimi = "TL";
			m_dblToplamBorc = 0;
			m_dblToplamAlacak = 0;
			m_dblToplamRiskBorc = 0;
			m_dblToplamRiskAlacak = 0;
		}

		public pumaCariSonDurumView() 
		{
			Init();
		}

		//
		// Constructor
		//
		public pumaCariSonDurumView(long CariID, DateTime Tarih, string ParaBirimi)
		{
			Init();
		}

		//
		// Constructor
		//
		public pumaCariSonDurumView(SqlConnection scn, SqlTransaction trn, long CariID, DateTime Tarih, string ParaBirimi)
		{
			Init();
			// No row with that key leaves a new record with the key set, which Save inserts.
			if (Load(scn, trn, "CariID=" + CariID.ToString() + " and Tarih=" + Database.SqlDate(Tarih) + " and ParaBirimi=" + ParaBirimi.Quoted()).Tag == null)
			{
				m_lngCariID = CariID;
				m_dtmTarih = Tarih;
				m_strParaBirimi = ParaBirimi;
			}
		}

		//
		// Methods
		//
		public ResultInfo Load(SqlConnection scn, SqlTransaction trn, string SqlWhere)
		{
			// The result is successful whether or not a row matches; a miss shows only as Tag
			// staying null.
			ResultInfo objSonuc = new ResultInfo(ResultCode.Successfull);

			Init();
			// Tag is true only when a row was found.
			using (SqlDataReader enm = Database.GetDataReader(scn, trn, "select CariID, CariKod, CariTip, CariKisaUnvan, Tarih, ParaBirimi, ToplamBorc, ToplamAlacak, ToplamRiskBorc, ToplamRiskAlacak from pumaCariSonDurumView" + (SqlWhere == "" ? "" : " where " + SqlWhere)))
			{
				// Only the first row returned is read. An empty SqlWhere drops the where clause,
				// so any row of the table may come back.
				if (enm.Read())
				{
					objSonuc.Tag = true;
					// Ordinals 0 to 9 follow the select list. The typed getters do no conversion,
					// so each column must be non-null and of the matching SQL type: bigint for
					// CariID, int for CariTip and float for the four totals.
					m_lngCariID = enm.GetInt64(0);
					m_strCariKod = enm.GetString(1);
					m_intCariTip = enm.GetInt32(2);
					m_strCariKisaUnvan = enm.GetString(3);
					m_dtmTarih = enm.GetDateTime(4);
					m_strParaBirimi = enm.GetString(5);
					m_dblToplamBorc = enm.GetDouble(6);
					m_dblToplamAlacak = enm.GetDouble(7);
					m_dblToplamRiskBorc = enm.GetDouble(8);
					m_dblToplamRiskAlacak = enm.GetDouble(9);
				}
			}
			return objSonuc;
		}

		public ResultInfo Save(SqlConnection scn, SqlTransaction trn)
		{
			// The row under the key (CariID, Tarih, ParaBirimi) is updated, else a new one inserted.
			ResultInfo objSonuc = VeriKayit.Calistir(scn, trn, "update pumaCariSonDurumView set CariKod=@p3, CariTip=@p4, CariKisaUnvan=@p5, ToplamBorc=@p6, ToplamAlacak=@p7, ToplamRiskBorc=@p8, ToplamRiskAlacak=@p9 where CariID=@p0 and Tarih=@p1 and ParaBirimi=@p2",
				m_lngCariID, m_dtmTarih, m_strParaBirimi, m_strCariKod, m_intCariTip, m_strCariKisaUnvan, m_dblToplamBorc, m_dblToplamAlacak, m_dblToplamRiskBorc, m_dblToplamRiskAlacak);
			// A Tag of 0 from the update means no row had the key, so the insert follows. A failed
			// update is returned as it is, and no insert is tried.
			if (objSonuc.Success && (int)objSonuc.Tag == 0)
				objSonuc = VeriKayit.Calistir(scn, trn, "insert into pumaCariSonDurumView (CariID, Tarih, ParaBirimi, CariKod, CariTip, CariKisaUnvan, ToplamBorc, ToplamAlacak, ToplamRiskBorc, ToplamRiskAlacak) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
					m_lngCariID, m_dtmTarih, m_strParaBirimi, m_strCariKod, m_intCariTip, m_strCariKisaUnvan, m_dblToplamBorc, m_dblToplamAlacak, m_dblToplamRiskBorc, m_dblToplamRiskAlacak);
			return objSonuc;
		}

		public long InUse(SqlConnection scn, SqlTransaction trn)
		{
			return 0;
		}

		public ResultInfo Delete(SqlConnection scn, SqlTransaction trn) 
		{
			return (new ResultInfo(ResultCode.Successfull));
		}

		#endregion
	}
}
