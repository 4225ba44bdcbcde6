/*
 * A stock-mobile device uploads lines in "#TYPE key=value" form. The service queues them in
 * ServisEntegrasyon on the central database and later turns them into a pool record with stock and
 * collection lines in the company database. Hazirla builds the central and company databases, and
 * Liste reads every row of one VeriKayit type from the company. The second test skips the service
 * and calls ServisEntegrasyon.EntegreEt directly on a row inserted into the queue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaHavuz;
using pumaSistem;
using Xunit;

namespace pumaService.Tests
{
    public class MobilStokTests
    {
        /// <summary>
        /// One shipment line sending 10 of stock 1 to customer 1 with waybill IRS1, shared by both
        /// tests.
        /// </summary>
        const string Sevkiyat = "#SEVKIYAT Tarih=20261214 SevkNo=1 CariID=1 StokID=1 Birim=AD Sevk=10 IrsaliyeSNo=IRS1";

        /// <summary>
        /// A central database with device M9 (its depot, the vehicle, is depot 1) and a company
        /// with that depot, customer 1, stocks 1 (price 4.5 for customer 1) and 2 (card price 3).
        /// </summary>
        static void Hazirla(string firma)
        {
            Ortam.Merkez();
            Ortam.Firma(firma, "INSERT INTO StokDepo (Kod, Isim, Tip) VALUES ('ARAC1', 'Araç', 1)",
                "INSERT INTO CariKart (Kod, Isim) VALUES ('C1', 'Bayi')",
                "INSERT INTO StokKarti (Kod, Isim, Birim, Fiyat) VALUES ('S1', 'Ekmek', 'AD', 5)",
                "INSERT INTO StokKarti (Kod, Isim, Birim, Fiyat) VALUES ('S2', 'Simit', 'AD', 3)",
                "INSERT INTO StokFiyat (StokID, CariID, Fiyat) VALUES (1, 1, 4.5)");
            // M9 is an STMB device whose DepoID 1 is the vehicle depot inserted above.
            Ortam.Exec("pumaDataMerkez", "INSERT INTO MobilCihaz (CihazNo, Tip, VeriTabani, DepoID) VALUES ('M9', 'STMB', '" + firma + "', 1)");
        }

        static List<T> Liste<T>(string firma) where T : VeriKayit, new()
        {
            using (SqlConnection scn = new SqlConnection(Ortam.Baglanti(firma)))
            {
                scn.Open();
                // The tests index the result by position and expect stock 1 before stock 2.
                return VeriKayit.Liste<T>(scn, null, "", "ID");
            }
        }

        [Fact]
        public void Yukleme_KuyrugaAlinirVeHavuzaYazilir()
        {
            const string firma = "PUMADB_MOBIL_2026";
            Hazirla(firma);
            TestServis servis = Ortam.Servis(6302);
            try
            {
                // Three lines joined by "\n" in one array element: a shipment, a return of 2 of
                // stock 2, and a collection of 39.
                Assert.Equal("RECORDCOUNT=1", Ortam.Istek(6302, "M9~~PUMAMOBILSTOK1:" + JSON.JsonEncode(new ArrayList { Sevkiyat
                    + "\n#SEVKIYAT Tarih=20261214 SevkNo=1 CariID=1 StokID=2 Birim=AD Iade=2"
                    + "\n#TAHSILAT Tarih=20261214 SevkNo=1 CariID=1 OdemeTipi=0 Tutar=39 MakbuzSNo=MK1" })));
                // The upload is queued as a single row whose Yer starts with STOKURL_1_.
                Assert.Equal(1L, Ortam.Sayi("pumaDataMerkez", "SELECT count(*) FROM ServisEntegrasyon WHERE Yer LIKE 'STOKURL_1_%'"));
                Ortam.Bekle("SELECT count(*) FROM ServisEntegrasyon WHERE Entegrasyon<2", 0);
            }
            finally
            {
                servis.Durdur();
            }
            Assert.Equal(2L, Ortam.Sayi("pumaDataMerkez", "SELECT Entegrasyon FROM ServisEntegrasyon"));

            HavuzIslem havuz = Assert.Single(Liste<HavuzIslem>(firma));
            // The shipment, return and collection with the same date, SevkNo and customer become
            // one Sevkiyat record. Its source is MOBIL, its depot comes from the device, and its
            // document number comes from IrsaliyeSNo.
            Assert.Equal(new object[] { "Sevkiyat", "MOBIL", "1_20261214_0_1_1", 1L, 1L, "IRS1" },
                new object[] { havuz.Tip, havuz.Kaynak, havuz.KaynakID, havuz.CariID, havuz.DepoID, havuz.EvrakSeriNo });
            List<HavuzStok> stoklar = Liste<HavuzStok>(firma);
            Assert.Equal(2, stoklar.Count);
            // The price 4.5 comes from the customer's StokFiyat row, not the card price of 5.
            Assert.Equal(new object[] { 1L, 10.0, 4.5, false }, new object[] { stoklar[0].StokID, stoklar[0].Miktar, stoklar[0].Fiyat, stoklar[0].Iade });
            // Iade=2 becomes quantity 2 flagged as a return. Stock 2 has no customer price, so the
            // card price of 3 applies.
            Assert.Equal(new object[] { 2L, 2.0, 3.0, true }, new object[] { stoklar[1].StokID, stoklar[1].Miktar, stoklar[1].Fiyat, stoklar[1].Iade });
            HavuzCari tahsilat = Assert.Single(Liste<HavuzCari>(firma));
            // The collection is tied to the pool record through HavuzID.
            Assert.Equal(new object[] { havuz.ID, 1L, 0, 39.0, "MK1" }, new object[] { tahsilat.HavuzID, tahsilat.CariID, tahsilat.OdemeTipi, tahsilat.Tutar, tahsilat.EvrakSeriNo });
        }

        [Fact]
        public void BilinmeyenSatir_KaydiHataliYaparHicbirSeyYazmaz()
        {
            const string firma = "PUMADB_MOBILX_2026";
            Hazirla(firma);
            // A queue row in state 0 whose valid shipment line is followed by an unknown #HEDIYE
            // line.
            Ortam.Exec("pumaDataMerkez", "INSERT INTO ServisEntegrasyon (VeriTabani, Yer, SiraNo, Kayit, Entegrasyon, KayitZamani, EntegrasyonZamani) VALUES ('"
                + firma + "', 'STOKURL_1_20261214120000', 1, '" + Sevkiyat + "\n#HEDIYE Tarih=20261214 CariID=1', 0, '2026-12-14', '1900-01-01')");
            ServisEntegrasyon.EntegreEt(firma, "");
            // The row ends in state 3, and no pool rows are written, not even for the valid
            // shipment line.
            Assert.Equal(3L, Ortam.Sayi("pumaDataMerkez", "SELECT Entegrasyon FROM ServisEntegrasyon"));
            Assert.Empty(Liste<HavuzIslem>(firma));
            Assert.Empty(Liste<HavuzStok>(firma));
        }
    }
}
