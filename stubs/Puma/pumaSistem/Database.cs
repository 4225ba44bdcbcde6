// Stand-in for the shared pumaSistem library's database helpers (not in this repository).
using System;
using System.Data.SqlClient;

namespace pumaSistem
{
    public static class Database
    {
        public static SqlDataReader GetDataReader(SqlConnection scn, SqlTransaction trn, string sql)
        {
            using (SqlCommand scmd = new SqlCommand(sql, scn, trn))
            {
                return scmd.ExecuteReader();
            }
        }

        public static int GetAsInt(SqlConnection scn, SqlTransaction trn, string sql)
        {
            using (SqlCommand scmd = new SqlCommand(sql, scn, trn))
            {
                return convert.cint(scmd.ExecuteScalar());
            }
        }

        public static ResultInfo Exec(SqlConnection scn, SqlTransaction trn, string sql)
        {
            ResultInfo objSonuc = new ResultInfo();
            objSonuc.sLastSqlStatement = sql;
            try
            {
                using (SqlCommand scmd = new SqlCommand(sql, scn, trn))
                {
                    objSonuc.Tag = scmd.ExecuteNonQuery();
                }
            }
            catch (SqlException ex)
            {
                objSonuc.bResult = false;
                objSonuc.sMessage = ex.Message;
            }
            return objSonuc;
        }

        /// <summary>
        /// The date as a quoted SQL literal, down to the millisecond.
        /// </summary>
        public static string SqlDate(DateTime tarih)
        {
            return "'" + tarih.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "'";
        }

        public static int ExecuteNonQuerywithLog(this SqlCommand scmd, bool logla, bool hataVer)
        {
            return scmd.ExecuteNonQuery();
        }

        public static string Quoted(this string metin)
        {
            return "'" + (metin ?? "").Replace("'", "''") + "'";
        }
    }
}
