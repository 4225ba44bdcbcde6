/*
 * Stock-mobile device M1 asks for data on port 6302, and the tests cover each kind of request.
 * These are full data as SQL INSERT statements closed by a RECORDCOUNT line, incremental updates,
 * and the V2 JSON form with its ResetDate. They also include e-waybill serial numbers and gzipped
 * waybill lists and details. The last is per-depot stock state through PUMAMOBILDEPO, whose
 * replies are read with SubeServis.Sonuc. Baslat registers M1 and builds the company, Ac unpacks
 * the compressed replies, and Hareket builds a dated stock movement insert.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using pumaSistem;
using Xunit;

namespace pumaService.Tests
{
    /// <summary>
    /// Mobile devices on port 6302: a device registered in the central MobilCihaz with its company
    /// database PUMADB_MOBIL_2026.
    /// </summary>
    public class MobilTests
    {
        const string Firma = "PUMADB_MOBIL_2026";

        static TestServis Baslat()
        {
            Ortam.Merkez();
            // EIrsaliyeSeri 'MOB' is the prefix of the serial numbers checked in
            // Mobil_EIrsaliyeVeSevkiyat.
            Ortam.Exec("pumaDataMerkez", "INSERT INTO MobilCihaz (CihazNo, Tip, VeriTabani, KullaniciID, DepoID, CariID, EIrsaliyeSeri) VALUES ('M1', 'STMB', '" + Firma + "', 1, 1, 1, 'MOB')");
            Ortam.Exec("pumaDataMerkez", "INSERT INTO Kullanici (Kod, Isim) VALUES ('U1', 'Ali')");
            Ortam.Firma(Firma, "INSERT INTO StokKarti (Kod, Isim, Birim, Tip, Fiyat) VALUES ('K1', 'Elma', 'KG', 0, 12.5)",
                "INSERT INTO StokDepo (Kod, Isim, Tip) VALUES ('D1', 'Depo', 0)",
                "INSERT INTO CariKart (Kod, Isim, Tip) VALUES ('C1', 'Bakkal', 0)");
            return Ortam.Servis(6302);
        }

        static string Ac(string paket)
        {
            // Replies to PUMAMOBILSEVKIYATURL arrive as base64 text of gzip-compressed UTF-8 JSON.
            // This reverses those steps in order.
            using (GZipStream gz = new GZipStream(new MemoryStream(Convert.FromBase64String(paket)), CompressionMode.Decompress))
            using (StreamReader sr = new StreamReader(gz, Encoding.UTF8))
                return sr.ReadToEnd();
        }

        [Fact]
        public void Mobil_CihazVerisiVeGuncelleme()
        {
            TestServis servis = Baslat();
            try
            {
                ArrayList data = (ArrayList)JSON.JsonDecode(Ortam.Istek(6302, "M1~PUMAMOBILCIHAZURL"));
                // Each row is sent as an INSERT with its ID appended as the last column.
                Assert.Contains("INSERT INTO StokKarti (Kod, Isim, Birim, Tip, Fiyat, ID) VALUES ('K1', 'Elma', 'KG', 0, 12.5, 1)", data.ToArray());
                Assert.Contains("INSERT INTO Kullanici (Kod, Isim, ID) VALUES ('U1', 'Ali', 1)", data.ToArray());
                // The final element counts the statements before it.
                Assert.Equal("RECORDCOUNT=" + (data.Count - 1), data[data.Count - 1]);

                // Nothing changed since: an empty update; a changed card comes alone.
                Assert.Equal("[\"RECORDCOUNT=0\"]", Ortam.Istek(6302, "M1~PUMAMOBILUPDATEURL"));
                // Keeps the new card's insert apart in time from the update request just answered.
                Thread.Sleep(20);
                Ortam.Exec(Firma, "INSERT INTO StokKarti (Kod, Isim, Birim, Tip, Fiyat) VALUES ('K2', 'Armut', 'KG', 0, 7)");
                data = (ArrayList)JSON.JsonDecode(Ortam.Istek(6302, "M1~PUMAMOBILUPDATEURL"));
                // A changed card is sent as a DELETE followed by an INSERT for its ID, hence
                // RECORDCOUNT=2.
                Assert.Equal(new object[] { "DELETE FROM StokKarti WHERE ID=2", "INSERT INTO StokKarti (Kod, Isim, Birim, Tip, Fiyat, ID) VALUES ('K2', 'Armut', 'KG', 0, 7, 2)", "RECORDCOUNT=2" }, data.ToArray());

                Hashtable v2 = (Hashtable)JSON.JsonDecode(Ortam.Istek(6302, "M1~PUMAMOBILCIHAZURL_V2"));
                Assert.Equal(2, ((ArrayList)v2["StokKarti"]).Count);
                Assert.Equal("D1", ((Hashtable)((ArrayList)v2["StokDepo"])[0])["Kod"]);
                // ResetDate has 14 characters, matching the yyyyMMddHHmmss form passed to
                // PUMAMOBILUPDATEURL_V2 below.
                Assert.Equal(14, ((string)v2["ResetDate"]).Length);
                // A date in the future, or one in another format, answers DISCONNECT. An old date
                // returns data that includes the new card.
                Assert.Equal("DISCONNECT", Ortam.Istek(6302, "M1~PUMAMOBILUPDATEURL_V2:21000101000000"));
                Assert.Equal("DISCONNECT", Ortam.Istek(6302, "M1~PUMAMOBILUPDATEURL_V2:2026-01-01"));
                Assert.Contains("\"Armut\"", Ortam.Istek(6302, "M1~PUMAMOBILUPDATEURL_V2:20000101000000"));

                // An unregistered device gets no reply.
                Assert.Null(Ortam.Istek(6302, "X9~PUMAMOBILCIHAZURL"));
            }
            finally
            {
                servis.Durdur();
            }
        }

        [Fact]
        public void Mobil_EIrsaliyeVeSevkiyat()
        {
            TestServis servis = Baslat();
            try
            {
                string yil = DateTime.Now.Year.ToString();
                // The serial is the prefix, the current year and a 9-digit counter that rises with
                // each request: 1, then 2.
                Assert.Equal("MOB" + yil + "000000001", ((Hashtable)JSON.JsonDecode(Ortam.Istek(6302, "M1~PUMAMOBILEIRSALIYE")))["SeriNo"]);
                Assert.Equal("MOB" + yil + "000000002", ((Hashtable)JSON.JsonDecode(Ortam.Istek(6302, "M1~PUMAMOBILEIRSALIYE")))["SeriNo"]);

                // One waybill dated 2026-03-05 with two lines for stock 1: 10 sent and −1
                // returned.
                Ortam.Exec(Firma, "INSERT INTO IrsaliyeFatura (Tip, SeriNo, Tarih, CariID, DepoID, Tutar, Aciklama, KaynakTip, KaynakID) VALUES (1, 'IRS1', '2026-03-05 10:00:00', 1, 1, 112.5, '', '', 0)");
                Ortam.Exec(Firma, "INSERT INTO EvrakKalem (EvrakID, EvrakTip, EvrakSeriNo, KalemNo, StokID, DepoID, Miktar, Fiyat, Tutar, KaynakID) VALUES (1, 'IRS', 'IRS1', 1, 1, 1, 10, 12.5, 125, 0)");
                Ortam.Exec(Firma, "INSERT INTO EvrakKalem (EvrakID, EvrakTip, EvrakSeriNo, KalemNo, StokID, DepoID, Miktar, Fiyat, Tutar, KaynakID) VALUES (1, 'IRS', 'IRS1', 2, 1, 1, -1, 12.5, -12.5, 0)");

                // "STOKURL date" lists waybills of that day, so the next day's list is empty.
                ArrayList liste = (ArrayList)JSON.JsonDecode(Ac(Ortam.Istek(6302, "M1~PUMAMOBILSEVKIYATURL: STOKURL 20260305")));
                Assert.Equal("IRS1", ((Hashtable)Assert.Single(liste))["SeriNo"]);
                Assert.Empty((ArrayList)JSON.JsonDecode(Ac(Ortam.Istek(6302, "M1~PUMAMOBILSEVKIYATURL: STOKURL 20260306"))));

                Hashtable irs = (Hashtable)JSON.JsonDecode(Ac(Ortam.Istek(6302, "M1~PUMAMOBILSEVKIYATURL: DETAYURL IRS1")));
                // The two lines come back as one item: Sevk1 10, Iade1 1 and Net1 10 − 1 = 9.
                Hashtable kalem = (Hashtable)Assert.Single((ArrayList)irs["Kalemler"]);
                Assert.Equal("K1", kalem["StokKod"]);
                Assert.Equal(10.0, Convert.ToDouble(kalem["Sevk1"]));
                Assert.Equal(1.0, Convert.ToDouble(kalem["Iade1"]));
                Assert.Equal(9.0, Convert.ToDouble(kalem["Net1"]));
                // An unknown serial number answers DISCONNECT.
                Assert.Equal("DISCONNECT", Ortam.Istek(6302, "M1~PUMAMOBILSEVKIYATURL: DETAYURL YOK"));
            }
            finally
            {
                servis.Durdur();
            }
        }
        /// <summary>
        /// Numbers are written with InvariantCulture so 0.5 keeps a dot on any machine culture.
        /// bayat sets the BayatStok flag.
        /// </summary>
        static string Hareket(double giris, double cikis, int bayat)
        {
            return "INSERT INTO StokHareket (Tarih, StokID, DepoID, IslemTipi, Giris, Cikis, Fiyat, CariID, EvrakSeriNo, Aciklama, KaynakTip, KaynakID, BayatStok) VALUES ('2026-03-05', 1, 1, 1, "
                + giris.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + cikis.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", 0, 0, '', '', '', 0, " + bayat + ")";
        }

        [Fact]
        public void MobilDepo_StokDurumu()
        {
            TestServis servis = Baslat();
            try
            {
                Ortam.Exec(Firma, Hareket(10, 3, 0));
                Ortam.Exec(Firma, Hareket(2, 0.5, 1));
                SubeServis.Sonuc sonuc = new SubeServis.Sonuc(Ortam.Istek(6302, "PUMAMOBILDEPO:M1~1~1"));
                Assert.True(sonuc.Tamam);
                ArrayList liste = (ArrayList)JSON.JsonDecode(sonuc.Veri);
                Assert.Equal(false, ((Hashtable)liste[0])["Bayat"]);
                // Fresh and stale stock are listed separately: 10 − 3 = 7 fresh and 2 − 0.5 = 1.5
                // stale.
                Assert.Equal(7.0, Convert.ToDouble(((Hashtable)liste[0])["Mevcut"]));
                Assert.Equal(true, ((Hashtable)liste[1])["Bayat"]);
                Assert.Equal(1.5, Convert.ToDouble(((Hashtable)liste[1])["Mevcut"]));

                Ortam.Exec(Firma, Hareket(0, 4, 0));
                liste = (ArrayList)JSON.JsonDecode(new SubeServis.Sonuc(Ortam.Istek(6302, "PUMAMOBILDEPO:M1~1~1")).Veri);
                // Another 4 out leaves 7 − 4 = 3, and ToplamCikis grows to 3 + 4 = 7.
                Assert.Equal(3.0, Convert.ToDouble(((Hashtable)liste[0])["Mevcut"]));
                Assert.Equal(7.0, Convert.ToDouble(((Hashtable)liste[0])["ToplamCikis"]));

                // An empty depot part gives ISTEK, and an unknown depot 99 gives DEPO. An
                // unparsable stock part is echoed in HataDetay.
                sonuc = new SubeServis.Sonuc(Ortam.Istek(6302, "PUMAMOBILDEPO:M1~~1"));
                Assert.False(sonuc.Tamam);
                Assert.Equal("ISTEK", sonuc.HataKod);
                Assert.Equal("DEPO", new SubeServis.Sonuc(Ortam.Istek(6302, "PUMAMOBILDEPO:M1~99~1")).HataKod);
                Assert.Equal("StokID 1\\", new SubeServis.Sonuc(Ortam.Istek(6302, "PUMAMOBILDEPO:M1~1~1\\")).HataDetay);
            }
            finally
            {
                servis.Durdur();
            }
        }
    }
}
