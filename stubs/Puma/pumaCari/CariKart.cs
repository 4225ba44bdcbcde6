// Stand-in for the shared pumaCari library (not in this repository): a customer or account card, one row of CariKart.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaCari
{
    public class CariKart : VeriKayit
    {
        public string Kod = "";
        public string Isim = "";
        public int Tip;
    }
}
