/*
 * Pool records (HavuzIslem with stock and account lines) are saved straight into a company
 * database and then posted into stock movements, account movements and documents by
 * HavuzEntegrasyon.Uygula. Uygula is either called directly or run by the service's timer. Each
 * test builds its company and HavuzParametre rows with Firma, saves records with Havuz, runs the
 * integration and checks the resulting rows. The HavuzIslem.Durum values the tests expect are 1
 * after posting, 2 for a record that failed and 0 for one still waiting.
 */
using System;
using System.Data.SqlClient;
using pumaHavuz;
using Xunit;

namespace pumaService.Tests
{
    /// <summary>
    /// Pool transactions put into a company database, posted by HavuzEntegrasyon.Uygula (the timer's
    /// in UretimVeTransfer_StokHareketleri).
    /// </summary>
    public class HavuzTests
    {
        /// <summary>
        /// A company with a customer (1), stock cards (1, 2, 3), depots (1, 2) and the given record
        /// types integrated every periyod seconds.
        /// </summary>
        static void Firma(string db, int periyod, params string[] tipler)
        {
            Ortam.Merkez();
            Ortam.Firma(db, "INSERT INTO CariKart (Kod, Isim) VALUES ('B1', 'Bayi')",
                "INSERT INTO StokKarti (Kod, Isim, Birim) VALUES ('S1', 'Ekmek', 'AD'), ('S2', 'Simit', 'AD'), ('S3', 'Un', 'KG')",
                "INSERT INTO StokDepo (Kod, Isim) VALUES ('D1', 'Merkez'), ('A1', 'Arac')");
            // One HavuzParametre row per record type, all with the same period in seconds. A
            // period of 0 lets every Uygula call pick records up. Hatali_VePeriyoduDolmayan_Bekler
            // passes 3600, so its second call leaves a new record waiting.
            foreach (string tip in tipler) Ortam.Exec(db, "INSERT INTO HavuzParametre (KayitTip, Periyod) VALUES ('" + tip + "', " + periyod + ")");
        }

        /// <summary>
        /// Stamps the record with source TEST and a fixed date so the rows do not depend on today.
        /// It then saves the record on its own open connection and fails the test unless Save
        /// reports success.
        /// </summary>
        static HavuzIslem Havuz(string db, HavuzIslem havuz)
        {
            havuz.Kaynak = "TEST";
            havuz.Tarih = new DateTime(2026, 12, 14);
            using (SqlConnection scn = new SqlConnection(Ortam.Baglanti(db)))
            {
                scn.Open();
                Assert.True(havuz.Save(scn, null).Success);
            }
            return havuz;
        }

        /// <summary>
        /// Builds one pool stock line; Iade marks it as a return, which is posted as an entry
        /// instead of an exit.
        /// </summary>
        static HavuzStok Stok(long stokid, double miktar, double fiyat = 0, bool iade = false)
        {
            return new HavuzStok { StokID = stokid, Miktar = miktar, Fiyat = fiyat, Iade = iade };
        }

        [Fact]
        public void Sevkiyat_EntegreEdilirVeIptalEdilir()
        {
            const string db = "PUMADB_HAVUZSEVK_2026";
            Firma(db, 0, "Sevkiyat");
            HavuzIslem havuz = new HavuzIslem { Tip = "Sevkiyat", KaynakID = "1", CariID = 1, DepoID = 2, EvrakSeriNo = "IRS001" };
            havuz.Stoklar.Add(Stok(1, 10, 2.5));
            // A returned line: stock 2 is posted as Giris 3, while stock 1 goes out as Cikis 10.
            havuz.Stoklar.Add(Stok(2, 3, 4, true));
            // 13 equals the net of the lines: 10 × 2.5 = 25, minus the returned 3 × 4 = 12.
            havuz.Cariler.Add(new HavuzCari { CariID = 1, Tutar = 13, EvrakSeriNo = "MKB1" });
            Havuz(db, havuz);

            HavuzEntegrasyon he = new HavuzEntegrasyon();
            he.Uygula();

            Assert.Equal(1, Ortam.Sayi(db, "SELECT Durum FROM HavuzIslem"));
            // Both lines land in depot 2, the record's DepoID.
            Assert.Equal(2, Ortam.Sayi(db, "SELECT count(*) FROM StokHareket WHERE DepoID=2"));
            Assert.Equal(10, Ortam.Sayi(db, "SELECT Cikis FROM StokHareket WHERE StokID=1"));
            Assert.Equal(3, Ortam.Sayi(db, "SELECT Giris FROM StokHareket WHERE StokID=2"));
            Assert.Equal(13, Ortam.Sayi(db, "SELECT Alacak FROM CariHareket WHERE CariID=1 AND EvrakSeriNo='MKB1'"));
            Assert.Equal(1, Ortam.Sayi(db, "SELECT count(*) FROM CariHareket"));
            // One waybill with total 13 and its two lines in EvrakKalem.
            Assert.Equal(13, Ortam.Sayi(db, "SELECT Tutar FROM IrsaliyeFatura WHERE SeriNo='IRS001' AND CariID=1"));
            Assert.Equal(2, Ortam.Sayi(db, "SELECT count(*) FROM EvrakKalem"));

            // Marking the record cancelled makes the next Uygula call remove everything it posted,
            // including the pool rows HavuzIslem and HavuzStok themselves.
            Ortam.Exec(db, "UPDATE HavuzIslem SET Iptal=1");
            he.Uygula();
            foreach (string tablo in new[] { "StokHareket", "CariHareket", "IrsaliyeFatura", "EvrakKalem", "HavuzIslem", "HavuzStok" })
                Assert.Equal(0, Ortam.Sayi(db, "SELECT count(*) FROM " + tablo));
        }

        [Fact]
        public void UretimVeTransfer_StokHareketleri()
        {
            const string db = "PUMADB_HAVUZURT_2026";
            Firma(db, 0, "Uretim", "Transfer");
            HavuzIslem uretim = new HavuzIslem { Tip = "Uretim", KaynakID = "U1", DepoID = 1 };
            uretim.Stoklar.Add(Stok(1, 20));
            uretim.Stoklar.Add(Stok(3, 8, 0, true));
            Havuz(db, uretim);
            HavuzIslem transfer = new HavuzIslem { Tip = "Transfer", KaynakID = "T1", DepoID = 1, HedefDepoID = 2 };
            transfer.Stoklar.Add(Stok(1, 5));
            Havuz(db, transfer);

            // Here the running service's timer posts the records, not a direct Uygula call. Durdur
            // sits in finally so a timed-out wait still stops the service.
            TestServis servis = Ortam.Servis(6830);
            try
            {
                Assert.True(Ortam.Bekle(() => Ortam.Sayi(db, "SELECT count(*) FROM HavuzIslem WHERE Durum=1") == 2));
            }
            finally
            {
                servis.Durdur();
            }
            // Production in depot 1 adds 20 of stock 1 and consumes the returned line, so stock 3
            // nets −8. The transfer then moves 5 of stock 1 to depot 2: 20 − 5 = 15 is left in
            // depot 1.
            Assert.Equal(-8, Ortam.Sayi(db, "SELECT sum(Giris-Cikis) FROM StokHareket WHERE StokID=3 AND DepoID=1"));
            Assert.Equal(15, Ortam.Sayi(db, "SELECT sum(Giris-Cikis) FROM StokHareket WHERE StokID=1 AND DepoID=1"));
            Assert.Equal(5, Ortam.Sayi(db, "SELECT sum(Giris-Cikis) FROM StokHareket WHERE StokID=1 AND DepoID=2"));
        }

        [Fact]
        public void Hatali_VePeriyoduDolmayan_Bekler()
        {
            const string db = "PUMADB_HAVUZPRD_2026";
            Firma(db, 3600, "Transfer");
            HavuzIslem bozuk = new HavuzIslem { Tip = "Transfer", KaynakID = "T0", DepoID = 1, HedefDepoID = 2 };
            // Stock 99 has no card, so posting this record fails and it ends in Durum 2.
            bozuk.Stoklar.Add(Stok(99, 1));
            Havuz(db, bozuk);
            HavuzEntegrasyon he = new HavuzEntegrasyon();
            he.Uygula();
            Assert.Equal(2, Ortam.Sayi(db, "SELECT Durum FROM HavuzIslem WHERE KaynakID='T0'"));

            HavuzIslem transfer = new HavuzIslem { Tip = "Transfer", KaynakID = "T1", DepoID = 1, HedefDepoID = 2 };
            transfer.Stoklar.Add(Stok(1, 5));
            Havuz(db, transfer);
            he.Uygula();
            Assert.Equal(0, Ortam.Sayi(db, "SELECT Durum FROM HavuzIslem WHERE KaynakID='T1'"));
            Assert.Equal(0, Ortam.Sayi(db, "SELECT count(*) FROM StokHareket"));
        }
    }
}
