// Stand-in for the shared pumaEntegrasyon library (not in this repository): the stock lines of
// one pool transaction.
using System.Collections.Generic;
using pumaHavuz;

namespace pumaEntegrasyon
{
    public class StokKalemTablo : List<HavuzStok>
    {
        public HavuzStok Ekle(long stokid, long depoid, double miktar, double fiyat, bool iade, string aciklama)
        {
            HavuzStok hs = new HavuzStok { StokID = stokid, DepoID = depoid, Miktar = miktar, Fiyat = fiyat, Tutar = miktar * fiyat, Iade = iade, Aciklama = aciklama ?? "" };
            Add(hs);
            return hs;
        }
    }
}
