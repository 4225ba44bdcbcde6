// Stand-in for the shared pumaEntegrasyonAPI library (not in this repository): the request is one
// transaction for a company as JSON (its type, date, source id, account and depot codes, stock and
// account lines), written into that company's pool through pumaEntegrasyon.Servis in one
// transaction; the answer is {"Sonuc":true|false,"Mesaj":"…","ID":<HavuzIslem ID>}. While stopped
// it refuses. The server is the service's own, set from its settings (Program.pumaService_Init).
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Newtonsoft.Json;
using pumaEntegrasyon;
using pumaSistem;

namespace pumaEntegrasyonAPI
{
    public class API
    {
        /// <summary>
        /// The server's connection string; the request's database replaces its Initial Catalog.
        /// </summary>
        public static string Sunucu = "";

        private bool m_blnCalisiyor;

        private class StokSatir
        {
            public string Kod = "";
            public double Miktar;
            public double Fiyat;
            public bool Iade;
            public string Aciklama = "";
        }

        private class CariSatir
        {
            public string Kod = "";
            public int OdemeTipi;
            public double Tutar;
            public string EvrakSeriNo = "";
            public string Aciklama = "";
        }

        private class Istek
        {
            public string VeriTabani = "";
            public string Tip = "";
            public DateTime Tarih;
            public string KaynakID = "";
            public string CariKod = "";
            public string DepoKod = "";
            public string HedefDepoKod = "";
            public string EvrakSeriNo = "";
            public string Aciklama = "";
            public List<StokSatir> Stoklar = new List<StokSatir>();
            public List<CariSatir> Cariler = new List<CariSatir>();
        }

        public void Baslat()
        {
            m_blnCalisiyor = true;
        }

        public void Durdur()
        {
            m_blnCalisiyor = false;
        }

        public string Uygula(string istek)
        {
            if (!m_blnCalisiyor) return Cevap(new ResultInfo(false, "INTEGRATION API STOPPED", null));
            ResultInfo sonuc;
            try
            {
                Istek ist = JsonConvert.DeserializeObject<Istek>(istek);
                SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(Sunucu) { InitialCatalog = ist.VeriTabani };
                using (SqlConnection scn = new SqlConnection(csb.ConnectionString))
                {
                    scn.Open();
                    using (SqlTransaction trn = scn.BeginTransaction())
                    {
                        Servis srv = new Servis(scn, trn, "API");
                        Evrak evrak = srv.Evrak(ist.Tip, ist.Tarih, ist.KaynakID);
                        evrak.Havuz.CariID = Kimlik(srv.Cari(ist.CariKod), "account", ist.CariKod);
                        evrak.Havuz.DepoID = Kimlik(srv.Depo(ist.DepoKod), "depot", ist.DepoKod);
                        evrak.Havuz.HedefDepoID = Kimlik(srv.Depo(ist.HedefDepoKod), "depot", ist.HedefDepoKod);
                        evrak.Havuz.EvrakSeriNo = ist.EvrakSeriNo;
                        evrak.Havuz.Aciklama = ist.Aciklama;
                        foreach (StokSatir s in ist.Stoklar)
                            evrak.Stok.Ekle(Kimlik(srv.Stok(s.Kod), "stock", s.Kod), evrak.Havuz.DepoID, s.Miktar, s.Fiyat, s.Iade, s.Aciklama);
                        foreach (CariSatir c in ist.Cariler)
                            evrak.Cari.Ekle(Kimlik(srv.Cari(c.Kod), "account", c.Kod), c.OdemeTipi, c.Tutar, c.EvrakSeriNo, c.Aciklama);
                        sonuc = srv.Kaydet();
                        if (sonuc.Success) trn.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                sonuc = new ResultInfo(false, ex.Message, null);
            }
            return Cevap(sonuc);
        }

        /// <summary>
        /// The card's ID; 0 for an empty code; an error for a code that isn't there.
        /// </summary>
        private static long Kimlik(VeriKayit kayit, string tur, string kod)
        {
            if (string.IsNullOrEmpty(kod)) return 0;
            if (kayit == null) throw new Exception("UNKNOWN " + tur.ToUpper() + " CODE " + kod);
            return kayit.ID;
        }

        private static string Cevap(ResultInfo sonuc)
        {
            return JsonConvert.SerializeObject(new { Sonuc = sonuc.Success, Mesaj = sonuc.Information, ID = sonuc.Tag ?? 0L });
        }
    }
}
