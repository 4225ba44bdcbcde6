/*
 * Integration tests for two request paths of the running service. The report port 3663 returns an
 * encrypted JSON report of rows from a company database. The integration port 5063 turns a JSON
 * document into rows in HavuzIslem, HavuzStok and HavuzCari. Each test builds fresh databases
 * through Baslat, seeds rows with Ortam.Exec, sends raw text over TCP through Gonder, then checks
 * the answer or counts the rows written. The service is stopped in finally, so its ports are free
 * for the next test.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using pumaSistem;
using Xunit;

namespace pumaService.Tests
{
    public class RaporEntegrasyonTests
    {
        const string Firma = "PUMADB_RAPOR_2026";

        /// <summary>
        /// Creates the central database, then the company database from Firma.sql, and starts the
        /// service through port 5063; the report test reaches port 3663 on the same service.
        /// </summary>
        static TestServis Baslat()
        {
            Ortam.Merkez();
            Ortam.VeriTabani(Firma, "Firma.sql");
            return Ortam.Servis(5063);
        }

        /// <summary>
        /// One request as a client sends it; the answer is all the service writes before it closes.
        /// </summary>
        static string Gonder(int port, string istek)
        {
            using (TcpClient tc = new TcpClient("127.0.0.1", port))
            {
                NetworkStream ns = tc.GetStream();
                byte[] veri = Encoding.UTF8.GetBytes(istek);
                ns.Write(veri, 0, veri.Length);
                MemoryStream ms = new MemoryStream();
                // CopyTo reads until end of stream, so a service that kept the connection open
                // would leave this call waiting.
                ns.CopyTo(ms);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        static string Rapor(string istek)
        {
            // The answer is six plain characters followed by the ciphertext, and the key is "PUMA"
            // plus those six characters: an answer beginning "abcdef" is decrypted with key
            // "PUMAabcdef".
            string cevap = Gonder(3663, istek);
            return CryptoString.DecryptAES(cevap.Substring(6), "PUMA" + cevap.Substring(0, 6));
        }

        [Fact]
        public void Rapor_StokKartlari()
        {
            TestServis servis = Baslat();
            try
            {
                Ortam.Exec(Firma, "INSERT INTO StokKarti (Kod, Isim, Tip) VALUES ('R1', 'Elma', 1)");
                Ortam.Exec(Firma, "INSERT INTO StokKarti (Kod, Isim, Tip) VALUES ('R2', 'Armut', 1)");
                Ortam.Exec(Firma, "INSERT INTO StokKarti (Kod, Isim, Tip) VALUES ('R3', 'Hizmet', 2)");
                // Filtre {"Tip":1} must keep R1 and R2 and leave out R3, whose Tip is 2.
                string rapor = Rapor("{\"VeriTabani\":\"" + Firma + "\",\"Rapor\":\"StokKarti\",\"Filtre\":{\"Tip\":1}}");
                Assert.Contains("\"Kod\":\"R1\",\"Isim\":\"Elma\"", rapor);
                Assert.Contains("\"Kod\":\"R2\",\"Isim\":\"Armut\"", rapor);
                Assert.DoesNotContain("R3", rapor);

                // An unknown report name yields a fixed error text, which also comes back through
                // the same six-character key and decryption.
                Assert.Equal("DATA ERROR ON LOAD THE REPORT", Rapor("{\"VeriTabani\":\"" + Firma + "\",\"Rapor\":\"Yok\"}"));
            }
            finally
            {
                servis.Durdur();
            }
        }

        [Fact]
        public void Entegrasyon_HavuzaYazar()
        {
            TestServis servis = Baslat();
            try
            {
                Ortam.Exec(Firma, "INSERT INTO StokKarti (Kod, Isim) VALUES ('E1', 'Elma')");
                Ortam.Exec(Firma, "INSERT INTO CariKart (Kod, Isim) VALUES ('C1', 'Musteri')");
                Ortam.Exec(Firma, "INSERT INTO StokDepo (Kod, Isim) VALUES ('D1', 'Merkez')");

                // The JSON is cut off after "Tip":, so the service answers with Sonuc false, and
                // the count below shows nothing reached the pool.
                Assert.StartsWith("{\"Sonuc\":false", Gonder(5063, "{\"VeriTabani\":\"" + Firma + "\",\"Tip\":"));
                Assert.Equal(0, Ortam.Sayi(Firma, "SELECT COUNT(*) FROM HavuzIslem"));

                // Tutar 7.5 is Miktar 3 times Fiyat 2.5; the checks expect C1, D1 and E1, each the
                // only row of its table, to be stored as ID 1.
                string cevap = Gonder(5063, "{\"VeriTabani\":\"" + Firma + "\",\"Tip\":\"IrsaliyeFatura\",\"Tarih\":\"2026-12-14\",\"KaynakID\":\"A-1\","
                    + "\"CariKod\":\"C1\",\"DepoKod\":\"D1\",\"Stoklar\":[{\"Kod\":\"E1\",\"Miktar\":3,\"Fiyat\":2.5}],\"Cariler\":[{\"Kod\":\"C1\",\"Tutar\":7.5}]}");
                Assert.StartsWith("{\"Sonuc\":true", cevap);
                // Rows are tagged with Kaynak 'API' and the request's own KaynakID A-1.
                Assert.Equal(1, Ortam.Sayi(Firma, "SELECT COUNT(*) FROM HavuzIslem WHERE Kaynak='API' AND KaynakID='A-1' AND Tip='IrsaliyeFatura' AND CariID=1 AND DepoID=1"));
                Assert.Equal(1, Ortam.Sayi(Firma, "SELECT COUNT(*) FROM HavuzStok WHERE StokID=1 AND DepoID=1 AND Miktar=3 AND Tutar=7.5"));
                Assert.Equal(1, Ortam.Sayi(Firma, "SELECT COUNT(*) FROM HavuzCari WHERE CariID=1 AND Tutar=7.5"));
            }
            finally
            {
                servis.Durdur();
            }
        }
    }
}
