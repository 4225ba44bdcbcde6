// Stand-in for the shared pumaMerkez library's central parameters (not in this repository):
// one row of the central MerkezParametre table.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaMerkez
{
    public class MerkezParametre
    {
        public string Grup1 { get; set; }
        public string Kod { get; set; }
        public double SayisalDeger { get; set; }
        public string MetinDeger { get; set; }

        public MerkezParametre(string grup1, string kod)
        {
            Grup1 = grup1;
            Kod = kod;
            MetinDeger = "";
        }
    }

    public class MerkezParametreList : List<MerkezParametre>
    {
        /// <summary>
        /// Appends the rows that the given select returns.
        /// </summary>
        public ResultInfo Load(SqlConnection scn, SqlTransaction trn, string sql, string siralama)
        {
            using (SqlDataReader enm = Database.GetDataReader(scn, trn, sql + (siralama == "" ? "" : " order by " + siralama)))
            {
                while (enm.Read())
                {
                    MerkezParametre prm = new MerkezParametre((string)enm["Grup1"], (string)enm["Kod"]);
                    prm.SayisalDeger = convert.cdbl(enm["SayisalDeger"]);
                    prm.MetinDeger = enm["MetinDeger"] as string ?? "";
                    Add(prm);
                }
            }
            return new ResultInfo();
        }

        /// <summary>
        /// null when no parameter has that group and code.
        /// </summary>
        public MerkezParametre this[string grup1, string kod]
        {
            get { return Find(p => p.Grup1 == grup1 && p.Kod == kod); }
        }
    }
}
