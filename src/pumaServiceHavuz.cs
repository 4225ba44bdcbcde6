/*
 * Gathers pending pool documents from many record lines so they can be saved together. Each
 * document is made once through the Servis's Evrak method, under a type and a key built from date,
 * numbers, serials or depot IDs. It is then cached here, so every line with the same key adds to
 * the same document. Kaydet returns whether the Servis's Kaydet succeeded. Temizle drops the
 * Servis and empties the caches, so any later call that reaches m_objServis throws.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaEntegrasyon;
using pumaSistem;
using pumaCari;
using pumaStok;
using pumaHavuz;
using pumaMagaza;
using pumaPOS;
using pumaPersonel;

namespace pumaService
{
    public class pumaServiceHavuz
    {
        Servis m_objServis;
        Dictionary<long, StokDepo> m_dicDepo;
        Dictionary<long, CariKart> m_dicCari;
        Dictionary<string, StokTransfer> m_dicStokTransfer;
        Dictionary<string, Evrak> m_dicEvrak;
        /// <summary>
        /// Stock line tables cached by "type_key". Order documents are cached separately in
        /// m_dicEvrak, by "tip_serino".
        /// </summary>
        Dictionary<string, StokKalemTablo> m_dicKalemTablo;

        public pumaServiceHavuz(Servis servis)
        {
            m_objServis = servis;
            m_dicDepo = new Dictionary<long, StokDepo>();
            m_dicCari = new Dictionary<long, CariKart>();
            m_dicStokTransfer = new Dictionary<string, StokTransfer>();
            m_dicEvrak = new Dictionary<string, Evrak>();
            m_dicKalemTablo = new Dictionary<string, StokKalemTablo>();
        }

        public void Temizle()
        {
            m_objServis = null;
            if (m_dicDepo != null) { m_dicDepo.Clear(); }
            if (m_dicCari != null) { m_dicCari.Clear(); }
            if (m_dicStokTransfer != null) { m_dicStokTransfer.Clear(); }
            if (m_dicEvrak != null) { m_dicEvrak.Clear(); }
            if (m_dicKalemTablo != null) { m_dicKalemTablo.Clear(); }
        }

        /// <summary>
        /// The stock lines of the vehicle dispatch from depo to arac on that date and number.
        /// </summary>
        public StokKalemTablo AracSevkTablo(DateTime tarih, int sevkno, StokDepo depo, StokDepo arac)
        {
            // Dispatch number 7 from depot 3 to vehicle 12 gives the key yyyyMMdd_7_3_12, cached
            // as "AracSevk_" plus that key.
            return KalemTablo("AracSevk", tarih, tarih.ToString("yyyyMMdd") + "_" + sevkno + "_" + depo.ID + "_" + arac.ID, depo.ID, arac.ID);
        }

        public StokKalemTablo StokTransferTablo(DateTime tarih, StokDepo cikisdepo, StokDepo girisdepo)
        {
            return KalemTablo("Transfer", tarih, tarih.ToString("yyyyMMdd") + "_" + cikisdepo.ID + "_" + girisdepo.ID, cikisdepo.ID, girisdepo.ID);
        }

        /// <summary>
        /// One pool transaction per type and key (its KaynakID), from depoid to hedefdepoid.
        /// </summary>
        private StokKalemTablo KalemTablo(string tip, DateTime tarih, string anahtar, long depoid, long hedefdepoid)
        {
            // Depot IDs are set only when the document is first made. A later call with the same
            // key returns the cached table, and its depot arguments are not applied.
            if (!m_dicKalemTablo.ContainsKey(tip + "_" + anahtar))
            {
                Evrak evrak = m_objServis.Evrak(tip, tarih, anahtar);
                evrak.Havuz.DepoID = depoid;
                evrak.Havuz.HedefDepoID = hedefdepoid;
                m_dicKalemTablo[tip + "_" + anahtar] = evrak.Stok;
            }
            return m_dicKalemTablo[tip + "_" + anahtar];
        }

        /// <summary>
        /// The order of that type and serial (KaynakID tip_serino), its lines added by the caller.
        /// </summary>
        public Evrak Siparis(int tip, DateTime tarih, CariKart cari, StokDepo siparisdepo, StokDepo hedefdepo, string serino)
        {
            // The key leaves out the date and the customer. Every later call with the same type
            // and serial returns the first document unchanged, whatever date, customer or depots
            // it passes.
            string anahtar = tip + "_" + serino;
            if (!m_dicEvrak.ContainsKey(anahtar))
            {
                Evrak evrak = m_objServis.Evrak("Siparis", tarih, anahtar);
                evrak.Havuz.CariID = cari.ID;
                evrak.Havuz.DepoID = siparisdepo.ID;
                evrak.Havuz.HedefDepoID = hedefdepo.ID;
                evrak.Havuz.EvrakSeriNo = serino;
                m_dicEvrak[anahtar] = evrak;
            }
            return m_dicEvrak[anahtar];
        }

        public bool Kaydet()
        {
            // Pool documents built by earlier calls are saved only here, and only the Success flag
            // of the Servis result is passed on.
            return m_objServis.Kaydet().Success;
        }
    }
}
