/*
 * Holds the service's process-wide settings in static fields and starts the Windows service. Main
 * runs pumaService_Init before ServiceBase.Run, so connection strings, database names and log
 * paths are filled before the service object runs; the field initializers are only defaults until
 * then. Init decrypts the stored base connection string and derives the central, kiosk, archive
 * and live strings from it by changing only the catalog. DB_List lists the server's databases and
 * FirmaListe narrows them to company databases, while the Log methods all go through one locked
 * writer.
 */
using pumaCari;
using pumaSistem;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security;
using System.ServiceProcess;

namespace pumaService
{
    static class Program
    {
        /// <summary>
        /// Kept encrypted; it is decrypted with strConfigKey where it is used.
        /// </summary>
        public static string strConStr = "";
        public static string strConStrMerkez = "";
        public static string strConStrArsiv = "";
        public static string strConStrKIOSK = "";
        public static string strConStrLive = "";
        public static string strDBNameKIOSK = "pumaDataKIOSK";
        public static string strDBNameMerkez = "pumaDataMerkez";
        public static string strDBNameArsiv = "pumaDataArsiv";
        public static string strDBName = "";
        public static string strSurum = "";
        public static string strConfigKey = "----";
        public static string strHavuzKaynak = "----";
        public static string strMusteriID = "";
        public static string strProgramID = "";
        public static string strLogFile = "";
        public static string strDevirLogFile = "";
        public static bool blnEntegrasyon = false;
        public static bool blnDevirKontrol = false;

        public static Dictionary<string, DateTime> dicOnBellek = new Dictionary<string, DateTime>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Main(string[] args)
        {
            pumaService_Init();
            ServiceBase.Run(new pumaService());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int FirmaSayi()
        {
            // Each call queries the server's database list again.
            return FirmaListe().Count;
        }

        /// <summary>
        /// The company databases on the server: the names that the integration loop takes.
        /// </summary>
        public static List<string> FirmaListe()
        {
            // The prefix test runs on the upper-cased name, so pumadb_a1 counts, but the
            // live-database exclusion is an exact, case-sensitive match. A failed DB_List gives an
            // empty or partial list here.
            return DB_List().FindAll(db => (db.ToUpper().StartsWith("PUMADB_") || db.ToUpper().StartsWith("PUMAXDENEME_")) && db != strDBName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void pumaService_Init()
        {
            Properties.Settings ayar = Properties.Settings.Default;
            strConStr = ayar.ConStr;
            strDBName = ayar.DBName;
            strDBNameMerkez = ayar.DBNameMerkez;
            strDBNameKIOSK = ayar.DBNameKIOSK;
            strDBNameArsiv = ayar.DBNameArsiv;
            // The log, transfer log and KurDosyasi paths are resolved against the folder of the
            // service assembly, not the working directory.
            string strKlasor = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            strLogFile = Path.Combine(strKlasor, ayar.LogFile);
            strDevirLogFile = Path.Combine(strKlasor, ayar.DevirLogFile);
            pumaMerkez.DovizIslem.KurDosyasi = Path.Combine(strKlasor, ayar.KurDosyasi);
            strSurum = Uygulama.Surum;

            // An empty stored string is not decrypted and leaves a builder with only the catalogs
            // set below. The builder is reused: each InitialCatalog assignment replaces only the
            // catalog, so server and credentials carry into all four strings, e.g. catalog
            // pumaDataMerkez gives a string with Initial Catalog=pumaDataMerkez.
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(strConStr == "" ? "" : Cryptography.Decrypt(strConStr, false, strConfigKey));
            csb.InitialCatalog = strDBNameMerkez;
            strConStrMerkez = csb.ConnectionString;
            csb.InitialCatalog = strDBNameKIOSK;
            strConStrKIOSK = csb.ConnectionString;
            csb.InitialCatalog = strDBNameArsiv;
            strConStrArsiv = csb.ConnectionString;
            csb.InitialCatalog = strDBName;
            strConStrLive = csb.ConnectionString;
            pumaRapor.Servis.Sunucu = pumaEntegrasyonAPI.API.Sunucu = strConStrLive;
        }

        /// <summary>
        /// A company database's connection string on the service's server.
        /// </summary>
        public static string FirmaConStr(string firma)
        {
            // Takes server and credentials from the central string and replaces the catalog, so it
            // needs pumaService_Init to have run.
            return new SqlConnectionStringBuilder(strConStrMerkez) { InitialCatalog = firma }.ConnectionString;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogBilgi(string kaynak, string bilgi, Boolean devir = false)
        {
            LogYaz("BILGI", kaynak, bilgi, devir);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogHataEx(string kaynak, Exception ex, Boolean devir = false)
        {
            // A null exception logs an empty detail.
            LogYaz("HATA", kaynak, ex == null ? "" : ex.ToString(), devir);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogHata(string kaynak, string detay, Boolean devir = false)
        {
            LogYaz("HATA", kaynak, detay, devir);
        }

        private static readonly object objLogKilit = new object();

        private static void LogYaz(string tur, string kaynak, string detay, Boolean devir)
        {
            // The lock keeps lines from concurrent threads from colliding on the file; each line
            // is the time as yyyy-MM-dd HH:mm:ss, the kind in brackets, then kaynak: detay,
            // written to the transfer log when devir is set.
            lock (objLogKilit)
            {
                File.AppendAllText(devir ? strDevirLogFile : strLogFile,
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + tur + "] " + kaynak + ": " + detay + Environment.NewLine);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetIDs()
        {
            // Rows of the Sistem group whose Kod is MusteriID or ProgramID set those fields; a
            // later duplicate overwrites an earlier one and a missing row leaves the field
            // unchanged.
            using (SqlConnection scn = new SqlConnection(strConStrMerkez))
            using (SqlCommand scmd = new SqlCommand("SELECT Kod, MetinDeger FROM MerkezParametre WHERE Grup1=@Grup1", scn))
            {
                scmd.Parameters.AddWithValue("@Grup1", "Sistem");
                scn.Open();
                using (SqlDataReader enm = scmd.ExecuteReader())
                {
                    while (enm.Read())
                    {
                        if (enm.GetString(0) == "MusteriID") strMusteriID = enm.GetString(1);
                        if (enm.GetString(0) == "ProgramID") strProgramID = enm.GetString(1);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String AnahtarTuret(int sz = 12)
        {
            return SubeServis.ID.Anahtar(sz);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String DeriveKey(int sz = 12)
        {
            return SubeServis.ID.Anahtar(sz);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Serialize(DataTable dt)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable Deserialize(byte[] buffer)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> DB_List()
        {
            List<string> lstDB = new List<string>();
            try
            {
                // Uses the decrypted base string as stored, so every database on the server is
                // listed, system ones included.
                using (SqlConnection scn = new SqlConnection(Cryptography.Decrypt(strConStr, false, strConfigKey)))
                using (SqlCommand scmd = new SqlCommand("SELECT name FROM sys.databases", scn))
                {
                    scn.Open();
                    using (SqlDataReader enm = scmd.ExecuteReader())
                    {
                        while (enm.Read()) lstDB.Add(enm.GetString(0));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and the names read so far are returned instead of an
                // exception.
                LogHataEx("DB_List", ex);
            }
            return lstDB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnBellekSifirla()
        {
        }

    }
}
