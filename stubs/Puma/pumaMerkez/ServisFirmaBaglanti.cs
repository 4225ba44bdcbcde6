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
        {
            Firma = "";
            using (SqlCommand scmd = new SqlCommand("select ID, Firma, FirmaYil from ServisFirmaBaglanti where Tip=@Tip and Kod=@Kod", scn, trn))
            {
                scmd.Parameters.AddWithValue("@Tip", tip);
                scmd.Parameters.AddWithValue("@Kod", kod);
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
