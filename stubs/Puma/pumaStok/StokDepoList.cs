// Stand-in for the shared pumaStok library (not in this repository): the depots that a condition finds.
using pumaSistem;

namespace pumaStok
{
    public class StokDepoList : VeriKayitList<StokDepo>
    {
    }
}
