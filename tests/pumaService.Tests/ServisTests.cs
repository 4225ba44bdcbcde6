/*
 * Tests of the service as a whole and of its desktop client port 6830. One test checks the start
 * sequence: all five ports in Portlar open, even when the branch port 8350 is busy at first. It
 * also checks that a SistemKilit row is rewritten, the company is logged and the customer ID is
 * set. The same test then checks that stopping closes every port. The other tests register desktop
 * clients through Istemci and read the registered addresses back with a DISCONNECT request. They
 * then check removal by SERVISEXIT and by idle timeout.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using pumaSistem;
using Xunit;

namespace pumaService.Tests
{
    public class ServisTests
    {
        /// <summary>
        /// Every port the service opens; all must be open while it runs and closed after Durdur.
        /// </summary>
        static readonly int[] Portlar = { 6830, 6302, 3663, 5063, 8350 };

        /// <summary>
        /// Starts the service on a new central database and waits for its listeners.
        /// </summary>
        static TestServis Baslat(string servisCfg = "")
        {
            // servisCfg is handed to Ortam.Merkez; the idle test passes a ServisCfg setting
            // through it, and the default adds nothing.
            Ortam.Merkez(servisCfg);
            return Ortam.Servis(6830);
        }

        /// <summary>
        /// One desktop client request as a client sends it: a 12-character key, then the text
        /// encrypted with it. Returns the answer (null for none) once the service closes.
        /// </summary>
        static string Istemci(string metin)
        {
            using (TcpClient tc = new TcpClient("127.0.0.1", 6830))
            {
                NetworkStream ns = tc.GetStream();
                string anahtar = SubeServis.ID.Anahtar(12);
                NetTools.SendString(ns, anahtar + CryptoString.EncryptAES(metin, anahtar));
                string cevap = null;
                // ReceiveString throws EndOfStreamException when the service closes without
                // answering; that case returns null, which the tests use to tell no answer apart
                // from an empty answer "".
                try { cevap = NetTools.ReceiveString(ns); }
                catch (EndOfStreamException) { }
                // Reading to end of stream returns only after the service has closed the
                // connection, so each request is finished before the next one starts.
                while (ns.Read(new byte[256], 0, 256) > 0) { }
                return cevap;
            }
        }

        [Fact]
        public void Servis_PortlariniAcarVeKapatir()
        {
            Ortam.VeriTabani("PUMADB_KILIT_2026", "Firma.sql");
            // Gun 5 with an old, inactive Tarih; the check below expects the service to rewrite
            // Tarih as today minus 5 days.
            Ortam.Exec("PUMADB_KILIT_2026", "INSERT INTO SistemKilit (Gun, Tarih, Aktif) VALUES (5, '2020-01-01', 0)");
            Ortam.Merkez();
            // Clearing the log file and the customer ID first means the log and "DEMO" checks
            // below can only pass from this start.
            File.Delete(Program.strLogFile);
            Program.strMusteriID = "";
            // The branch port is taken at the first try; the start is tried again once it is free.
            TcpListener dolu = new TcpListener(IPAddress.Any, 8350);
            dolu.Start();
            TestServis servis = new TestServis();
            servis.Baslat();
            Thread.Sleep(1500);
            dolu.Stop();
            try
            {
                // Bekle polls until the retried listener has opened 8350; only then are all five
                // ports checked.
                Assert.True(Ortam.Bekle(() => Ortam.Acik(8350)));
                foreach (int port in Portlar) Assert.True(Ortam.Acik(port), "port " + port);
                using (SqlConnection scn = new SqlConnection(Ortam.Baglanti("PUMADB_KILIT_2026")))
                using (SqlCommand scmd = new SqlCommand("SELECT Tarih FROM SistemKilit", scn))
                {
                    scn.Open();
                    Assert.Equal(DateTime.Today.AddDays(-5), (DateTime)scmd.ExecuteScalar());
                }
                Thread.Sleep(1500);
                Assert.Contains("Firma : PUMADB_KILIT_2026", File.ReadAllText(Program.strLogFile));
                Assert.Equal("DEMO", Program.strMusteriID);
            }
            finally
            {
                servis.Durdur();
            }
            // After Durdur every port, including the retried 8350, must be closed again.
            foreach (int port in Portlar) Assert.False(Ortam.Acik(port), "port " + port);
        }

        [Fact]
        public void Masaustu_KayitListeCikis()
        {
            TestServis servis = Baslat();
            try
            {
                // A full six-field GIRIS request answers "", while the three-field request below
                // gets no answer at all and is not listed.
                Assert.Equal("", Istemci("10.0.0.1;P1;F1;PRG;M1;GIRIS"));
                Assert.Equal("", Istemci("10.0.0.2;P1;F1;PRG;M1;GIRIS"));
                Assert.Null(Istemci("10.0.0.3;P1;F1"));
                Assert.Null(Istemci("CRACK:0123456789ABC10.0.0.4"));
                Assert.Null(Istemci("10.0.0.4;P1;F1;PRG;M1;GIRIS"));
                // DISCONNECT answers with the registered client addresses.
                string liste = Istemci("DISCONNECT");
                Assert.Contains("10.0.0.1", liste);
                Assert.Contains("10.0.0.2", liste);
                Assert.DoesNotContain("10.0.0.3", liste);
                Assert.DoesNotContain("10.0.0.4", liste);

                Assert.Null(Istemci("10.0.0.1;P1;F1;PRG;M1;SERVISEXIT"));
                liste = Istemci("DISCONNECT");
                Assert.DoesNotContain("10.0.0.1", liste);
                Assert.Contains("10.0.0.2", liste);
            }
            finally
            {
                servis.Durdur();
            }
        }

        [Fact]
        public void Masaustu_BostakiIstemciDusurulur()
        {
            TestServis servis = Baslat("('ServisCfg', 'ClientChecklist', 1, '')");
            try
            {
                Istemci("10.0.0.9;P1;F1;PRG;M1;GIRIS");
                Assert.Contains("10.0.0.9", Istemci("DISCONNECT"));
                Thread.Sleep(4500);
                Assert.DoesNotContain("10.0.0.9", Istemci("DISCONNECT"));
            }
            finally
            {
                servis.Durdur();
            }
        }
    }
}
