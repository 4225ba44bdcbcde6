// Stand-in for the shared pumaRapor report engine (not in this repository). The request is JSON
// naming a company database, a report (one of the tables the jobs keep) and its filter values
// ({"VeriTabani":"PUMADB_DEMO_2026","Rapor":"StokKarti","Filtre":{"Kod":"S1"}}); the answer is
// the rows it finds as a JSON array, or empty text when the report can't be run. The server is
// the service's own, set from its settings (Program.pumaService_Init).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using pumaSistem;

namespace pumaRapor
{
    public class Servis
    {
        /// <summary>
        /// The server's connection string; the request's database replaces its Initial Catalog.
        /// </summary>
        public static string Sunucu = "";

        private static readonly string[] m_Raporlar = { "StokKarti", "StokDepo", "StokHareket", "pumaStokSonDurumView", "CariKart", "CariHareket",
            "IrsaliyeFatura", "EvrakKalem", "HavuzIslem", "HavuzStok", "HavuzCari" };

        private string m_strIstek;

        public Servis(string istek)
        {
            m_strIstek = istek;
        }

        private class Istek
        {
            public string VeriTabani = "";
            public string Rapor = "";
            public Dictionary<string, object> Filtre = new Dictionary<string, object>();
        }

        public string Rapor()
        {
            try
            {
                Istek istek = JsonConvert.DeserializeObject<Istek>(m_strIstek);
                List<string> alanlar = istek.Filtre.Keys.ToList();
                if (!m_Raporlar.Contains(istek.Rapor) || alanlar.Any(a => !Regex.IsMatch(a, @"^\w+$"))) return "";

                SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(Sunucu) { InitialCatalog = istek.VeriTabani };
                string kosul = alanlar.Count == 0 ? "" : " where " + string.Join(" and ", alanlar.Select((a, i) => a + "=@p" + i));
                DataTable dt = new DataTable(istek.Rapor);
                using (SqlConnection scn = new SqlConnection(csb.ConnectionString))
                {
                    scn.Open();
                    using (SqlCommand scmd = VeriKayit.Komut(scn, null, "select * from " + istek.Rapor + kosul, alanlar.Select(a => istek.Filtre[a]).ToArray()))
                    using (SqlDataReader enm = scmd.ExecuteReader())
                    {
                        dt.Load(enm);
                    }
                }
                return JsonConvert.SerializeObject(dt);
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
