using System;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Threading;
using pumaSistem;
using Xunit;

namespace pumaService.Tests
{
    /// <summary>
    /// Mobile branch devices on port 6302: data requests, and transfers posted from the queue by the timer.
    /// </summary>
    public class MobilSubeTests
    {
        const string Firma = "PUMADB_MSUBE_2026";

        class TestServis : pumaService
        {
            public void Baslat() { OnStart(new string[0]); }
            public void Durdur() { OnStop(); }
        }

        /// <summary>
        /// A company with a product (3) made from two materials (1, 2), depots 1 and 2, cash account 1,
        /// and the branch device 0001 on depot 1 (device 0002 has no cash account); then the service.
        /// </summary>
        static TestServis Baslat()
        {
            Ortam.Merkez();
            Ortam.VeriTabani(Firma, "Firma.sql");
            Ortam.Exec(Firma, "INSERT INTO StokKarti (Kod, Isim, Fiyat) VALUES ('UN', 'Un', 2), ('SEKER', 'Seker', 5), ('KEK', 'Kek', 20)");
            Ortam.Exec(Firma, "INSERT INTO StokDepo (Kod, Isim) VALUES ('SUBE', 'Sube'), ('MERKEZ', 'Merkez')");
            Ortam.Exec(Firma, "INSERT INTO CariKart (Kod, Isim) VALUES ('KASA', 'Kasa')");
            Ortam.Exec(Firma, "INSERT INTO Recete (StokID, ReceteNo, Miktar) VALUES (3, 1, 10)");
            Ortam.Exec(Firma, "INSERT INTO ReceteDetay (ReceteID, StokID, Miktar) VALUES (1, 1, 4), (1, 2, 1)");
            Ortam.Exec("pumaDataMerkez", "INSERT INTO MobilCihaz (CihazNo, Tip, VeriTabani, DepoID, HesapKasaID, UretimNo) VALUES ('0001', 'SUBE', '" + Firma + "', 1, 1, 1), ('0002', 'SUBE', '" + Firma + "', 1, 0, 1)");
            TestServis servis = new TestServis();
            servis.Baslat();
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", 6302)) break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            return servis;
        }

        static string Cihaz(string istek)
        {
            using (TcpClient tc = new TcpClient("127.0.0.1", 6302))
            {
                NetworkStream ns = tc.GetStream();
                NetTools.SendString(ns, istek);
                return NetTools.ReceiveString(ns);
            }
        }

        static object Sorgu(string veritabani, string sql)
        {
            using (SqlConnection scn = new SqlConnection(Ortam.Baglanti(veritabani)))
            using (SqlCommand scmd = new SqlCommand(sql, scn))
            {
                scn.Open();
                return scmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Waits for the timer to post every queued row, then gives the rows in state Hata.
        /// </summary>
        static long Entegre()
        {
            for (int i = 0; i < 100 && Convert.ToInt64(Sorgu("pumaDataMerkez", "SELECT count(*) FROM ServisEntegrasyon WHERE Entegrasyon=0")) > 0; i++) Thread.Sleep(100);
            Assert.Equal(0L, Convert.ToInt64(Sorgu("pumaDataMerkez", "SELECT count(*) FROM ServisEntegrasyon WHERE Entegrasyon=0")));
            return Convert.ToInt64(Sorgu("pumaDataMerkez", "SELECT count(*) FROM ServisEntegrasyon WHERE Entegrasyon=3"));
        }

        static double Stok(long stokID, long depoID, int tip)
        {
            return Convert.ToDouble(Sorgu(Firma, "SELECT sum(Giris) - sum(Cikis) FROM StokHareket WHERE StokID=" + stokID + " AND DepoID=" + depoID + " AND IslemTipi=" + tip + " AND KaynakTip='MOBSUBE_1'"));
        }

        [Fact]
        public void MobilSube_VeriVeTransferEntegreOlur()
        {
            TestServis servis = Baslat();
            try
            {
                string stok = Cihaz("0001~PUMAMOBILSUBEVERI:STOK");
                Assert.Contains("\"Kod\":\"KEK\"", stok);
                Assert.Contains("\"Fiyat\":\"20\"", stok);

                string transfer = "0001~PUMAMOBILSUBETRANSFER:["
                    + "{\"IslemTipi\":\"StokTransfer\",\"Referans\":\"T1\",\"KayitID\":1,\"Tarih\":\"2026-12-14T09:00:00\",\"StokID\":1,\"GirisDepoID\":2,\"Miktar1\":3},"
                    + "{\"IslemTipi\":\"Uretim\",\"Referans\":\"U1\",\"KayitID\":2,\"Tarih\":\"2026-12-14T10:00:00\",\"StokID\":3,\"Miktar1\":5,\"Fiyat\":20},"
                    + "{\"IslemTipi\":\"KasaMasraf\",\"Referans\":\"M1\",\"KayitID\":3,\"Tarih\":\"2026-12-14T11:00:00\",\"Tutar\":7.5,\"Aciklama\":\"Temizlik\"}]";
                Assert.Equal(pumaMobilSube.Tamam, Cihaz(transfer));
                Assert.Equal(0L, Entegre());

                Assert.Equal(-3, Stok(1, 1, 5));
                Assert.Equal(3, Stok(1, 2, 5));
                Assert.Equal(-2, Stok(1, 1, 7));
                Assert.Equal(-0.5, Stok(2, 1, 7));
                Assert.Equal(5, Stok(3, 1, 6));
                Assert.Equal(7.5, Convert.ToDouble(Sorgu(Firma, "SELECT Alacak FROM CariHareket WHERE CariID=1 AND IslemTipi=6 AND KaynakID=3")));

                Assert.Equal(pumaMobilSube.Tamam, Cihaz(transfer));
                Assert.Equal(0L, Entegre());
                Assert.Equal(5L, Convert.ToInt64(Sorgu(Firma, "SELECT count(*) FROM StokHareket")));
                Assert.Equal(1L, Convert.ToInt64(Sorgu(Firma, "SELECT count(*) FROM CariHareket")));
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
                Assert.Equal(pumaMobilSube.Hata, Cihaz("0002~PUMAMOBILSUBEVERI:STOK"));
                Assert.Equal(pumaMobilSube.Tamam, Cihaz("0001~PUMAMOBILSUBETRANSFER:[{\"IslemTipi\":\"KasaGelir\",\"KayitID\":1,\"Tutar\":4},{\"IslemTipi\":\"Bilinmeyen\",\"KayitID\":2}]"));
                Assert.Equal(1L, Entegre());
                Assert.Equal(0L, Convert.ToInt64(Sorgu(Firma, "SELECT count(*) FROM CariHareket")));
            }
            finally
            {
                servis.Durdur();
            }
        }
    }
}
