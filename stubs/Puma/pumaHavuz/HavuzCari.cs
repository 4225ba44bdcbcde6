// Stand-in for the shared pumaHavuz library (not in this repository): an account line of a pool transaction, one row of HavuzCari.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaHavuz
{
    public class HavuzCari : VeriKayit
    {
        public long HavuzID;
        public int SiraNo;
        public long CariID;
        public int OdemeTipi;
        public double Tutar;
        public string EvrakSeriNo = "";
        public string Aciklama = "";
    }
}
