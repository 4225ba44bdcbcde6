/*
 * Tests of the branch port 8350. A branch sends a JSON request with its branch code, a request ID
 * and time, parameters, stock lines and an account line. The service checks the branch against
 * ServisFirmaBaglanti, stores the request once in the central ServisEntegrasyon queue, and later
 * writes it into the company's pool tables. Baslat seeds both databases and captures the private
 * listener thread, so the last test can check that Durdur ends it. The other tests cover the
 * normal path with a repeated request and each error code sent back to the branch.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Xunit;

namespace pumaService.Tests
{
    public class SubeTests
    {
        /// <summary>
        /// Set by every Baslat from the service's thrListenSube field, so it always holds the
        /// thread of the latest started service.
        /// </summary>
        static Thread Dinleyici;

        const string Firma = "PUMADB_SUBE_2026";

        /// <summary>
        /// A central database with branch S01 linked to a company with a customer, a cash account,
        /// a depot and a stock card; the service started on it.
        /// </summary>
        static TestServis Baslat()
        {
            Ortam.Merkez();
            // Prefix 'PUMADB_SUBE_' and year 2026 together give the company name in Firma,
            // PUMADB_SUBE_2026; this is the row S01 requests are checked against.
            Ortam.Exec("pumaDataMerkez", "INSERT INTO ServisFirmaBaglanti (Tip, Kod, Firma, FirmaYil) VALUES (100, 'S01', 'PUMADB_SUBE_', 2026)");
            // The pool checks below expect C001 as CariID 1, KASA as 2, and D01 and S001 as ID 1,
            // following insertion order.
            Ortam.Firma(Firma, "INSERT INTO CariKart (Kod, Isim) VALUES ('C001', 'Musteri'), ('KASA', 'Kasa')",
                "INSERT INTO StokDepo (Kod, Isim) VALUES ('D01', 'Depo')",
                "INSERT INTO StokKarti (Kod, Isim) VALUES ('S001', 'Stok')");
            TestServis servis = Ortam.Servis(8350);
            // The port's listener thread, taken before any request reaches it.
            Dinleyici = (Thread)typeof(pumaService).GetField("thrListenSube", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(servis);
            return servis;
        }

        /// <summary>
        /// One branch request: a stock line (array) and an account line (single object).
        /// </summary>
        static string Istek(string sube, string id)
        {
            // Written with single quotes that are all replaced by double quotes at the end, so no
            // value may contain one; Tarih is 2026-12-01 10:00 in DateTime.ToBinary form, and an
            // empty sube or id leaves that field empty.
            return ("{'sube_status':{'sube_kod':'" + sube + "'},'istek':{'ID':'" + id + "','Tarih':" + new DateTime(2026, 12, 1, 10, 0, 0).ToBinary() + ",'SiraNo':1},"
                + "'params':[{'IstekID':'" + id + "','Kod':'Tip','SiraNo':0,'Deger':'Sevkiyat'},{'IstekID':'" + id + "','Kod':'Cari','SiraNo':0,'Deger':'C001'},{'IstekID':'" + id + "','Kod':'Depo','SiraNo':0,'Deger':'D01'}],"
                + "'stok_kalem':[{'IstekID':'" + id + "','KalemNo':1,'StokKod':'S001','Miktar1':2,'Fiyat':10}],"
                + "'cari_kalem':{'IstekID':'" + id + "','KalemNo':1,'KasaBankaID':2,'Tutar':20,'OdemeTip':1}}").Replace('\'', '"');
        }

        /// <summary>
        /// The first row's values, joined by ';'.
        /// </summary>
        static string Deger(string db, string sql)
        {
            // Returns null when the query gives no row.
            List<string> satirlar = Ortam.Satirlar(db, sql, ";");
            return satirlar.Count > 0 ? satirlar[0] : null;
        }

        [Fact]
        public void Sube_IstekKuyrukVeHavuz()
        {
            TestServis servis = Baslat();
            try
            {
                Assert.StartsWith("{\"dv\":\"1\"", Ortam.Istek(8350, Istek("S01", "I1")));
                // The same request again, inside a reply envelope: still one row.
                Assert.StartsWith("{\"dv\":\"1\"", Ortam.Istek(8350, new SubeServis.Sonuc(true, "", "", Istek("S01", "I1")).JSON()));
                // The queue key carries the request time as 20261201100000 and the request ID I1.
                Assert.Equal("1", Deger("pumaDataMerkez", "SELECT COUNT(*) FROM ServisEntegrasyon WHERE VeriTabani='" + Firma + "' AND Yer='SubeISU_1_20261201100000_I1'"));

                // Waits until no queued row is still at Entegrasyon 0, so the pool rows below have
                // been written.
                Ortam.Bekle("SELECT count(*) FROM ServisEntegrasyon WHERE Entegrasyon=0", 0);
                Assert.Equal(((int)pumaMerkez.ServisEntegrasyon.Entegrasyon.Tamam).ToString(), Deger("pumaDataMerkez", "SELECT Entegrasyon FROM ServisEntegrasyon"));
                Assert.Equal("Sevkiyat;1;1", Deger(Firma, "SELECT Tip, CariID, DepoID FROM HavuzIslem WHERE Kaynak='SUBE' AND KaynakID='SubeISU_1_20261201100000_I1'"));
                // Miktar 2 at Fiyat 10 gives Tutar 20.
                Assert.Equal("1;1;2;20", Deger(Firma, "SELECT StokID, DepoID, Miktar, Tutar FROM HavuzStok WHERE HavuzID=1"));
                // The account line's KasaBankaID 2 becomes CariID 2, the KASA row; its OdemeTip 1
                // is stored as OdemeTipi.
                Assert.Equal("2;1;20", Deger(Firma, "SELECT CariID, OdemeTipi, Tutar FROM HavuzCari WHERE HavuzID=1"));
            }
            finally
            {
                servis.Durdur();
            }
        }

        [Fact]
        public void Sube_HataYollari()
        {
            TestServis servis = Baslat();
            try
            {
                // An empty branch code, an empty request ID and an unknown branch S99 each get
                // their own dw error, and none adds a queue row.
                Assert.Contains("\"dw\":\"NOT BRANCH NO\"", Ortam.Istek(8350, Istek("", "I2")));
                Assert.Contains("\"dw\":\"NOT STATE ID\"", Ortam.Istek(8350, Istek("S01", "")));
                Assert.Contains("\"dw\":\"ERROR #B000002\"", Ortam.Istek(8350, Istek("S99", "I3")));
                Assert.Equal("0", Deger("pumaDataMerkez", "SELECT COUNT(*) FROM ServisEntegrasyon"));
                // The queue can be read but not written: the branch is told so.
                Ortam.Exec("pumaDataMerkez", "ALTER TABLE ServisEntegrasyon RENAME TO Kuyruk; CREATE VIEW ServisEntegrasyon AS SELECT * FROM Kuyruk");
                // A request from a known branch that passes every check but cannot be queued gets
                // B000003.
                Assert.Contains("\"dw\":\"ERROR #B000003\"", Ortam.Istek(8350, Istek("S01", "I5")));
            }
            finally
            {
                servis.Durdur();
            }
        }

        [Fact]
        public void Sube_DurunceDinleyiciBiter()
        {
            TestServis servis = Baslat();
            // One request is answered first, so the listener has served a connection before the
            // service is stopped.
            Assert.StartsWith("{\"dv\":\"1\"", Ortam.Istek(8350, Istek("S01", "I4")));
            servis.Durdur();
            // Join with a 5 s limit returns false if the listener thread is still running, which
            // fails the test.
            Assert.True(Dinleyici.Join(5000));
        }
    }
}
