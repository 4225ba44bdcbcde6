using System.Collections.Generic;
using System.Data.SqlClient;
using pumaCari;
using pumaSistem;

namespace pumaService
{
    /// <summary>
    /// Holds a list of CariDurumData entries for customers.
    /// </summary>
    public class CariSonDurum
    {
        string m_strConStr;
        string m_strFirmaYil;
        string m_strKosul;
        ResultInfo m_objSonuc;
        List<CariDurumData> m_lstDurum;

        public CariSonDurum(string kosul, bool kiosk, string constr = "")
        {
        }

        public bool Guncelle(long cariid)
        {
            return true;
        }

        public bool Guncelle(bool sifirla, long cariid)
        {
            return true;
        }

        /// <summary>
        /// Currency defaults to "TL", the same as in CariDurumData.
        /// </summary>
        public CariDurumData Mevcut(long cariid, bool havuz, string parabirimi = "TL")
        {
            return null;
        }
    }
}
