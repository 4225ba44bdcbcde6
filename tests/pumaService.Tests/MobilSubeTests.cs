/*
 * Branch devices ask for company data and send transfers that are queued and posted by the
 * service's timer. Baslat builds a company with a recipe, registers two devices and starts the
 * service. Entegre waits until the queue is drained and reports failed rows. Stok sums one stock's
 * net movement for a depot and IslemTipi, counting only rows whose KaynakTip is MOBSUBE_1.
 */
using Xunit;

namespace pumaService.Tests
{
    /// <summary>
    /// Mobile branch devices on port 6302: data requests, and transfers posted from the queue by the timer.
    /// </summary>
    public class MobilSubeTests
    {
        const string Firma = "PUMADB_MSUBE_2026";

        /// <summary>
        /// A company with a product (3) made from two materials (1, 2), depots 1 and 2, cash account 1,
        /// and the branch device 0001 on depot 1 (device 0002 has no cash account); then the service.
        /// </summary>
        static TestServis Baslat()
        {
            Ortam.Merkez();
            // The recipe makes 10 of product 3 from 4 of stock 1 and 1 of stock 2.
            Ortam.Firma(Firma, "INSERT INTO StokKarti (Kod, Isim, Fiyat) VALUES ('UN', 'Un', 2), ('SEKER', 'Seker', 5), ('KEK', 'Kek', 20)",
                "INSERT INTO StokDepo (Kod, Isim) VALUES ('SUBE', 'Sube'), ('MERKEZ', 'Merkez')",
                "INSERT INTO CariKart (Kod, Isim) VALUES ('KASA', 'Kasa')",
                "INSERT INTO Recete (StokID, ReceteNo, Miktar) VALUES (3, 1, 10)",
                "INSERT INTO ReceteDetay (ReceteID, StokID, Miktar) VALUES (1, 1, 4), (1, 2, 1)");
            Ortam.Exec("pumaDataMerkez", "INSERT INTO MobilCihaz (CihazNo, Tip, VeriTabani, DepoID, HesapKasaID, UretimNo) VALUES ('0001', 'SUBE', '" + Firma + "', 1, 1, 1), ('0002', 'SUBE', '" + Firma + "', 1, 0, 1)");
            return Ortam.Servis(6302);
        }

        /// <summary>
        /// Waits for the timer to post every queued row, then gives the rows in state Hata.
        /// </summary>
        static long Entegre()
        {
            // The wait's result is not used. The next line fails the test if rows are still
            // unposted.
            Ortam.Bekle("SELECT count(*) FROM ServisEntegrasyon WHERE Entegrasyon=0", 0);
            Assert.Equal(0L, Ortam.Sayi("pumaDataMerkez", "SELECT count(*) FROM ServisEntegrasyon WHERE Entegrasyon=0"));
            // Rows in state 3 are the ones that failed.
            return (long)Ortam.Sayi("pumaDataMerkez", "SELECT count(*) FROM ServisEntegrasyon WHERE Entegrasyon=3");
        }

        static double Stok(long stokID, long depoID, int tip)
        {
            return Ortam.Sayi(Firma, "SELECT sum(Giris) - sum(Cikis) FROM StokHareket WHERE StokID=" + stokID + " AND DepoID=" + depoID + " AND IslemTipi=" + tip + " AND KaynakTip='MOBSUBE_1'");
        }

        [Fact]
        public void MobilSube_VeriVeTransferEntegreOlur()
        {
            TestServis servis = Baslat();
            try
            {
                string stok = Ortam.Istek(6302, "0001~PUMAMOBILSUBEVERI:STOK");
                Assert.Contains("\"Kod\":\"KEK\"", stok);
                Assert.Contains("\"Fiyat\":\"20\"", stok);

                // Three items: a transfer of 3 of stock 1 to depot 2, production of 5 of product
                // 3, and a cash expense of 7.5.
                string transfer = "0001~PUMAMOBILSUBETRANSFER:["
                    + "{\"IslemTipi\":\"StokTransfer\",\"Referans\":\"T1\",\"KayitID\":1,\"Tarih\":\"2026-12-14T09:00:00\",\"StokID\":1,\"GirisDepoID\":2,\"Miktar1\":3},"
                    + "{\"IslemTipi\":\"Uretim\",\"Referans\":\"U1\",\"KayitID\":2,\"Tarih\":\"2026-12-14T10:00:00\",\"StokID\":3,\"Miktar1\":5,\"Fiyat\":20},"
                    + "{\"IslemTipi\":\"KasaMasraf\",\"Referans\":\"M1\",\"KayitID\":3,\"Tarih\":\"2026-12-14T11:00:00\",\"Tutar\":7.5,\"Aciklama\":\"Temizlik\"}]";
                Assert.Equal(pumaMobilSube.Tamam, Ortam.Istek(6302, transfer));
                Assert.Equal(0L, Entegre());

                // The transfer is posted as IslemTipi 5: −3 in the device's depot 1 and +3 in
                // depot 2.
                Assert.Equal(-3, Stok(1, 1, 5));
                Assert.Equal(3, Stok(1, 2, 5));
                // Production of 5 is half of the recipe's 10. It consumes 4 × 0.5 = 2 of stock 1
                // and 1 × 0.5 = 0.5 of stock 2 as IslemTipi 7, and 5 of product 3 enter as
                // IslemTipi 6.
                Assert.Equal(-2, Stok(1, 1, 7));
                Assert.Equal(-0.5, Stok(2, 1, 7));
                Assert.Equal(5, Stok(3, 1, 6));
                // The expense becomes a credit of 7.5 on cash account 1, with KaynakID taken from
                // the item's KayitID 3.
                Assert.Equal(7.5, Ortam.Sayi(Firma, "SELECT Alacak FROM CariHareket WHERE CariID=1 AND IslemTipi=6 AND KaynakID=3"));

                // Resending the same items leaves the counts unchanged: 5 stock movements (2 for
                // the transfer, 2 consumed, 1 produced) and 1 account movement.
                Assert.Equal(pumaMobilSube.Tamam, Ortam.Istek(6302, transfer));
                Assert.Equal(0L, Entegre());
                Assert.Equal(5L, Ortam.Sayi(Firma, "SELECT count(*) FROM StokHareket"));
                Assert.Equal(1L, Ortam.Sayi(Firma, "SELECT count(*) FROM CariHareket"));
            }
            finally
            {
                servis.Durdur();
            }
        }

        [Fact]
        public void MobilSube_BilinmeyenIslemVeEksikAyarHataVerir()
        {
            TestServis servis = Baslat();
            try
            {
                Assert.Equal(pumaMobilSube.Hata, Ortam.Istek(6302, "0002~PUMAMOBILSUBEVERI:STOK"));
                // The request itself answers Tamam even with an unknown item. The failure shows
                // only when posting: one row ends in state 3, and the KasaGelir of 4 sent in the
                // same request is not posted either.
                Assert.Equal(pumaMobilSube.Tamam, Ortam.Istek(6302, "0001~PUMAMOBILSUBETRANSFER:[{\"IslemTipi\":\"KasaGelir\",\"KayitID\":1,\"Tutar\":4},{\"IslemTipi\":\"Bilinmeyen\",\"KayitID\":2}]"));
                Assert.Equal(1L, Entegre());
                Assert.Equal(0L, Ortam.Sayi(Firma, "SELECT count(*) FROM CariHareket"));
            }
            finally
            {
                servis.Durdur();
            }
        }
    }
}
