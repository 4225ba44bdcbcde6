// Stand-in for the shared pumaStok library (not in this repository): the prices that a condition finds.
using pumaSistem;

namespace pumaStok
{
    public class StokFiyatList : VeriKayitList<StokFiyat>
    {
    }
}
