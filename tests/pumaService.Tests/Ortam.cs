using System;
using System.Data.SqlClient;
using System.IO;
using pumaSistem;
using Xunit;

// The service's ports are fixed and Program's settings are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pumaService.Tests
{
    /// <summary>
    /// The SQL Server stand-in, started once in-process on a free port with a temporary data
    /// folder, and the databases made from src/Sql.
    /// </summary>
    static class Ortam
    {
        static readonly string Kok;
        static readonly string Veri;
        static readonly SqlServer.TdsServer Sunucu;

        static Ortam()
        {
            Kok = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Kok, "pumaService.sln"))) Kok = Path.GetDirectoryName(Kok);
            Veri = Path.Combine(Path.GetTempPath(), "pumaServiceTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Veri);
            Sunucu = new SqlServer.TdsServer(Veri, 0);
            Sunucu.Start();
        }

        public static string Baglanti(string veritabani)
        {
            return "Data Source=127.0.0.1," + Sunucu.Port + ";Initial Catalog=" + veritabani + ";User ID=sa;Password=x;";
        }

        /// <summary>
        /// A new database from one of src/Sql's scripts.
        /// </summary>
        public static void VeriTabani(string veritabani, string betik)
        {
            SqlServer.TdsServer.CreateDatabase(Veri, veritabani, Path.Combine(Kok, "src", "Sql", betik));
        }

        public static void Exec(string veritabani, string sql)
        {
            using (SqlConnection scn = new SqlConnection(Baglanti(veritabani)))
            using (SqlCommand scmd = new SqlCommand(sql, scn))
            {
                scn.Open();
                scmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A central database the service starts on (with the given ServisCfg rows), and the
        /// settings pointed at it, read by the service's own Init.
        /// </summary>
        public static void Merkez(string servisCfg = "")
        {
            VeriTabani("pumaDataMerkez", "Merkez.sql");
            if (servisCfg != "") Exec("pumaDataMerkez", "INSERT INTO MerkezParametre (Grup1, Kod, SayisalDeger, MetinDeger) VALUES " + servisCfg);
            Properties.Settings.Default["ConStr"] = CryptoString.EncryptAES(Baglanti(""), Program.strConfigKey);
            Program.pumaService_Init();
        }
    }
}
