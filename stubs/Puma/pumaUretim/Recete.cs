// Stand-in for the shared pumaUretim library (not in this repository): a recipe, one row of Recete:
// Miktar of the product StokID made from its ReceteDetay materials; ReceteNo tells a product's recipes apart.
using pumaSistem;

namespace pumaUretim
{
    public class Recete : VeriKayit
    {
        public long StokID;
        public int ReceteNo;
        public double Miktar;
    }
}
