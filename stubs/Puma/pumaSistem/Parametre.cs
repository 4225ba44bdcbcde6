// Stand-in for the shared pumaSistem library (not in this repository): a company parameter, one row of Parametre.
namespace pumaSistem
{
    public class Parametre : VeriKayit
    {
        public string Modul = "";
        public string Kod = "";
        public string Deger = "";
    }
}
