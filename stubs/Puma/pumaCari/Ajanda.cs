// Stand-in for the shared pumaCari library (not in this repository): an agenda entry, one row of
// Ajanda. A private entry belongs to KullaniciID, a company one (Firma) to every user; an entry put
// off (Ertelendi) is followed by a new one whose OnculID points back at it.
using System;
using pumaSistem;

namespace pumaCari
{
    public class Ajanda : VeriKayit
    {
        public enum AjandaTipi { Gorev, Toplanti, Arama, Ziyaret, Tahsilat, Odeme }
        public enum AjandaOnemDerecesi { Dusuk, Normal, Yuksek }
        public enum AjandaSonuc { Bekliyor, Tamamlandi, Iptal, Ertelendi }

        public long KullaniciID;
        public bool Firma;
        public int Tip;
        public int Onem;
        public DateTime Baslangic;
        public DateTime Bitis;
        public string Konu = "";
        public double Tutar;
        public int Sonuc;
        public long OnculID;
    }
}
