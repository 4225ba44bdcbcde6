/*
 * A List of pumaCariSonDurumView records, with members shaped for the record's where and order
 * clauses and its (CariID, Tarih, ParaBirimi) key. Load returns success without filling the list,
 * IndexOf returns 0, and the key indexer returns null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using pumaSistem;
using pumaCari;
using db = pumaSistem.DBQuery;

namespace pumaService
{
	public class pumaCariSonDurumViewList : List<pumaCariSonDurumView>
	{
		#region METHODS

		public void Init()
		{
		}

		//
		// Methods
		//
		public ResultInfo Load(SqlConnection scn, SqlTransaction trn, string SqlWhere, string SqlOrder)
		{
			return (new ResultInfo(ResultCode.Successfull));
		}

		public int IndexOf(long CariID, DateTime Tarih, string ParaBirimi)
		{
			return 0;
		}

		public virtual pumaCariSonDurumView this[long CariID, DateTime Tarih, string ParaBirimi]
		{
			get
			{
				return null;
			}
		}

		#endregion
	}
}
