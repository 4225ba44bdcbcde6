/*
 * Cash-desk devices send requests on port 6302 as "device~COMMAND:json" strings through
 * Ortam.Istek. The tests cover customer balance and statement, agenda entries guarded by user
 * rights, and transfers that are queued and then posted by the service. Baslat builds the company
 * with two movements dated today, registers the devices and rights in pumaDataMerkez and starts
 * the service. Each test stops the service in finally.
 */
using System;
using System.Collections;
using pumaSistem;
using Xunit;

namespace pumaService.Tests
{
    public class KasaTests
    {
        const string Firma = "PUMADB_KASA_2026";

        /// <summary>
        /// A company with a customer (1, debt 150, paid 40) and a cash account (2); cash-desk
        /// devices K1 (user 7, every agenda right) and K2 (user 8, none), a branch device S1.
        /// </summary>
        static TestServis Baslat()
        {
            Ortam.Merkez();
            // A debt of 150 (IslemTipi 1) at 09:00 and a payment of 40 (IslemTipi 3) at 10:00 give
            // the balance of 150 − 40 = 110 that the tests expect.
            Ortam.Firma(Firma, "INSERT INTO CariKart (Kod, Isim, Tip) VALUES ('M1', 'Musteri', 0), ('KASA', 'Kasa', 1)",
                "INSERT INTO CariHareket (Tarih, CariID, IslemTipi, OdemeTipi, Borc, Alacak, EvrakSeriNo, Aciklama, KaynakTip, KaynakID) VALUES "
                + "('" + DateTime.Today.ToString("yyyy-MM-dd") + " 09:00:00', 1, 1, 5, 150, 0, 'F1', '', '', 0), ('" + DateTime.Today.ToString("yyyy-MM-dd") + " 10:00:00', 1, 3, 0, 0, 40, 'T1', '', '', 0)");
            Ortam.Exec("pumaDataMerkez", "INSERT INTO MobilCihaz (CihazNo, Tip, VeriTabani, KullaniciID, CariID) VALUES ('K1', 'KASA', '" + Firma + "', 7, 2), ('K2', 'KASA', '" + Firma + "', 8, 2), ('S1', 'SUBE', '" + Firma + "', 7, 2)");
            // User 7 gets AJANDA operations 0 to 3. User 8 has no rows, so K2's agenda list and
            // delete answer "Hata!".
            Ortam.Exec("pumaDataMerkez", "INSERT INTO KullaniciYetki (KullaniciID, MenuKod, Islem) VALUES (7, 'AJANDA', 0), (7, 'AJANDA', 1), (7, 'AJANDA', 2), (7, 'AJANDA', 3)");
            return Ortam.Servis(6302);
        }

        [Fact]
        public void Kasa_BakiyeVeEkstre()
        {
            TestServis servis = Baslat();
            try
            {
                Hashtable bakiye = (Hashtable)JSON.JsonDecode(Ortam.Istek(6302, "K1~PUMAMOBILKASACARIBAKIYE:{\"CariID\":1}"));
                // Values come back as strings: balance 150 − 40 = 110, total debt 150.
                Assert.Equal("110", bakiye["Bakiye"]);
                Assert.Equal("150", bakiye["ToplamBorc"]);
                // The pumaCariSonDurumView view reflects the 40 paid.
                Assert.Equal(1, Ortam.Sayi(Firma, "SELECT count(*) FROM pumaCariSonDurumView WHERE CariID=1 AND ToplamAlacak=40"));

                Hashtable ekstre = (Hashtable)JSON.JsonDecode(Ortam.Istek(6302, "K1~PUMAMOBILKASACARIEKSTRE:{\"CariID\":1}"));
                ArrayList satirlar = (ArrayList)ekstre["Ekstre"];
                Assert.Equal(2, satirlar.Count);
                // The statement carries a running balance: 150 after the debt row, then 150 − 40 =
                // 110 after the payment. DonemSonu repeats the last balance.
                Assert.Equal("150", ((Hashtable)satirlar[0])["Bakiye"]);
                Assert.Equal("110", ((Hashtable)satirlar[1])["Bakiye"]);
                Assert.Equal("110", ekstre["DonemSonu"]);

                Assert.Null(Ortam.Istek(6302, "S1~PUMAMOBILKASACARIBAKIYE:{\"CariID\":1}"));
            }
            finally { servis.Durdur(); }
        }

        [Fact]
        public void Kasa_Ajanda()
        {
            TestServis servis = Baslat();
            try
            {
                string gun = DateTime.Today.ToString("yyyy-MM-dd");
                // ID 0 creates a new entry, and the reply is the new entry's ID as text. Tutar is
                // sent as a string and listed back as "12.5".
                string id = Ortam.Istek(6302, "K1~PUMAMOBILKASAAJANDAKAYIT:{\"ID\":0,\"Tip\":3,\"Onem\":2,\"Baslangic\":\"" + gun + " 10:00:00\",\"Bitis\":\"" + gun + " 11:00:00\",\"Konu\":\"Ziyaret\",\"Tutar\":\"12.5\"}");
                Assert.True(long.Parse(id) > 0);
                string liste = "K1~PUMAMOBILKASAAJANDALISTE:{\"Tarih0\":\"" + gun + " 00:00:00\",\"Tarih1\":\"" + gun + " 23:59:59\"}";
                ArrayList ajanda = (ArrayList)JSON.JsonDecode(Ortam.Istek(6302, liste));
                Assert.Single(ajanda);
                Assert.Equal("Ziyaret", ((Hashtable)ajanda[0])["Konu"]);
                Assert.Equal("12.5", ((Hashtable)ajanda[0])["Tutar"]);

                // Put off to tomorrow: the entry is listed with the new one that follows it.
                Assert.Equal("Tamam", Ortam.Istek(6302, "K1~PUMAMOBILKASAAJANDASONUCKAYIT:{\"ID\":" + id + ",\"Sonuc\":3,\"Ertele\":\"" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + " 09:00:00\"}"));
                ajanda = (ArrayList)JSON.JsonDecode(Ortam.Istek(6302, liste));
                Assert.Equal(2, ajanda.Count);
                // The follow-up entry is listed second, and its OnculID points back to the
                // postponed entry.
                Assert.Equal(id, ((Hashtable)ajanda[1])["OnculID"].ToString());

                // The same list request from K2 is refused because user 8 has no AJANDA rights.
                Assert.Equal("Hata!", Ortam.Istek(6302, liste.Replace("K1~", "K2~")));
                Assert.Equal("Hata!", Ortam.Istek(6302, "K2~PUMAMOBILKASAAJANDASIL:{\"ID\":" + id + "}"));
                Assert.Equal("Tamam", Ortam.Istek(6302, "K1~PUMAMOBILKASAAJANDASIL:{\"ID\":" + id + "}"));
                // Only the entry created by postponing remains after K1 deletes the original.
                Assert.Equal(1, Ortam.Sayi(Firma, "SELECT count(*) FROM Ajanda"));
            }
            finally { servis.Durdur(); }
        }

        [Fact]
        public void Kasa_TransferBirKezIslenir()
        {
            TestServis servis = Baslat();
            try
            {
                string gun = DateTime.Today.ToString("yyyy-MM-dd");
                // Two items: a receipt (Makbuz) of 30 from customer 1, and an expense (Masraf) of
                // 5 on cash account 2 with description "Yakit".
                string transfer = "K1~PUMAMOBILKASATRANSFER:["
                    + "{\"Referans\":\"K1-1\",\"IslemTip\":\"Makbuz\",\"IslemTarih\":\"" + gun + "\",\"CariID\":1,\"KalemNo\":1,\"AlacakTutar\":30,\"OdemeTipi\":0},"
                    + "{\"Referans\":\"K1-2\",\"IslemTip\":\"Masraf\",\"IslemTarih\":\"" + gun + "\",\"CariID\":2,\"KalemNo\":1,\"AlacakTutar\":5,\"Aciklama\":\"Yakit\"}]";
                Assert.Equal("Tamam", Ortam.Istek(6302, transfer));
                // A body that is not JSON is refused with "Hata!" and does not undo the transfer
                // accepted just before.
                Assert.Equal("Hata!", Ortam.Istek(6302, "K1~PUMAMOBILKASATRANSFER:yok"));
                // Waits for the queue row to reach Entegrasyon state 2, the state the tests treat
                // as posted.
                Assert.True(Ortam.Bekle("SELECT count(*) FROM ServisEntegrasyon WHERE Entegrasyon=2", 1));
                Assert.Equal(1, Ortam.Sayi(Firma, "SELECT count(*) FROM CariHareket WHERE CariID=1 AND Alacak=30 AND IslemTipi=3 AND EvrakSeriNo='K1-1'"));
                // The receipt also posts its other side, a debit of 30 on cash account 2.
                Assert.Equal(1, Ortam.Sayi(Firma, "SELECT count(*) FROM CariHareket WHERE CariID=2 AND Borc=30"));
                Assert.Equal(1, Ortam.Sayi(Firma, "SELECT count(*) FROM CariHareket WHERE CariID=2 AND Alacak=5 AND IslemTipi=6 AND Aciklama='Yakit'"));

                // Sending the same Referans values again is accepted and queued as a second row.
                // The movement count stays at 5: the 2 seeded rows, 2 for the receipt and 1 for
                // the expense.
                Assert.Equal("Tamam", Ortam.Istek(6302, transfer));
                Assert.True(Ortam.Bekle("SELECT count(*) FROM ServisEntegrasyon WHERE Entegrasyon=2", 2));
                Assert.Equal(5, Ortam.Sayi(Firma, "SELECT count(*) FROM CariHareket"));
            }
            finally { servis.Durdur(); }
        }
    }
}
