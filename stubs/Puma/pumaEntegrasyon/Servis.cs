// Stand-in for the shared pumaEntegrasyon library (not in this repository): writes pool
// transactions (HavuzIslem with HavuzStok and HavuzCari) into one company database, each source
// record (Kaynak, KaynakID and Tip) once.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaCari;
using pumaHavuz;
using pumaSistem;
using pumaStok;

namespace pumaEntegrasyon
{
    public class Servis
    {
        private SqlConnection m_scn;
        private SqlTransaction m_trn;
        private string m_strKaynak;
        private List<Evrak> m_lstEvrak = new List<Evrak>();

        public Servis(SqlConnection scn, SqlTransaction trn, string kaynak)
        {
            m_scn = scn;
            m_trn = trn;
            m_strKaynak = kaynak;
        }

        /// <summary>
        /// A new pool transaction of that type, written by Kaydet.
        /// </summary>
        public Evrak Evrak(string tip, DateTime tarih, string kaynakid)
        {
            Evrak evrak = new Evrak(new HavuzIslem { Tip = tip, Kaynak = m_strKaynak, KaynakID = kaynakid, Tarih = tarih });
            m_lstEvrak.Add(evrak);
            return evrak;
        }

        public StokKarti Stok(string kod)
        {
            StokKarti stok = new StokKarti();
            return stok.Load(m_scn, m_trn, "Kod=@p0", kod) ? stok : null;
        }

        public CariKart Cari(string kod)
        {
            CariKart cari = new CariKart();
            return cari.Load(m_scn, m_trn, "Kod=@p0", kod) ? cari : null;
        }

        public StokDepo Depo(string kod)
        {
            StokDepo depo = new StokDepo();
            return depo.Load(m_scn, m_trn, "Kod=@p0", kod) ? depo : null;
        }

        /// <summary>
        /// Writes the transactions; one whose source record stands in the pool already is skipped.
        /// </summary>
        public ResultInfo Kaydet()
        {
            ResultInfo sonuc = new ResultInfo(true, "", null);
            foreach (Evrak evrak in m_lstEvrak)
            {
                HavuzIslem havuz = evrak.Havuz;
                if (new HavuzIslem().Load(m_scn, m_trn, "Kaynak=@p0 and KaynakID=@p1 and Tip=@p2", havuz.Kaynak, havuz.KaynakID, havuz.Tip)) continue;
                havuz.Stoklar = evrak.Stok;
                havuz.Cariler = evrak.Cari;
                sonuc = havuz.Save(m_scn, m_trn);
                if (!sonuc.Success) break;
            }
            m_lstEvrak.Clear();
            return sonuc;
        }
    }
}
