using System;
using System.Data.SqlClient;
using pumaKIOSK_DB;
using pumaSistem;
using Xunit;

namespace pumaService.Tests
{
    public class VeriTests
    {
        [Fact]
        public void StokSonDurum_KaydedilirGuncellenirSilinir()
        {
            Ortam.VeriTabani("PUMADB_STOK_2026", "Firma.sql");
            using (SqlConnection scn = new SqlConnection(Ortam.Baglanti("PUMADB_STOK_2026")))
            {
                scn.Open();
                pumaStokSonDurumView yeni = new pumaStokSonDurumView();
                yeni.StokKod = "S'01";
                yeni.StokTip = 2;
                yeni.StokIsim = "Un";
                yeni.StokBirim = "KG";
                yeni.DepoKod = "D1";
                yeni.DepoIsim = "Merkez";
                yeni.ToplamGiris = 12.5;
                Assert.True(yeni.Save(scn, null).Success);

                pumaStokSonDurumView oku = new pumaStokSonDurumView(scn, null, 0, true, 0, yeni.Tarih);
                Assert.Equal("S'01", oku.StokKod);
                Assert.Equal(2, oku.StokTip);
                Assert.Equal(12.5, oku.ToplamGiris);
                Assert.True(oku.BayatStok);

                oku.ToplamCikis = 4;
                Assert.True(oku.Save(scn, null).Success);
                Assert.Equal(1, Database.GetAsInt(scn, null, "select count(*) from pumaStokSonDurumView"));
                Assert.Equal(4, new pumaStokSonDurumView(scn, null, 0, true, 0, yeni.Tarih).ToplamCikis);

                Assert.True(oku.Delete(scn, null).Success);
                Assert.Equal(0, Database.GetAsInt(scn, null, "select count(*) from pumaStokSonDurumView"));
            }
        }

        [Fact]
        public void IslemKalem_AnahtariylaOkunur()
        {
            Ortam.VeriTabani("pumaDataKIOSK", "KIOSK.sql");
            DateTime zaman = new DateTime(2026, 12, 14, 10, 30, 15, 250);
            using (SqlConnection scn = new SqlConnection(Ortam.Baglanti("pumaDataKIOSK")))
            {
                scn.Open();
                IslemKalem kalem = new IslemKalem(7, "PUMADB_DEMO_2026", "KASA", 3, 5, zaman, "SATIS", 1);
                kalem.Miktar1 = 2.5;
                kalem.BayatStok = true;
                kalem.Aciklama = "ilk";
                Assert.True(kalem.Save(scn, null).bResult);

                IslemKalem oku = new IslemKalem(7, "PUMADB_DEMO_2026", "KASA", 3, 5, zaman, "SATIS", 1);
                Assert.True(oku.Load(scn, null, "").bResult);
                Assert.Equal(2.5, oku.Miktar1);
                Assert.True(oku.BayatStok);
                Assert.Equal("ilk", oku.Aciklama);
                Assert.Equal(1, oku.InUse(scn, null));

                Assert.False(new IslemKalem(7, "PUMADB_DEMO_2026", "KASA", 3, 5, zaman.AddSeconds(1), "SATIS", 1).Load(scn, null, "").bResult);
            }
        }

        [Fact]
        public void GeriAlinanIslem_SatirBirakmaz()
        {
            Ortam.VeriTabani("PUMADB_GERI_2026", "Firma.sql");
            using (SqlConnection scn = new SqlConnection(Ortam.Baglanti("PUMADB_GERI_2026")))
            {
                scn.Open();
                SqlTransaction trn = scn.BeginTransaction();
                pumaStokSonDurumView yeni = new pumaStokSonDurumView();
                yeni.StokKod = "S1";
                yeni.StokIsim = "";
                yeni.StokBirim = "";
                yeni.DepoKod = "";
                yeni.DepoIsim = "";
                Assert.True(yeni.Save(scn, trn).Success);
                Assert.Equal(1, Database.GetAsInt(scn, trn, "select count(*) from pumaStokSonDurumView"));
                trn.Rollback();
                Assert.Equal(0, Database.GetAsInt(scn, null, "select count(*) from pumaStokSonDurumView"));
                Assert.False(Database.Exec(scn, null, "insert into Yok (A) values (1)").Success);
            }
        }
    }
}
