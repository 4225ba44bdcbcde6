// Stand-in for the shared pumaStok library (not in this repository): a customer's price of a stock, one row of StokFiyat.
using pumaSistem;

namespace pumaStok
{
    public class StokFiyat : VeriKayit
    {
        public long StokID;
        public long CariID;
        public double Fiyat;
    }
}
