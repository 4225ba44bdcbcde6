using System;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaService.SubeServis
{
    /// <summary>
    /// Posts a queued branch request into its company's pool and marks the queue row with the
    /// outcome.
    /// </summary>
    public class Entegrasyon
    {
        /// <summary>
        /// The request's parameters Tip (pool type), Cari and Depo (codes) make the header; its
        /// stock and account lines go under it, in one transaction of the branch's company.
        /// </summary>
        public static void Baslat(pumaMerkez.ServisEntegrasyon kse, pumaMerkez.ServisFirmaBaglanti sfb)
        {
            Sonuc sonuc;
            try
            {
                Istek istek = new Istek(kse.Kayit);
                using (SqlConnection scn = new SqlConnection(Program.FirmaConStr(sfb.Firma + sfb.FirmaYil.ToString())))
                {
                    scn.Open();
                    SqlTransaction trn = scn.BeginTransaction();
                    pumaEntegrasyon.Servis servis = new pumaEntegrasyon.Servis(scn, trn, "SUBE");
                    pumaEntegrasyon.Evrak evrak = servis.Evrak(istek.PrmString("Tip", 0), istek.Tanim.Tarih, kse.Yer);
                    evrak.Havuz.CariID = (servis.Cari(istek.PrmString("Cari", 0)) ?? new pumaCari.CariKart()).ID;
                    evrak.Havuz.DepoID = (servis.Depo(istek.PrmString("Depo", 0)) ?? new pumaStok.StokDepo()).ID;
                    evrak.Stok.AddRange(SKT(servis, istek.Tanim.ID, istek.SKT));
                    evrak.Stok.ForEach(hs => hs.DepoID = evrak.Havuz.DepoID);
                    evrak.Cari.AddRange(CKT(istek.Tanim.ID, istek.CKT));
                    ResultInfo ri = servis.Kaydet();
                    if (ri.Success) trn.Commit(); else trn.Rollback();
                    sonuc = Sonuc.ResultInfo(ri, "ERROR #B000003");
                }
            }
            catch (Exception ex)
            {
                sonuc = Sonuc.Hata("ERROR #B000003", ex);
            }
            DurumKaydet(kse, sonuc);
        }

        /// <summary>
        /// Marks the queue row Tamam or Hata; an error is also logged.
        /// </summary>
        private static void DurumKaydet(pumaMerkez.ServisEntegrasyon kse, Sonuc sonuc)
        {
            if (!sonuc.Tamam) Program.LogHata("SubeServis " + kse.Yer, sonuc.HataKod + " " + sonuc.HataDetay);
            kse.Entegrason = sonuc.Tamam ? pumaMerkez.ServisEntegrasyon.Entegrasyon.Tamam : pumaMerkez.ServisEntegrasyon.Entegrasyon.Hata;
            kse.EntegrasyonZamani = DateTime.Now;
            using (SqlConnection scn = new SqlConnection(Program.strConStrMerkez))
            {
                scn.Open();
                kse.Save(scn, null);
            }
        }

        /// <summary>
        /// The request's stock lines: the stock by ID, else by code; the quantity, and a returned
        /// quantity as a return line.
        /// </summary>
        private static pumaEntegrasyon.StokKalemTablo SKT(pumaEntegrasyon.Servis servis, string istekid, DataIstekStokKalemList liste)
        {
            pumaEntegrasyon.StokKalemTablo skt = new pumaEntegrasyon.StokKalemTablo();
            foreach (DataIstekStokKalem kalem in liste)
            {
                if (kalem.IstekID != istekid) continue;
                long stokid = (kalem.StokID > 0) ? kalem.StokID : (servis.Stok(kalem.StokKod) ?? new pumaStok.StokKarti()).ID;
                if (kalem.Miktar1 != 0) skt.Ekle(stokid, 0, kalem.Miktar1, kalem.Fiyat, false, kalem.Aciklama);
                if (kalem.Iade1 != 0) skt.Ekle(stokid, 0, kalem.Iade1, kalem.Fiyat, true, kalem.Aciklama);
            }
            return skt;
        }

        /// <summary>
        /// The request's account lines: the cash or bank account, payment type, amount and payment
        /// note.
        /// </summary>
        private static pumaEntegrasyon.CariKalemTablo CKT(string istekid, DataIstekCariKalemList liste)
        {
            pumaEntegrasyon.CariKalemTablo ckt = new pumaEntegrasyon.CariKalemTablo();
            foreach (DataIstekCariKalem kalem in liste)
            {
                if (kalem.IstekID == istekid) ckt.Ekle(kalem.KasaBankaID, kalem.OdemeTip, kalem.Tutar, kalem.OdemeBilgi, kalem.Aciklama);
            }
            return ckt;
        }
    }
}
