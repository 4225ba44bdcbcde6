// Stand-in for the shared pumaMerkez library (not in this repository): the operations a user's
// right on a menu covers, as KullaniciYetki.Islem holds them.
namespace pumaMerkez
{
    public enum YetkiIslem { Goruntule, Ekle, Degistir, Sil }
}
