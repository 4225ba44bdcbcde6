using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaService
{
    /// <summary>
    /// One lock per company, built from the firma name. KontrolListe returns a list of these.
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
        }

        void Guncelle()
        {
        }

        bool Kilit(DateTime tarih, bool aktif)
        {
            return true;
        }

        public void Kontrol()
        {
        }

        public static System.Collections.Generic.List<SistemKilit> KontrolListe()
        {
            return null;
        }
    }
}
