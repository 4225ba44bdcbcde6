using System.Data.SqlClient;

namespace pumaKIOSK_DB
{
    /// <summary>
    /// KIOSK veritabanı bağlantısı
    /// </summary>
    public static class Baglanti
    {
        /// <summary>
        /// KIOSK veritabanına açık yeni bir bağlantı
        /// </summary>
        public static SqlConnection yeniScn()
        {
            SqlConnection scn = new SqlConnection(pumaService.Program.strConStrKIOSK);
            scn.Open();
            return scn;
        }
    }

    /// <summary>
    /// KIOSK parametreleri
    /// </summary>
    public static class Parametre
    {
        /// <summary>
        /// Kalem kayıtları loglansın mı
        /// </summary>
        public static bool pLogKalemKayit = false;
    }
}
