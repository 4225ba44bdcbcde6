// Stand-in for the shared pumaMerkez library's users (not in this repository): one row of the
// central Kullanici table.
using pumaSistem;

namespace pumaMerkez
{
    public class Kullanici : VeriKayit
    {
        public string Kod = "";
        public string Isim = "";
    }
}
