// Stand-in for the shared pumaCari library (not in this repository): a document line, one row of EvrakKalem.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaCari
{
    public class EvrakKalem : VeriKayit
    {
        public long EvrakID;
        public string EvrakTip = "";
        public string EvrakSeriNo = "";
        public int KalemNo;
        public long StokID;
        public long DepoID;
        public double Miktar;
        public double Fiyat;
        public double Tutar;
        public long KaynakID;
    }
}
