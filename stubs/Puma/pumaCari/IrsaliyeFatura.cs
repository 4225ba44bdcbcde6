// Stand-in for the shared pumaCari library (not in this repository): a waybill or invoice header, one row of IrsaliyeFatura.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaCari
{
    public class IrsaliyeFatura : VeriKayit
    {
        public int Tip;
        public string SeriNo = "";
        public DateTime Tarih;
        public long CariID;
        public long DepoID;
        public double Tutar;
        public string Aciklama = "";
        public string KaynakTip = "";
        public long KaynakID;
    }
}
