// Stand-in for the shared pumaSistem library (not in this repository): the company parameters that a condition finds.
namespace pumaSistem
{
    public class ParametreList : VeriKayitList<Parametre>
    {
        /// <summary>
        /// null when no parameter has that module and code.
        /// </summary>
        public Parametre this[string modul, string kod]
        {
            get { return Find(p => p.Modul == modul && p.Kod == kod); }
        }
    }
}
