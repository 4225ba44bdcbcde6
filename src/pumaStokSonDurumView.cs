using System;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaService
{
    public partial class pumaStokSonDurumView
    {
        /// <summary>
        /// Loads through a connection of its own to the live database.
        /// </summary>
        public ResultInfo Load(String SqlWhere)
        {
            using (SqlConnection scn = new SqlConnection(Program.strConStrLive))
            {
                scn.Open();
                return Load(scn, null, SqlWhere);
            }
        }
    }
}
