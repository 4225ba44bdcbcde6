/*
 * Runs the service against prepared databases and checks two of its timed jobs only through their
 * effects. The first test fills last year's database with cards and movements, starts the service
 * and waits for the log line naming both databases. It then reads this year's database: each
 * nonzero card balance and stock quantity becomes one movement dated 1 January with IslemTipi 0,
 * and cards, stock items and depots are copied. The second test points the KurDosyasi setting at a
 * temporary file and watches DovizKur while that file is missing, malformed and valid. Both tests
 * stop the service in finally, so a failed assert does not leave it running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace pumaService.Tests
{
    public class DevirTests
    {
        [Fact]
        public void Devir_GecenYilinBakiyeleriAcilisHareketiOlur()
        {
            Ortam.Merkez();
            int yil = DateTime.Now.Year;
            // The database names follow the current year, so eski is always the year before yeni.
            string eski = "PUMADB_DVR_" + (yil - 1), yeni = "PUMADB_DVR_" + yil;
            Ortam.VeriTabani(eski, "Firma.sql");
            Ortam.Exec(eski, "INSERT INTO CariKart (ID, Kod, Isim, Tip) VALUES (7, 'C7', 'Borclu', 0)");
            Ortam.Exec(eski, "INSERT INTO CariKart (ID, Kod, Isim, Tip) VALUES (8, 'C8', 'Alacakli', 0)");
            Ortam.Exec(eski, "INSERT INTO CariKart (ID, Kod, Isim, Tip) VALUES (9, 'C9', 'Kapali', 0)");
            Ortam.Exec(eski, "INSERT INTO StokKarti (ID, Kod, Isim, Birim, Tip, Fiyat) VALUES (3, 'S3', 'Un', 'KG', 0, 2)");
            Ortam.Exec(eski, "INSERT INTO StokDepo (ID, Kod, Isim, Tip) VALUES (2, 'D2', 'Merkez', 0)");
            string cari = "INSERT INTO CariHareket (Tarih, CariID, IslemTipi, OdemeTipi, Borc, Alacak, EvrakSeriNo, Aciklama, KaynakTip, KaynakID) VALUES ('2025-06-01', ";
            // Card 7 gets Borc 100 and Alacak 30, a balance of 100 - 30 = 70 on the Borc side;
            // card 8 gets only Alacak 50; card 9 nets 20 - 20 = 0.
            Ortam.Exec(eski, cari + "7, 1, 0, 100, 0, '', '', '', 0)");
            Ortam.Exec(eski, cari + "7, 3, 0, 0, 30, '', '', '', 0)");
            Ortam.Exec(eski, cari + "8, 4, 0, 0, 50, '', '', '', 0)");
            Ortam.Exec(eski, cari + "9, 1, 0, 20, 20, '', '', '', 0)");
            string stok = "INSERT INTO StokHareket (Tarih, StokID, DepoID, IslemTipi, Giris, Cikis, Fiyat, CariID, EvrakSeriNo, Aciklama, KaynakTip, KaynakID) VALUES ('2025-06-01', 3, 2, ";
            // Stock 3 in depot 2 gets Giris 10 and then Cikis 4, which the asserts below expect as
            // a single Giris of 10 - 4 = 6.
            Ortam.Exec(eski, stok + "1, 10, 0, 2, 0, '', '', '', 0)");
            Ortam.Exec(eski, stok + "8, 0, 4, 2, 0, '', '', '', 0)");

            // Deleting the log first means the wait below can only succeed on a line written
            // during this service run.
            File.Delete(Program.strDevirLogFile);
            TestServis servis = Ortam.Servis(6830);
            try
            {
                Assert.True(Ortam.Bekle(() => File.Exists(Program.strDevirLogFile) && File.ReadAllText(Program.strDevirLogFile).Contains(eski + " -> " + yeni)));
                // The expected date text comes from DateTime.ToString() under the current culture.
                string tarih = new DateTime(yil, 1, 1).ToString();
                List<string> cariler = Ortam.Satirlar(yeni, "SELECT CariID, Tarih, IslemTipi, Borc, Alacak FROM CariHareket ORDER BY CariID");
                // Card 9's zero balance yields no movement, though the card itself is still
                // copied, as the asserts below check.
                Assert.Equal(new[] { "7|" + tarih + "|0|70|0", "8|" + tarih + "|0|0|50" }, cariler);
                List<string> stoklar = Ortam.Satirlar(yeni, "SELECT DepoID, StokID, Tarih, IslemTipi, Giris, Cikis FROM StokHareket");
                Assert.Equal(new[] { "2|3|" + tarih + "|0|6|0" }, stoklar);
                Assert.Equal(new[] { "7|C7", "8|C8", "9|C9" }, Ortam.Satirlar(yeni, "SELECT ID, Kod FROM CariKart ORDER BY ID"));
                Assert.Equal(new[] { "3|Un" }, Ortam.Satirlar(yeni, "SELECT ID, Isim FROM StokKarti"));
                Assert.Equal(new[] { "2|D2" }, Ortam.Satirlar(yeni, "SELECT ID, Kod FROM StokDepo"));

                // The timer checks again each second: this year's database is there, nothing more is carried.
                Thread.Sleep(2500);
                Assert.Equal(cariler, Ortam.Satirlar(yeni, "SELECT CariID, Tarih, IslemTipi, Borc, Alacak FROM CariHareket ORDER BY CariID"));
                Assert.Equal(stoklar, Ortam.Satirlar(yeni, "SELECT DepoID, StokID, Tarih, IslemTipi, Giris, Cikis FROM StokHareket"));
            }
            finally
            {
                servis.Durdur();
            }
        }

        [Fact]
        public void DovizKur_DosyaVarsaYazilirYoksaYazilmaz()
        {
            // A new file name on each run means the file is absent when the service starts.
            string dosya = Path.Combine(Path.GetTempPath(), "pumaKur_" + Guid.NewGuid().ToString("N") + ".txt");
            Properties.Settings.Default["KurDosyasi"] = dosya;
            Ortam.Merkez("('ServisCfg', 'TurkLira_Otomatik', 0.02, '')");
            string sql = "SELECT Kod, Alis, Satis FROM DovizKur WHERE Tarih = '" + DateTime.Today.ToString("yyyy-MM-dd") + "' ORDER BY Kod";
            TestServis servis = Ortam.Servis(6830);
            try
            {
                Thread.Sleep(3500);
                Assert.Empty(Ortam.Satirlar("pumaDataMerkez", "SELECT Kod FROM DovizKur"));

                // The last line has no ';' fields; the assert below shows that such a file adds no
                // rows at all, not even for its two good lines.
                File.WriteAllText(dosya, "USD;34.1250;34.2100\nEUR;36.5;36.62\nBOZUK");
                Thread.Sleep(3000);
                Assert.Empty(Ortam.Satirlar("pumaDataMerkez", "SELECT Kod FROM DovizKur"));

                File.WriteAllText(dosya, "USD;34.1250;34.2100\nEUR;36.5;36.62\n");
                Thread.Sleep(3000);
                // Rows come back ordered by Kod, and the stored rates show without trailing zeros,
                // so 34.1250 reads as 34.125.
                Assert.Equal(new[] { "EUR|36.5|36.62", "USD|34.125|34.21" }, Ortam.Satirlar("pumaDataMerkez", sql));
            }
            finally
            {
                servis.Durdur();
                File.Delete(dosya);
            }
        }
    }
}
