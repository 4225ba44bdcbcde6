// Stand-in for the shared pumaMerkez library's company links (not in this repository): one row
// of the central ServisFirmaBaglanti table, which ties a code of a given type (a branch code,
// say) to a company database Firma + FirmaYil.
using System.Data.SqlClient;

namespace pumaMerkez
{
    public class ServisFirmaBaglanti
    {
        public long ID { get; private set; }
        public string Firma { get; private set; }
        public int FirmaYil { get; private set; }

        /// <summary>
        /// ID stays 0 when no link has that type and code.
        /// </summary>
        public ServisFirmaBaglanti(SqlConnection scn, SqlTransaction trn, int tip, string kod)
            : this(scn, trn, "Tip=@Tip and Kod=@Kod", tip, kod, 0)
        {
        }

        public ServisFirmaBaglanti(SqlConnection scn, SqlTransaction trn, long id)
            : this(scn, trn, "ID=@ID", 0, "", id)
        {
        }

        private ServisFirmaBaglanti(SqlConnection scn, SqlTransaction trn, string kosul, int tip, string kod, long id)
        {
            Firma = "";
            using (SqlCommand scmd = new SqlCommand("select ID, Firma, FirmaYil from ServisFirmaBaglanti where " + kosul, scn, trn))
            {
                scmd.Parameters.AddWithValue("@Tip", tip);
                scmd.Parameters.AddWithValue("@Kod", kod);
                scmd.Parameters.AddWithValue("@ID", id);
                using (SqlDataReader enm = scmd.ExecuteReader())
                {
                    if (enm.Read())
                    {
                        ID = enm.GetInt64(0);
                        Firma = enm.GetString(1);
                        FirmaYil = enm.GetInt32(2);
                    }
                }
            }
        }
    }
}
