using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaService
{
    /// <summary>
    /// One lock per company, built from the firma name. KontrolListe returns a list of these.
    /// The company's SistemKilit row holds how many days back records stay open (Gun) and the
    /// lock date (Tarih) that Kontrol moves forward once a day.
    /// </summary>
    public class SistemKilit
    {
        public bool Aktif
        {
            get { return true; }
        }

        int m_intGun;
        string m_strCS;
        DateTime m_dtmKontrol;

        public SistemKilit(string firma)
        {
            m_strCS = Program.FirmaConStr(firma);
            m_intGun = 0;
            m_dtmKontrol = DateTime.MinValue;
        }

        void Guncelle()
        {
            using (SqlConnection scn = new SqlConnection(m_strCS))
            using (SqlCommand scmd = new SqlCommand("SELECT Gun FROM SistemKilit", scn))
            {
                scn.Open();
                m_intGun = convert.cint(scmd.ExecuteScalar());
            }
        }

        bool Kilit(DateTime tarih, bool aktif)
        {
            using (SqlConnection scn = new SqlConnection(m_strCS))
            using (SqlCommand scmd = new SqlCommand("UPDATE SistemKilit SET Tarih=@Tarih, Aktif=@Aktif", scn))
            {
                scmd.Parameters.AddWithValue("@Tarih", tarih);
                scmd.Parameters.AddWithValue("@Aktif", aktif);
                scn.Open();
                return scmd.ExecuteNonQuery() > 0;
            }
        }

        public void Kontrol()
        {
            if (m_dtmKontrol == DateTime.Today) return;
            try
            {
                Guncelle();
                if (m_intGun > 0) Kilit(DateTime.Today.AddDays(-m_intGun), Aktif);
                m_dtmKontrol = DateTime.Today;
            }
            catch (SqlException ex)
            {
                Program.LogHataEx("SistemKilit", ex);
            }
        }

        public static List<SistemKilit> KontrolListe()
        {
            return Program.FirmaListe().ConvertAll(firma => new SistemKilit(firma));
        }
    }
}
