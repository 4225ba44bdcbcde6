// Stand-in for the licence server's client (pumaLYS), which can't be reached here: every check
// is refused, so a licence has no terminals and an empty key. Suruyor is true only while a check
// runs.
using System;

namespace pumaSistem
{
    public static class pumaLYS
    {
        private static DateTime? m_dtmKontrol;
        private static pumaLYSData m_objLisans = new pumaLYSData();

        public static bool Suruyor { get; private set; }

        public static DateTime? KontrolZamani()
        {
            return m_dtmKontrol;
        }

        public static void Kontrol()
        {
            Suruyor = true;
            m_objLisans = new pumaLYSData();
            m_dtmKontrol = DateTime.Now;
            Suruyor = false;
        }

        public static pumaLYSData Lisans()
        {
            return m_objLisans;
        }
    }

    public class pumaLYSData
    {
        public int Terminal()
        {
            return 0;
        }

        public string PLData(bool sifreli)
        {
            return "";
        }
    }
}
