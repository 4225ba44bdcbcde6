using System;
using System.Data.SqlClient;

using pumaSistem;
using pumaCari;

namespace pumaService
{
	/// <summary>
	/// One account's summary for a date and currency. CariID, Tarih and ParaBirimi form its key and
	/// are read-only from outside.
	/// </summary>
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
		/// <summary>
		/// Debit and credit totals are kept apart rather than netted, and so are the risk totals.
		/// </summary>
		public Double ToplamBorc { get { return m_dblToplamBorc; } set { m_dblToplamBorc = value; } }
		public Double ToplamAlacak { get { return m_dblToplamAlacak; } set { m_dblToplamAlacak = value; } }
		public Double ToplamRiskBorc { get { return m_dblToplamRiskBorc; } set { m_dblToplamRiskBorc = value; } }
		public Double ToplamRiskAlacak { get { return m_dblToplamRiskAlacak; } set { m_dblToplamRiskAlacak = value; } }

		#endregion

		#region METHODS

		/// <summary>
		/// Every constructor calls Init, so shared defaults belong here rather than in each
		/// constructor.
		/// </summary>
		private void Init()
		{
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
		}

		//
		// Methods
		//
		public ResultInfo Load(SqlConnection scn, SqlTransaction trn, string SqlWhere)
		{
			return (new ResultInfo(ResultCode.Successfull));
		}

		public ResultInfo Save(SqlConnection scn, SqlTransaction trn)
		{
			return (new ResultInfo(ResultCode.Successfull));
		}

		public long InUse(SqlConnection scn, SqlTransaction trn)
		{
			return (long)0;
		}

		public ResultInfo Delete(SqlConnection scn, SqlTransaction trn) 
		{
			return (new ResultInfo(ResultCode.Successfull));
		}

		#endregion
	}
}
