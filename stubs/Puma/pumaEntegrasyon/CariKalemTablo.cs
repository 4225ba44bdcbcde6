// Stand-in for the shared pumaEntegrasyon library (not in this repository): the account lines of
// one pool transaction.
using System.Collections.Generic;
using pumaHavuz;

namespace pumaEntegrasyon
{
    public class CariKalemTablo : List<HavuzCari>
    {
        public HavuzCari Ekle(long cariid, int odemetipi, double tutar, string evraksno, string aciklama)
        {
            HavuzCari hc = new HavuzCari { CariID = cariid, OdemeTipi = odemetipi, Tutar = tutar, EvrakSeriNo = evraksno ?? "", Aciklama = aciklama ?? "" };
            Add(hc);
            return hc;
        }
    }
}
