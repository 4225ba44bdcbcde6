using pumaCari;
using pumaSistem;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Security;
using System.ServiceProcess;

namespace pumaService
{
    static class Program
    {
        /// <summary>
        /// Held encrypted. ServisEntegrasyon.EntegreEt passes it through Cryptography.Decrypt with
        /// strConfigKey before using it as a connection string.
        /// </summary>
        public static string strConStr = "";
        public static string strConStrMerkez = "";
        public static string strConStrArsiv = "";
        public static string strConStrKIOSK = "";
        public static string strConStrLive = "";
        public static string strDBNameKIOSK = "pumaDataKIOSK";
        public static string strDBNameMerkez = "pumaDataMerkez";
        public static string strDBNameArsiv = "pumaDataArsiv";
        /// <summary>
        /// The service's own database name. The integration loop skips the database whose name
        /// equals this one exactly.
        /// </summary>
        public static string strDBName = "";
        public static string strSurum = "";
        /// <summary>
        /// Decryption key for strConStr. The stored connection string only decrypts with the same
        /// key it was encrypted with.
        /// </summary>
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
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int FirmaSayi()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void pumaService_Init()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogBilgi(string kaynak, string bilgi, Boolean devir = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogHataEx(string kaynak, Exception ex, Boolean devir = false)
        {
        }

        /// <summary>
        /// EntegreEt also uses this to record each company database it is about to process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogHata(string kaynak, string detay, Boolean devir = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetIDs()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String AnahtarTuret(int sz = 12)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String DeriveKey(int sz = 12)
        {
            return null;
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

        /// <summary>
        /// EntegreEt enumerates the result directly in a foreach, so callers expect a list here,
        /// possibly empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> DB_List()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnBellekSifirla()
        {
        }

    }
}
