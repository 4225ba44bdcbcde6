// Stand-in for the shared pumaHavuz library (not in this repository): a stock line of a pool transaction, one row of HavuzStok.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaHavuz
{
    public class HavuzStok : VeriKayit
    {
        public long HavuzID;
        public int SiraNo;
        public long StokID;
        public long DepoID;
        public double Miktar;
        public double Fiyat;
        public double Tutar;
        public bool Iade;
        public string Aciklama = "";
    }
}
