// Stand-in for the shared pumaCari library (not in this repository): an account movement, one row of CariHareket: Borc debit, Alacak credit.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaCari
{
    public class CariHareket : VeriKayit
    {
        public enum CariOdemeTipi { Nakit, KrediKarti, Cek, Senet, Havale, Veresiye }
        public enum CariIslemTipi { Devir, Fatura, Irsaliye, Tahsilat, Odeme, Virman, Masraf, Gelir, Avans }

        public DateTime Tarih;
        public long CariID;
        public int IslemTipi;
        public int OdemeTipi;
        public double Borc;
        public double Alacak;
        public string EvrakSeriNo = "";
        public string Aciklama = "";
        public string KaynakTip = "";
        public long KaynakID;
    }
}
