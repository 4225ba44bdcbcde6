/*
 * Runs the pool integration on a timer for every firm database. The constructor and Yenile build,
 * for each firm, a list of Item entries from HavuzParametre, each holding a record type and a
 * period. Uygula walks every firm, and UygulaFirma runs each Item whose Hazir check passes.
 * UygulaItem loads that type's pending HavuzIslem rows and passes each one to Entegrasyon.Entegre
 * inside its own transaction. The Suruyor and SonIslem fields on each Item carry the scheduling
 * state between these calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using pumaHavuz;
using pumaSistem;

namespace pumaService
{
    /// <summary>
    /// Havuz Entegrasyon servisleri için kullanılan metodlar
    /// </summary>
    public class HavuzEntegrasyon
    {
        /// <summary>
        /// XML Koru
        /// </summary>
        public bool XMLKoru;

        /// <summary>
        /// Firma veritabanı başına, havuz kayıt tiplerinin Item listesi (HavuzParametre tablosundan).
        /// </summary>
        private Dictionary<string, List<Item>> m_dicItem;

        /// <summary>
        /// HavuzEntegrasyon Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HavuzEntegrasyon()
        {
            m_dicItem = new Dictionary<string, List<Item>>();
            // The dictionary must exist before Yenile, because Yenile clears it first.
            Yenile();
        }

        /// <summary>
        /// Havuzu yeniden incele
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Yenile()
        {
            // Reloading replaces every Item, so SonIslem falls back to its default value and each
            // type becomes ready again at once.
            m_dicItem.Clear();
            foreach (string strFirma in Program.FirmaListe())
            {
                List<Item> lstItem = new List<Item>();
                try
                {
                    using (SqlConnection scn = new SqlConnection(Program.FirmaConStr(strFirma)))
                    {
                        scn.Open();
                        using (SqlCommand scmd = VeriKayit.Komut(scn, null, "select KayitTip, Periyod from HavuzParametre"))
                        using (SqlDataReader enm = scmd.ExecuteReader())
                        {
                            while (enm.Read()) lstItem.Add(new Item(enm.GetString(0), convert.cint(enm[1])));
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // Only a SqlException is caught here; the firm still gets an entry, which may
                    // be empty or partly filled, so UygulaFirma can still index it.
                    Program.LogHataEx("HavuzEntegrasyon " + strFirma, ex);
                }
                m_dicItem[strFirma] = lstItem;
            }
        }

        /// <summary>
        /// bütün firmaları kontrol et ve entegre et
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Uygula()
        {
            foreach (string strFirma in m_dicItem.Keys)
            {
                UygulaFirma(strFirma);
            }
        }

        /// <summary>
        /// firmayı entegre et
        /// </summary>
        /// <param name="firmadb">Firma database</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UygulaFirma(string firmadb)
        {
            // The indexer throws for a firm that Yenile did not load.
            foreach (Item item in m_dicItem[firmadb])
            {
                if (item.Hazir()) UygulaItem(firmadb, item);
            }
        }

        /// <summary>
        /// İlgili Item'i Entegre Et
        /// </summary>
        /// <param name="firmadb">Firma database</param>
        /// <param name="item">Item Bilgisi</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UygulaItem(string firmadb, Item item)
        {
            // This flag makes Hazir return false while this item is running. The catch below traps
            // every exception, so the reset at the end is always reached.
            item.Suruyor = true;
            try
            {
                using (SqlConnection scn = new SqlConnection(Program.FirmaConStr(firmadb)))
                {
                    scn.Open();
                    HavuzIslemList lstHavuz = new HavuzIslemList();
                    // The query takes rows not yet integrated (Durum 0) and cancelled rows that
                    // were already integrated, in ID order.
                    lstHavuz.Load(scn, null, "Tip=@p0 and (Durum=0 or (Iptal=1 and Durum=1))", "ID", item.KayitTip);
                    foreach (HavuzIslem havuz in lstHavuz)
                    {
                        // Each row gets its own transaction, so one failure rolls back only that
                        // row's stock, account and document records.
                        SqlTransaction trn = scn.BeginTransaction();
                        ResultInfo objSonuc;
                        try
                        {
                            havuz.KalemYukle(scn, trn);
                            // After a successful run, Entegre marks the row Durum 1, or deletes it
                            // when cancelled, so the row no longer matches the query above.
                            objSonuc = Entegrasyon.Entegre(scn, trn, havuz, havuz.Iptal);
                        }
                        catch (Exception ex)
                        {
                            // Exceptions become an ordinary failure, so the row is still rolled
                            // back and marked.
                            objSonuc = new ResultInfo(false, ex.Message, null);
                        }
                        if (objSonuc.Success)
                        {
                            trn.Commit();
                            continue;
                        }
                        // The rollback must come first, because the status update below runs with
                        // no transaction on this same connection.
                        trn.Rollback();
                        // A failed new row gets Durum 2 and leaves the query. A failed
                        // cancellation keeps Durum 1, so it is retried on every period.
                        VeriKayit.Calistir(scn, null, "update HavuzIslem set Durum=@p3, Hata=@p0, EntegreZamani=@p1 where ID=@p2", objSonuc.Information, DateTime.Now, havuz.ID, havuz.Iptal ? 1 : 2);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.LogHataEx("HavuzEntegrasyon " + firmadb + " " + item.KayitTip, ex);
            }
            // This is set even after an error, so a failing firm waits a full period before the
            // next try.
            item.SonIslem = DateTime.Now;
            item.Suruyor = false;
        }

        /// <summary>
        /// Entegrasyon item sınıfı
        /// </summary>
        public class Item
        {
            /// <summary>
            /// Kayıt Türü
            /// </summary>
            public string KayitTip;
            
            /// <summary>
            /// Periyod Bilgisi
            /// </summary>
            public int Periyod;
            
            /// <summary>
            /// Suruyor Bilgisi
            /// </summary>
            public bool Suruyor;
            
            /// <summary>
            /// Son İşlem
            /// </summary>
            public DateTime SonIslem;

            /// <summary>
            /// Item Constructor
            /// </summary>
            /// <param name="kayittip">Kayıt Tipi</param>
            /// <param name="periyod">Periyod Bilgisi</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Item(string kayittip, int periyod)
            {
                KayitTip = kayittip;
                // Periyod is counted in seconds by Hazir. For example, with Periyod 60 and the
                // last run at 10:00:00, the item is not ready at 10:00:45 and is ready at
                // 10:01:00. A value of 0 or less makes the item ready whenever it is not running.
                Periyod = periyod;
            }

            /// <summary>
            /// item hazır mı
            /// </summary>
            /// <returns>hazır durumu</returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool Hazir()
            {
                // Hazır: çalışmıyor ve son işlemden bu yana Periyod (saniye) geçmiş.
                return !Suruyor && (DateTime.Now - SonIslem).TotalSeconds >= Periyod;
            }
        }

    }
}
