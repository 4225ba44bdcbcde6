using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using pumaSistem;
using pumaCari;

namespace pumaService
{
	public class pumaCariSonDurumViewList : List<pumaCariSonDurumView>
	{
		#region METHODS

		public void Init()
		{
			Clear();
		}

		//
		// Methods
		//
		public ResultInfo Load(SqlConnection scn, SqlTransaction trn, string SqlWhere, string SqlOrder)
		{
			List<pumaCariSonDurumView> lstSatir = new List<pumaCariSonDurumView>();

			Init();
			// The keys are read first and each row loaded after the reader is closed.
			using (SqlDataReader enm = Database.GetDataReader(scn, trn, "select CariID, Tarih, ParaBirimi from pumaCariSonDurumView" + (SqlWhere == "" ? "" : " where " + SqlWhere) + (SqlOrder == "" ? "" : " order by " + SqlOrder)))
			{
				while (enm.Read()) lstSatir.Add(new pumaCariSonDurumView(enm.GetInt64(0), enm.GetDateTime(1), enm.GetString(2)));
			}
			foreach (pumaCariSonDurumView objSatir in lstSatir) Add(new pumaCariSonDurumView(scn, trn, objSatir.CariID, objSatir.Tarih, objSatir.ParaBirimi));
			return (new ResultInfo(ResultCode.Successfull));
		}

		/// <summary>
		/// Overloads List.IndexOf(T) by the three key fields. The argument types decide which
		/// overload runs.
		/// </summary>
		public int IndexOf(long CariID, DateTime Tarih, string ParaBirimi)
		{
			return FindIndex(c => c.CariID == CariID && c.Tarih == Tarih && c.ParaBirimi == ParaBirimi);
		}

		public virtual pumaCariSonDurumView this[long CariID, DateTime Tarih, string ParaBirimi]
		{
			get
			{
				int intI = IndexOf(CariID, Tarih, ParaBirimi);
				return intI < 0 ? null : this[intI];
			}
		}

		#endregion
	}
}
