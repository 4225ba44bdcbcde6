// Stand-in for the shared pumaCari library (not in this repository): the agenda entries that a condition finds.
using pumaSistem;

namespace pumaCari
{
    public class AjandaList : VeriKayitList<Ajanda>
    {
    }
}
