// Stand-in for the shared pumaStok library (not in this repository): a stock card, one row of StokKarti.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaStok
{
    public class StokKarti : VeriKayit
    {
        public string Kod = "";
        public string Isim = "";
        public string Birim = "";
        public int Tip;
        public double Fiyat;
    }
}
