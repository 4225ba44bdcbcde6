// Stand-in for the shared pumaUretim library (not in this repository): a recipe line, one row of
// ReceteDetay: Miktar of the material StokID that the recipe's Miktar of its product takes.
using pumaSistem;

namespace pumaUretim
{
    public class ReceteDetay : VeriKayit
    {
        public long ReceteID;
        public long StokID;
        public double Miktar;
    }
}
