// Stand-in for the shared pumaStok library (not in this repository): a stock movement, one row of StokHareket: Giris in, Cikis out of a depot.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaStok
{
    public class StokHareket : VeriKayit
    {
        public enum StokIslemTipi { Devir, Giris, Cikis, Sevkiyat, Iade, Transfer, Uretim, Tuketim, Satis }

        public DateTime Tarih;
        public long StokID;
        public long DepoID;
        public int IslemTipi;
        public double Giris;
        public double Cikis;
        public double Fiyat;
        public long CariID;
        public string EvrakSeriNo = "";
        public string Aciklama = "";
        public string KaynakTip = "";
        public long KaynakID;
        public bool BayatStok;
    }
}
