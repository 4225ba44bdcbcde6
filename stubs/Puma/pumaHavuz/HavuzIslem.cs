// Stand-in for the shared pumaHavuz library (not in this repository): a pool transaction, one row of HavuzIslem with its HavuzStok and HavuzCari lines. Durum: 0 waiting, 1 posted, 2 failed (Hata says why); Iptal asks for it to be reversed.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaHavuz
{
    public class HavuzIslem : VeriKayit
    {
        public string Tip = "";
        public string Kaynak = "";
        public string KaynakID = "";
        public DateTime Tarih;
        public long CariID;
        public long DepoID;
        public long HedefDepoID;
        public string EvrakSeriNo = "";
        public string Aciklama = "";
        public bool Iptal;
        public int Durum;
        public string Hata = "";
        public DateTime EntegreZamani;
        public List<HavuzStok> Stoklar = new List<HavuzStok>();
        public List<HavuzCari> Cariler = new List<HavuzCari>();

        /// <summary>
        /// Loads the lines of the loaded transaction.
        /// </summary>
        public void KalemYukle(SqlConnection scn, SqlTransaction trn)
        {
            Stoklar = Liste<HavuzStok>(scn, trn, "HavuzID=@p0", "SiraNo", ID);
            Cariler = Liste<HavuzCari>(scn, trn, "HavuzID=@p0", "SiraNo", ID);
        }

        /// <summary>
        /// Saves the header, then its lines under its ID.
        /// </summary>
        public override ResultInfo Save(SqlConnection scn, SqlTransaction trn)
        {
            ResultInfo sonuc = base.Save(scn, trn);
            for (int i = 0; sonuc.Success && i < Stoklar.Count; i++)
            {
                Stoklar[i].HavuzID = ID;
                Stoklar[i].SiraNo = i + 1;
                sonuc = Stoklar[i].Save(scn, trn);
            }
            for (int i = 0; sonuc.Success && i < Cariler.Count; i++)
            {
                Cariler[i].HavuzID = ID;
                Cariler[i].SiraNo = i + 1;
                sonuc = Cariler[i].Save(scn, trn);
            }
            return sonuc.Success ? new ResultInfo(true, "", ID) : sonuc;
        }

        public override ResultInfo Delete(SqlConnection scn, SqlTransaction trn)
        {
            ResultInfo sonuc = Calistir(scn, trn, "delete from HavuzStok where HavuzID=@p0", ID);
            if (sonuc.Success) sonuc = Calistir(scn, trn, "delete from HavuzCari where HavuzID=@p0", ID);
            return sonuc.Success ? base.Delete(scn, trn) : sonuc;
        }
    }
}
