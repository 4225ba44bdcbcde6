using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using pumaSistem;
using Xunit;

// The service's ports are fixed and Program's settings are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pumaService.Tests
{
    /// <summary>
    /// The service with its start and stop open to the tests.
    /// </summary>
    class TestServis : pumaService
    {
        public void Baslat() { OnStart(new string[0]); }
        public void Durdur() { OnStop(); }
    }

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

        /// <summary>
        /// A company database from Firma.sql with the given rows.
        /// </summary>
        public static void Firma(string veritabani, params string[] sqller)
        {
            VeriTabani(veritabani, "Firma.sql");
            foreach (string sql in sqller) Exec(veritabani, sql);
        }

        /// <summary>
        /// Starts the service (on the central database Merkez made) and waits for its port.
        /// </summary>
        public static TestServis Servis(int port)
        {
            TestServis servis = new TestServis();
            servis.Baslat();
            for (int i = 0; i < 100 && !Acik(port); i++) Thread.Sleep(100);
            return servis;
        }

        public static bool Acik(int port)
        {
            try
            {
                using (TcpClient tc = new TcpClient("127.0.0.1", port)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// One request framed by NetTools; the answer, or null when the service sends none.
        /// </summary>
        public static string Istek(int port, string metin)
        {
            using (TcpClient tc = new TcpClient("127.0.0.1", port))
            {
                NetworkStream ns = tc.GetStream();
                NetTools.SendString(ns, metin);
                try { return NetTools.ReceiveString(ns); }
                catch (IOException) { return null; }
            }
        }

        public static double Sayi(string veritabani, string sql)
        {
            using (SqlConnection scn = new SqlConnection(Baglanti(veritabani)))
            using (SqlCommand scmd = new SqlCommand(sql, scn))
            {
                scn.Open();
                return convert.cdbl(scmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Every row, its values joined by ayirac.
        /// </summary>
        public static List<string> Satirlar(string veritabani, string sql, string ayirac = "|")
        {
            List<string> lst = new List<string>();
            using (SqlConnection scn = new SqlConnection(Baglanti(veritabani)))
            using (SqlCommand scmd = new SqlCommand(sql, scn))
            {
                scn.Open();
                using (SqlDataReader enm = scmd.ExecuteReader())
                    while (enm.Read())
                    {
                        object[] degerler = new object[enm.FieldCount];
                        enm.GetValues(degerler);
                        lst.Add(string.Join(ayirac, degerler));
                    }
            }
            return lst;
        }

        /// <summary>
        /// Waits up to 10 s for the central count to reach sayi.
        /// </summary>
        public static bool Bekle(string sql, double sayi)
        {
            return Bekle(() => Sayi("pumaDataMerkez", sql) == sayi);
        }

        /// <summary>
        /// Waits up to 10 s for kosul to hold.
        /// </summary>
        public static bool Bekle(Func<bool> kosul)
        {
            for (int i = 0; i < 100; i++, Thread.Sleep(100)) if (kosul()) return true;
            return false;
        }
    }
}
