// Stand-in for the shared pumaUretim library (not in this repository): the recipe lines that a condition finds.
using pumaSistem;

namespace pumaUretim
{
    public class ReceteDetayList : VeriKayitList<ReceteDetay>
    {
    }
}
