/*
 * Maps one row of the IslemKalem table onto an object and reads, inserts, counts, deletes and
 * renumbers that row over a caller-supplied SqlConnection and optional SqlTransaction. Every field
 * starts from Init defaults. The row key is Firma, ID, KaynakTip, KaynakID, KullaniciID,
 * IslemZamani, IslemKod and KalemNo, and only the constructors can set it, apart from KalemNo.
 * AnahtarParametreleriEkle binds the first seven key values as SQL parameters, and Load, InUse,
 * Delete and KalemNo_Sirala share it, each adding its own KalemNo parameter. Every database method
 * catches its exceptions and reports them through ResultInfo or a sentinel number instead of
 * throwing.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using pumaSistem;

#endregion

namespace pumaKIOSK_DB
{
    /// <summary>
    ///     This object represents the properties and methods of a IslemKalem.
    /// </summary>
    public class IslemKalem
    {
        //
        //		Class Constructor
        //
        public IslemKalem()
        {
            // Init gives every field a value first, so no string field is null and the Trim calls
            // in Load, Save, Delete and KalemNo_Sirala do not throw on a fresh object.
            Init();
        }

        //
        //		Class Constructor
        //
        public IslemKalem(long ID, string Firma, string KaynakTip, long KaynakID, long KullaniciID,
                          DateTime IslemZamani, string IslemKod, int KalemNo)
        {
            // Init must run before the assignments below, because it resets every field, the key
            // fields included; calling it afterwards would overwrite the values passed in.
            Init();

            // Only the key fields are set here; every other field keeps its Init default (for
            // example Kur stays 1 and the text fields stay empty) until a setter or Load changes
            // it. IslemKalemList.Load builds its items through this constructor and then fills the
            // rest through setters.
            m_lngID = ID;
            m_strFirma = Firma;
            m_strKaynakTip = KaynakTip;
            m_lngKaynakID = KaynakID;
            m_lngKullaniciID = KullaniciID;
            m_dtmIslemZamani = IslemZamani;
            m_strIslemKod = IslemKod;
            m_intKalemNo = KalemNo;
        }

        //
        //		Class Constructor
        //
        public IslemKalem(SqlConnection scn, SqlTransaction trn, long ID, string Firma, string KaynakTip, long KaynakID,
                          long KullaniciID, DateTime IslemZamani, string IslemKod, int KalemNo)
        {
            // Init runs first here for the same reason as in the previous constructor: the key
            // values assigned below must survive, and Load then needs them to build its WHERE
            // clause.
            Init();

            m_lngID = ID;
            m_strFirma = Firma;
            m_strKaynakTip = KaynakTip;
            m_lngKaynakID = KaynakID;
            m_lngKullaniciID = KullaniciID;
            m_dtmIslemZamani = IslemZamani;
            m_strIslemKod = IslemKod;
            m_intKalemNo = KalemNo;

            // An empty SqlWhere makes Load match on all eight key fields. The returned ResultInfo
            // is not kept, so when no row matches or a key value is zero or blank, the object
            // keeps the constructor arguments and the Init defaults without any signal to the
            // caller.
            Load(scn, trn, "");
        }

        //
        //		Class Variable Declarations
        //
        private string m_strFirma;
        /// <summary>
        /// m_strFirma, m_lngID, m_strKaynakTip, m_lngKaynakID, m_lngKullaniciID, m_dtmIslemZamani,
        /// m_strIslemKod and m_intKalemNo together identify one row in every WHERE clause of this
        /// class; only KalemNo has a public setter.
        /// </summary>
        private long m_lngID;
        private string m_strKaynakTip;
        private long m_lngKaynakID;
        private long m_lngKullaniciID;
        /// <summary>
        /// Part of the key and compared with plain equality in SQL, so a value that differs from
        /// the stored column by any fraction of a second no longer matches the row.
        /// </summary>
        private DateTime m_dtmIslemZamani;
        private string m_strIslemKonum;
        private DateTime m_dtmIslemTarih;
        private string m_strIslemGurup;
        private string m_strIslemKod;
        private string m_strIslemIsim;
        private int m_intKalemNo;
        private string m_strIslemBarkod;
        private string m_strKalemBarkod;
        private long m_lngCariID;
        private string m_strBA;
        private long m_lngKarsiCariID;
        private long m_lngDepoID;
        private string m_strGC;
        private long m_lngKarsiDepoID;
        private long m_lngStokID;
        private bool m_blnBayatStok;
        private double m_dblMiktar1;
        private string m_strBirim1;
        private double m_dblMiktar2;
        private string m_strBirim2;
        private double m_dblDFiyat;
        private string m_strParaBirimi;
        /// <summary>
        /// Unlike the other numeric fields, Init sets this one to 1, not 0.
        /// </summary>
        private double m_dblKur;
        private double m_dblFiyat;
        private double m_dblIskontoYuzde;
        private double m_dblDIskontoTutar;
        private double m_dblIskontoTutar;
        private double m_dblKDVYuzde;
        private bool m_blnKDVDahil;
        private double m_dblDKDVTutar;
        private double m_dblKDVTutar;
        private double m_dblDTutar;
        private double m_dblTutar;
        private double m_dblToplamTutar;
        private int m_intOdemeTipi;
        private string m_strOdemeBilgi;
        private string m_strAciklama;
        private DateTime m_dtmVadeTarihi;
        private bool m_blnEntegrasyon;
        private long m_lngIslemSonucID;
        private string m_strKayitTip;
        private long m_lngKayitID;
        private long m_lngGuzergahID;
        private long m_lngMasrafMerkeziID;
        private long m_lngMasrafID;
        private int m_intMasrafGun;
        private string m_strEvrakTip;
        private DateTime m_dtmEvrakTarih;
        private string m_strEvrakSeriNo;
        private long m_lngEvrakID;
        private string m_strKod1;
        private string m_strKod2;
        private string m_strKod3;
        private string m_strKod4;
        private string m_strIslemKriter1;
        private string m_strIslemKriter2;
        private string m_strIslemKriter3;
        private string m_strIslemKriter4;
        private string m_strIslemKriter5;
        private string m_strIslemKriter6;
        private string m_strIslemKriter7;
        private string m_strIslemKriter8;
        private string m_strIslemKriter9;
        private string m_strIslemKriter10;
        private bool m_blnIslemBarkodKasa;
        private long m_lngPOSID;
        private string m_strPOSFisReferans;

        /// <summary>
        ///     VeriTabanindaki <b> Firma </b> alanini getirir
        /// </summary>
        public string Firma
        {
            // The key properties (Firma, ID, KaynakTip, KaynakID, KullaniciID, IslemZamani,
            // IslemKod) have getters only, so after construction only Load can change them, by
            // overwriting them from the row it reads.
            get { return m_strFirma; }
        }

        /// <summary>
        ///     VeriTabanindaki <b> ID </b> alanini getirir
        /// </summary>
        public long ID
        {
            get { return m_lngID; }
        }

        /// <summary>
        ///     VeriTabanindaki <b> KaynakTip </b> alanini getirir
        /// </summary>
        public string KaynakTip
        {
            get { return m_strKaynakTip; }
        }

        /// <summary>
        ///     VeriTabanindaki <b> KaynakID </b> alanini getirir
        /// </summary>
        public long KaynakID
        {
            get { return m_lngKaynakID; }
        }

        /// <summary>
        ///     VeriTabanindaki <b> KullaniciID </b> alanini getirir
        /// </summary>
        public long KullaniciID
        {
            get { return m_lngKullaniciID; }
        }

        /// <summary>
        ///     VeriTabanindaki <b> IslemZamani </b> alanini getirir
        /// </summary>
        public DateTime IslemZamani
        {
            get { return m_dtmIslemZamani; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemKonum </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemKonum
        {
            get { return m_strIslemKonum; }
            set { m_strIslemKonum = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemTarih </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public DateTime IslemTarih
        {
            get { return m_dtmIslemTarih; }
            set { m_dtmIslemTarih = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemGurup </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemGurup
        {
            get { return m_strIslemGurup; }
            set { m_strIslemGurup = value; }
        }

        /// <summary>
        ///     VeriTabanindaki <b> IslemKod </b> alanini getirir
        /// </summary>
        public string IslemKod
        {
            get { return m_strIslemKod; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemIsim </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemIsim
        {
            get { return m_strIslemIsim; }
            set { m_strIslemIsim = value; }
        }

        /// <summary>
        ///     VeriTabanindaki <b> KalemNo </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public int KalemNo
        {
            // The setter lets a caller move this object to another line number without rebuilding
            // it; the database row keeps its old KalemNo until something writes it.
            get { return m_intKalemNo; }
            set { m_intKalemNo = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemBarkod </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemBarkod
        {
            get { return m_strIslemBarkod; }
            set { m_strIslemBarkod = value; }
        }

        /// <summary>
        ///     VeriTabani <b> KalemBarkod </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string KalemBarkod
        {
            get { return m_strKalemBarkod; }
            set { m_strKalemBarkod = value; }
        }

        /// <summary>
        ///     VeriTabani <b> CariID </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public long CariID
        {
            get { return m_lngCariID; }
            set { m_lngCariID = value; }
        }

        /// <summary>
        ///     VeriTabani <b> BA </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string BA
        {
            get { return m_strBA; }
            set { m_strBA = value; }
        }

        /// <summary>
        ///     VeriTabani <b> KarsiCariID </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public long KarsiCariID
        {
            get { return m_lngKarsiCariID; }
            set { m_lngKarsiCariID = value; }
        }

        /// <summary>
        ///     VeriTabani <b> DepoID </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public long DepoID
        {
            get { return m_lngDepoID; }
            set { m_lngDepoID = value; }
        }

        /// <summary>
        ///     VeriTabani <b> GC </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string GC
        {
            get { return m_strGC; }
            set { m_strGC = value; }
        }

        /// <summary>
        ///     VeriTabani <b> KarsiDepoID </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public long KarsiDepoID
        {
            get { return m_lngKarsiDepoID; }
            set { m_lngKarsiDepoID = value; }
        }

        /// <summary>
        ///     VeriTabani <b> StokID </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public long StokID
        {
            get { return m_lngStokID; }
            set { m_lngStokID = value; }
        }

        /// <summary>
        ///     VeriTabani <b> BayatStok </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public bool BayatStok
        {
            get { return m_blnBayatStok; }
            set { m_blnBayatStok = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Miktar1 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double Miktar1
        {
            get { return m_dblMiktar1; }
            set { m_dblMiktar1 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Birim1 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string Birim1
        {
            get { return m_strBirim1; }
            set { m_strBirim1 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Miktar2 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double Miktar2
        {
            get { return m_dblMiktar2; }
            set { m_dblMiktar2 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Birim2 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string Birim2
        {
            get { return m_strBirim2; }
            set { m_strBirim2 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> DFiyat </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double DFiyat
        {
            get { return m_dblDFiyat; }
            set { m_dblDFiyat = value; }
        }

        /// <summary>
        ///     VeriTabani <b> ParaBirimi </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string ParaBirimi
        {
            get { return m_strParaBirimi; }
            set { m_strParaBirimi = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Kur </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double Kur
        {
            get { return m_dblKur; }
            set { m_dblKur = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Fiyat </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double Fiyat
        {
            get { return m_dblFiyat; }
            set { m_dblFiyat = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IskontoYuzde </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double IskontoYuzde
        {
            get { return m_dblIskontoYuzde; }
            set { m_dblIskontoYuzde = value; }
        }

        /// <summary>
        ///     VeriTabani <b> DIskontoTutar </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double DIskontoTutar
        {
            get { return m_dblDIskontoTutar; }
            set { m_dblDIskontoTutar = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IskontoTutar </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double IskontoTutar
        {
            get { return m_dblIskontoTutar; }
            set { m_dblIskontoTutar = value; }
        }

        /// <summary>
        ///     VeriTabani <b> KDVYuzde </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double KDVYuzde
        {
            get { return m_dblKDVYuzde; }
            set { m_dblKDVYuzde = value; }
        }

        /// <summary>
        ///     VeriTabani <b> KDVDahil </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public bool KDVDahil
        {
            get { return m_blnKDVDahil; }
            set { m_blnKDVDahil = value; }
        }

        /// <summary>
        ///     VeriTabani <b> DKDVTutar </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double DKDVTutar
        {
            get { return m_dblDKDVTutar; }
            set { m_dblDKDVTutar = value; }
        }

        /// <summary>
        ///     VeriTabani <b> KDVTutar </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double KDVTutar
        {
            get { return m_dblKDVTutar; }
            set { m_dblKDVTutar = value; }
        }

        /// <summary>
        ///     VeriTabani <b> DTutar </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double DTutar
        {
            get { return m_dblDTutar; }
            set { m_dblDTutar = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Tutar </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double Tutar
        {
            get { return m_dblTutar; }
            set { m_dblTutar = value; }
        }

        /// <summary>
        ///     VeriTabani <b> ToplamTutar </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public double ToplamTutar
        {
            get { return m_dblToplamTutar; }
            set { m_dblToplamTutar = value; }
        }

        /// <summary>
        ///     VeriTabani <b> OdemeTipi </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public int OdemeTipi
        {
            get { return m_intOdemeTipi; }
            set { m_intOdemeTipi = value; }
        }

        /// <summary>
        ///     VeriTabani <b> OdemeBilgi </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string OdemeBilgi
        {
            get { return m_strOdemeBilgi; }
            set { m_strOdemeBilgi = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Aciklama </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string Aciklama
        {
            get { return m_strAciklama; }
            set { m_strAciklama = value; }
        }

        /// <summary>
        ///     VeriTabani <b> VadeTarihi </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public DateTime VadeTarihi
        {
            get { return m_dtmVadeTarihi; }
            set { m_dtmVadeTarihi = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Entegrasyon </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public bool Entegrasyon
        {
            get { return m_blnEntegrasyon; }
            set { m_blnEntegrasyon = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemSonucID </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public long IslemSonucID
        {
            get { return m_lngIslemSonucID; }
            set { m_lngIslemSonucID = value; }
        }

        /// <summary>
        ///     VeriTabani <b> KayitTip </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string KayitTip
        {
            get { return m_strKayitTip; }
            set { m_strKayitTip = value; }
        }

        /// <summary>
        ///     VeriTabani <b> KayitID </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public long KayitID
        {
            get { return m_lngKayitID; }
            set { m_lngKayitID = value; }
        }

        /// <summary>
        ///     VeriTabani <b> GuzergahID </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public long GuzergahID
        {
            get { return m_lngGuzergahID; }
            set { m_lngGuzergahID = value; }
        }

        /// <summary>
        ///     VeriTabani <b> MasrafMerkeziID </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public long MasrafMerkeziID
        {
            get { return m_lngMasrafMerkeziID; }
            set { m_lngMasrafMerkeziID = value; }
        }

        /// <summary>
        ///     VeriTabani <b> MasrafID </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public long MasrafID
        {
            get { return m_lngMasrafID; }
            set { m_lngMasrafID = value; }
        }

        /// <summary>
        ///     VeriTabani <b> MasrafGun </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public int MasrafGun
        {
            get { return m_intMasrafGun; }
            set { m_intMasrafGun = value; }
        }

        /// <summary>
        ///     VeriTabani <b> EvrakTip </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string EvrakTip
        {
            get { return m_strEvrakTip; }
            set { m_strEvrakTip = value; }
        }

        /// <summary>
        ///     VeriTabani <b> EvrakTarih </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public DateTime EvrakTarih
        {
            get { return m_dtmEvrakTarih; }
            set { m_dtmEvrakTarih = value; }
        }

        /// <summary>
        ///     VeriTabani <b> EvrakSeriNo </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string EvrakSeriNo
        {
            get { return m_strEvrakSeriNo; }
            set { m_strEvrakSeriNo = value; }
        }

        /// <summary>
        ///     VeriTabani <b> EvrakID </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public long EvrakID
        {
            get { return m_lngEvrakID; }
            set { m_lngEvrakID = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Kod1 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string Kod1
        {
            get { return m_strKod1; }
            set { m_strKod1 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Kod2 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string Kod2
        {
            get { return m_strKod2; }
            set { m_strKod2 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Kod3 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string Kod3
        {
            get { return m_strKod3; }
            set { m_strKod3 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> Kod4 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string Kod4
        {
            get { return m_strKod4; }
            set { m_strKod4 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemKriter1 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemKriter1
        {
            get { return m_strIslemKriter1; }
            set { m_strIslemKriter1 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemKriter2 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemKriter2
        {
            get { return m_strIslemKriter2; }
            set { m_strIslemKriter2 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemKriter3 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemKriter3
        {
            get { return m_strIslemKriter3; }
            set { m_strIslemKriter3 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemKriter4 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemKriter4
        {
            get { return m_strIslemKriter4; }
            set { m_strIslemKriter4 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemKriter5 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemKriter5
        {
            get { return m_strIslemKriter5; }
            set { m_strIslemKriter5 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemKriter6 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemKriter6
        {
            get { return m_strIslemKriter6; }
            set { m_strIslemKriter6 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemKriter7 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemKriter7
        {
            get { return m_strIslemKriter7; }
            set { m_strIslemKriter7 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemKriter8 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemKriter8
        {
            get { return m_strIslemKriter8; }
            set { m_strIslemKriter8 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemKriter9 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemKriter9
        {
            get { return m_strIslemKriter9; }
            set { m_strIslemKriter9 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemKriter10 </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string IslemKriter10
        {
            get { return m_strIslemKriter10; }
            set { m_strIslemKriter10 = value; }
        }

        /// <summary>
        ///     VeriTabani <b> IslemBarkodKasa </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public bool IslemBarkodKasa
        {
            get { return m_blnIslemBarkodKasa; }
            set { m_blnIslemBarkodKasa = value; }
        }

        /// <summary>
        ///     VeriTabani <b> POSID </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public long POSID
        {
            get { return m_lngPOSID; }
            set { m_lngPOSID = value; }
        }

        /// <summary>
        ///     VeriTabani <b> POSFisReferans </b> alanini okuyabilir/kaydedebilir
        /// </summary>
        public string POSFisReferans
        {
            get { return m_strPOSFisReferans; }
            set { m_strPOSFisReferans = value; }
        }

        /// <summary>
        ///     <font color="#0066FF"><b>Kriter1...Kriter10</b></font> alanlarindaki parametre değerlerini birlestirip <font color="#0066FF"><b>string</b></font>
        ///     olarak döndürür
        /// </summary>
        public string Kriterler
        {
            get
            {
                // C# string concatenation treats a null operand as empty, so the result is never
                // null; with IslemKriter1 = "A", IslemKriter3 = "B" and the rest empty, the result
                // is "AB". No separator is inserted, so "A"+"BC" and "AB"+"C" give the same
                // string.
                return IslemKriter1 + IslemKriter2 + IslemKriter3 + IslemKriter4 + IslemKriter5 + IslemKriter6 +
                       IslemKriter7 + IslemKriter8 + IslemKriter9 + IslemKriter10;
            }
        }

        /// <summary>
        ///     <font color="#0066FF"><b>Kod1...Kod4</b></font> alanlarindaki degerleri birlestirip <font color="#0066FF"><b>string</b></font>
        ///     olarak döndürür
        /// </summary>
        public string Kodlar
        {
            // Joins Kod1 to Kod4 with no separator in the same way, so Kod1 = "X" and Kod2 = "Y"
            // give "XY".
            get { return Kod1 + Kod2 + Kod3 + Kod4; }
        }

        /// <summary>
        ///     This method sets the class variables equal to their default values.
        /// </summary>
        private void Init()
        {
            // Every string field becomes "" and every number 0, apart from Kur, so Save never
            // sends a null key value and the blank or zero checks in the other methods fail on any
            // key field the caller has not set.
            m_strFirma = "";
            m_lngID = 0;
            m_strKaynakTip = "";
            m_lngKaynakID = 0;
            m_lngKullaniciID = 0;
            // A default object gets the current clock time as part of its key. That time is
            // unlikely to equal a stored IslemZamani, so a key-based Load or Delete needs the real
            // value passed through a constructor.
            m_dtmIslemZamani = DateTime.Now;
            m_strIslemKonum = "";
            // IslemTarih, VadeTarihi and EvrakTarih all start as Tarih.Bugun, while IslemZamani
            // alone takes DateTime.Now.
            m_dtmIslemTarih = Tarih.Bugun;
            m_strIslemGurup = "";
            m_strIslemKod = "";
            m_strIslemIsim = "";
            m_intKalemNo = 0;
            m_strIslemBarkod = "";
            m_strKalemBarkod = "";
            m_lngCariID = 0;
            m_strBA = "";
            m_lngKarsiCariID = 0;
            m_lngDepoID = 0;
            m_strGC = "";
            m_lngKarsiDepoID = 0;
            m_lngStokID = 0;
            m_blnBayatStok = false;
            m_dblMiktar1 = 0;
            m_strBirim1 = "";
            m_dblMiktar2 = 0;
            m_strBirim2 = "";
            m_dblDFiyat = 0;
            m_strParaBirimi = "";
            m_dblKur = 1;
            m_dblFiyat = 0;
            m_dblIskontoYuzde = 0;
            m_dblDIskontoTutar = 0;
            m_dblIskontoTutar = 0;
            m_dblKDVYuzde = 0;
            m_blnKDVDahil = false;
            m_dblDKDVTutar = 0;
            m_dblKDVTutar = 0;
            m_dblDTutar = 0;
            m_dblTutar = 0;
            m_dblToplamTutar = 0;
            m_intOdemeTipi = 0;
            m_strOdemeBilgi = "";
            m_strAciklama = "";
            m_dtmVadeTarihi = Tarih.Bugun;
            m_blnEntegrasyon = false;
            m_lngIslemSonucID = 0;
            m_strKayitTip = "";
            m_lngKayitID = 0;
            m_lngGuzergahID = 0;
            m_lngMasrafMerkeziID = 0;
            m_lngMasrafID = 0;
            m_intMasrafGun = 0;
            m_strEvrakTip = "";
            m_dtmEvrakTarih = Tarih.Bugun;
            m_strEvrakSeriNo = "";
            m_lngEvrakID = 0;
            m_strKod1 = "";
            m_strKod2 = "";
            m_strKod3 = "";
            m_strKod4 = "";
            m_strIslemKriter1 = "";
            m_strIslemKriter2 = "";
            m_strIslemKriter3 = "";
            m_strIslemKriter4 = "";
            m_strIslemKriter5 = "";
            m_strIslemKriter6 = "";
            m_strIslemKriter7 = "";
            m_strIslemKriter8 = "";
            m_strIslemKriter9 = "";
            m_strIslemKriter10 = "";
            m_blnIslemBarkodKasa = false;
            m_lngPOSID = 0;
            m_strPOSFisReferans = "";
        }

        /// <summary>
        ///     KalemNo disindaki <font color="#0066FF"><b>Key</b></font> alanlarini komuta parametre olarak ekler
        /// </summary>
        /// <param name="scmd">SqlCommand</param>
        private void AnahtarParametreleriEkle(SqlCommand scmd)
        {
            // Binds seven of the eight key values. @KalemNo is left to the caller, because
            // KalemNo_Sirala needs these seven alone to select every line of one transaction and
            // then binds its own @KalemNo and @YeniKalemNo; Load, InUse and Delete add @KalemNo
            // from m_intKalemNo right after this call.
            scmd.Parameters.AddWithValue("@Firma", m_strFirma);
            scmd.Parameters.AddWithValue("@ID", m_lngID);
            scmd.Parameters.AddWithValue("@KaynakTip", m_strKaynakTip);
            scmd.Parameters.AddWithValue("@KaynakID", m_lngKaynakID);
            scmd.Parameters.AddWithValue("@KullaniciID", m_lngKullaniciID);
            scmd.Parameters.AddWithValue("@IslemZamani", m_dtmIslemZamani);
            scmd.Parameters.AddWithValue("@IslemKod", m_strIslemKod);
        }

        /// <summary>
        ///     <font color="#0066FF"><b>m_lngID</b></font> dolu ise <b>IslemKalem</b> bilgilerini doldurarak dönderir
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <param name="SqlWhere">WHERE cumlesi; bos ise Key alanlari kullanilir</param>
        /// <returns>ResultInfo</returns>
        public ResultInfo Load(SqlConnection scn, SqlTransaction trn, string SqlWhere)
        {
            // A new ResultInfo is built on every call and returned from every path, including the
            // catch, so the caller always gets bResult and, on failure, sMessage.
            ResultInfo oResult = new ResultInfo();

            try
            {
                // A blank or whitespace-only SqlWhere selects key mode. A null SqlWhere throws on
                // Trim and ends in the catch, which returns the exception message.
                bool blnAnahtar = SqlWhere.Trim() == "";
                if (blnAnahtar)
                {
                    // Key mode needs all eight key values, so a zero ID or a zero KalemNo is
                    // rejected here before any SQL is sent. A custom WHERE clause skips this check
                    // completely.
                    if (m_strFirma.Trim() == "" || m_lngID == 0 || m_strKaynakTip.Trim() == "" ||
                        m_lngKaynakID == 0 || m_lngKullaniciID == 0 ||
                        m_dtmIslemZamani == Tarih.Bos || m_strIslemKod.Trim() == "" || m_intKalemNo == 0)
                    {
                        // The message is the literal prefix followed by the full type name, so the
                        // caller gets "errDatabaseLoad" + "pumaKIOSK_DB.IslemKalem" joined with no
                        // space.
                        oResult.sMessage = "errDatabaseLoad" + GetType().ToString();
                        oResult.bResult = false;
                        return oResult;
                    }
                }

                // The column list has to stay in step with the reads below and with the INSERT in
                // Save: a column dropped here makes the matching Rows[0][name] read throw, and the
                // catch then reports it as a failed load.
                string sSql =
                    "SELECT"
                    +
                    " Firma,ID,KaynakTip,KaynakID,KullaniciID,IslemZamani,IslemKonum,IslemTarih,IslemGurup,IslemKod,IslemIsim,KalemNo,IslemBarkod,KalemBarkod,CariID,BA,KarsiCariID,DepoID,GC,KarsiDepoID,StokID,BayatStok,Miktar1,Birim1,Miktar2,Birim2,DFiyat,ParaBirimi,Kur,Fiyat,IskontoYuzde,DIskontoTutar,IskontoTutar,KDVYuzde,KDVDahil,DKDVTutar,KDVTutar,DTutar,Tutar,ToplamTutar,OdemeTipi,OdemeBilgi,Aciklama,VadeTarihi,Entegrasyon,IslemSonucID,KayitTip,KayitID,GuzergahID,MasrafMerkeziID,MasrafID,MasrafGun,EvrakTip,EvrakTarih,EvrakSeriNo,EvrakID,Kod1,Kod2,Kod3,Kod4,IslemKriter1,IslemKriter2,IslemKriter3,IslemKriter4,IslemKriter5,IslemKriter6,IslemKriter7,IslemKriter8,IslemKriter9,IslemKriter10,IslemBarkodKasa,POSID,POSFisReferans"
                    +
                    " FROM IslemKalem";
                // In key mode the WHERE clause is built with parameter names only. A
                // caller-supplied SqlWhere is appended exactly as given, so it must start with a
                // space and its own WHERE keyword, for example " WHERE ID=5".
                if (blnAnahtar)
                    SqlWhere = " WHERE Firma=@Firma AND ID=@ID AND KaynakTip=@KaynakTip" +
                               " AND KaynakID=@KaynakID AND KullaniciID=@KullaniciID" +
                               " AND IslemZamani=@IslemZamani AND IslemKod=@IslemKod" +
                               " AND KalemNo=@KalemNo";
                sSql = sSql + SqlWhere;
                // The final SQL text is stored on the result before it runs, so the statement is
                // there to inspect even when Fill throws.
                oResult.sLastSqlStatement = sSql;

                // SqlDataAdapter.Fill opens the connection when it is closed and closes it again
                // afterwards, so this path works with a closed connection as well as an open one.
                SqlDataAdapter scmd = new SqlDataAdapter(sSql, scn);
                scmd.SelectCommand.CommandTimeout = 900;
                // SqlClient refuses to run a command on a connection with a pending transaction
                // unless the command carries that transaction, so the transaction is attached
                // whenever one is given.
                if (trn != null) scmd.SelectCommand.Transaction = trn;
                // Parameters are added only in key mode; a custom SqlWhere has nothing bound, so
                // it must contain literal values and no @ names.
                if (blnAnahtar)
                {
                    AnahtarParametreleriEkle(scmd.SelectCommand);
                    scmd.SelectCommand.Parameters.AddWithValue("@KalemNo", m_intKalemNo);
                }

                DataSet ds = new DataSet();
                scmd.Fill(ds);

                // Fill normally creates one table even for an empty result; when no table appears,
                // the call falls through to the errDatabaseLoad result further down.
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is read. With a custom WHERE clause that matches
                        // several rows, which row comes first depends on the database, and the
                        // rest are ignored. DBNull.ToString() returns "", so NULL text columns
                        // become empty strings.
                        m_strFirma = ds.Tables[0].Rows[0]["Firma"].ToString();
                        // Whole-number columns pass through convert.cdbl and then a cast to long,
                        // which drops any fraction toward zero (12.7 becomes 12, -3.9 becomes -3).
                        m_lngID = (long)convert.cdbl(ds.Tables[0].Rows[0]["ID"]);
                        m_strKaynakTip = ds.Tables[0].Rows[0]["KaynakTip"].ToString();
                        m_lngKaynakID = (long)convert.cdbl(ds.Tables[0].Rows[0]["KaynakID"]);
                        m_lngKullaniciID = (long)convert.cdbl(ds.Tables[0].Rows[0]["KullaniciID"]);
                        // Convert.ToDateTime throws InvalidCastException on DBNull, so a NULL date
                        // column ends the load in the catch after some fields have already been
                        // overwritten; the same applies to the Convert.ToBoolean reads.
                        m_dtmIslemZamani = Convert.ToDateTime(ds.Tables[0].Rows[0]["IslemZamani"]);
                        m_strIslemKonum = ds.Tables[0].Rows[0]["IslemKonum"].ToString();
                        m_dtmIslemTarih = Convert.ToDateTime(ds.Tables[0].Rows[0]["IslemTarih"]);
                        m_strIslemGurup = ds.Tables[0].Rows[0]["IslemGurup"].ToString();
                        m_strIslemKod = ds.Tables[0].Rows[0]["IslemKod"].ToString();
                        m_strIslemIsim = ds.Tables[0].Rows[0]["IslemIsim"].ToString();
                        m_intKalemNo = convert.cint(ds.Tables[0].Rows[0]["KalemNo"]);
                        m_strIslemBarkod = ds.Tables[0].Rows[0]["IslemBarkod"].ToString();
                        m_strKalemBarkod = ds.Tables[0].Rows[0]["KalemBarkod"].ToString();
                        m_lngCariID = (long)convert.cdbl(ds.Tables[0].Rows[0]["CariID"]);
                        m_strBA = ds.Tables[0].Rows[0]["BA"].ToString();
                        m_lngKarsiCariID = (long)convert.cdbl(ds.Tables[0].Rows[0]["KarsiCariID"]);
                        m_lngDepoID = (long)convert.cdbl(ds.Tables[0].Rows[0]["DepoID"]);
                        m_strGC = ds.Tables[0].Rows[0]["GC"].ToString();
                        m_lngKarsiDepoID = (long)convert.cdbl(ds.Tables[0].Rows[0]["KarsiDepoID"]);
                        m_lngStokID = (long)convert.cdbl(ds.Tables[0].Rows[0]["StokID"]);
                        m_blnBayatStok = Convert.ToBoolean(ds.Tables[0].Rows[0]["BayatStok"]);
                        m_dblMiktar1 = convert.cdbl(ds.Tables[0].Rows[0]["Miktar1"]);
                        m_strBirim1 = ds.Tables[0].Rows[0]["Birim1"].ToString();
                        m_dblMiktar2 = convert.cdbl(ds.Tables[0].Rows[0]["Miktar2"]);
                        m_strBirim2 = ds.Tables[0].Rows[0]["Birim2"].ToString();
                        m_dblDFiyat = convert.cdbl(ds.Tables[0].Rows[0]["DFiyat"]);
                        m_strParaBirimi = ds.Tables[0].Rows[0]["ParaBirimi"].ToString();
                        m_dblKur = convert.cdbl(ds.Tables[0].Rows[0]["Kur"]);
                        m_dblFiyat = convert.cdbl(ds.Tables[0].Rows[0]["Fiyat"]);
                        m_dblIskontoYuzde = convert.cdbl(ds.Tables[0].Rows[0]["IskontoYuzde"]);
                        m_dblDIskontoTutar = convert.cdbl(ds.Tables[0].Rows[0]["DIskontoTutar"]);
                        m_dblIskontoTutar = convert.cdbl(ds.Tables[0].Rows[0]["IskontoTutar"]);
                        m_dblKDVYuzde = convert.cdbl(ds.Tables[0].Rows[0]["KDVYuzde"]);
                        m_blnKDVDahil = Convert.ToBoolean(ds.Tables[0].Rows[0]["KDVDahil"]);
                        m_dblDKDVTutar = convert.cdbl(ds.Tables[0].Rows[0]["DKDVTutar"]);
                        m_dblKDVTutar = convert.cdbl(ds.Tables[0].Rows[0]["KDVTutar"]);
                        m_dblDTutar = convert.cdbl(ds.Tables[0].Rows[0]["DTutar"]);
                        m_dblTutar = convert.cdbl(ds.Tables[0].Rows[0]["Tutar"]);
                        m_dblToplamTutar = convert.cdbl(ds.Tables[0].Rows[0]["ToplamTutar"]);
                        m_intOdemeTipi = convert.cint(ds.Tables[0].Rows[0]["OdemeTipi"]);
                        m_strOdemeBilgi = ds.Tables[0].Rows[0]["OdemeBilgi"].ToString();
                        m_strAciklama = ds.Tables[0].Rows[0]["Aciklama"].ToString();
                        m_dtmVadeTarihi = Convert.ToDateTime(ds.Tables[0].Rows[0]["VadeTarihi"]);
                        m_blnEntegrasyon = Convert.ToBoolean(ds.Tables[0].Rows[0]["Entegrasyon"]);
                        m_lngIslemSonucID = (long)convert.cdbl(ds.Tables[0].Rows[0]["IslemSonucID"]);
                        m_strKayitTip = ds.Tables[0].Rows[0]["KayitTip"].ToString();
                        m_lngKayitID = (long)convert.cdbl(ds.Tables[0].Rows[0]["KayitID"]);
                        m_lngGuzergahID = (long)convert.cdbl(ds.Tables[0].Rows[0]["GuzergahID"]);
                        m_lngMasrafMerkeziID = (long)convert.cdbl(ds.Tables[0].Rows[0]["MasrafMerkeziID"]);
                        m_lngMasrafID = (long)convert.cdbl(ds.Tables[0].Rows[0]["MasrafID"]);
                        m_intMasrafGun = convert.cint(ds.Tables[0].Rows[0]["MasrafGun"]);
                        m_strEvrakTip = ds.Tables[0].Rows[0]["EvrakTip"].ToString();
                        m_dtmEvrakTarih = Convert.ToDateTime(ds.Tables[0].Rows[0]["EvrakTarih"]);
                        m_strEvrakSeriNo = ds.Tables[0].Rows[0]["EvrakSeriNo"].ToString();
                        m_lngEvrakID = (long)convert.cdbl(ds.Tables[0].Rows[0]["EvrakID"]);
                        m_strKod1 = ds.Tables[0].Rows[0]["Kod1"].ToString();
                        m_strKod2 = ds.Tables[0].Rows[0]["Kod2"].ToString();
                        m_strKod3 = ds.Tables[0].Rows[0]["Kod3"].ToString();
                        m_strKod4 = ds.Tables[0].Rows[0]["Kod4"].ToString();
                        m_strIslemKriter1 = ds.Tables[0].Rows[0]["IslemKriter1"].ToString();
                        m_strIslemKriter2 = ds.Tables[0].Rows[0]["IslemKriter2"].ToString();
                        m_strIslemKriter3 = ds.Tables[0].Rows[0]["IslemKriter3"].ToString();
                        m_strIslemKriter4 = ds.Tables[0].Rows[0]["IslemKriter4"].ToString();
                        m_strIslemKriter5 = ds.Tables[0].Rows[0]["IslemKriter5"].ToString();
                        m_strIslemKriter6 = ds.Tables[0].Rows[0]["IslemKriter6"].ToString();
                        m_strIslemKriter7 = ds.Tables[0].Rows[0]["IslemKriter7"].ToString();
                        m_strIslemKriter8 = ds.Tables[0].Rows[0]["IslemKriter8"].ToString();
                        m_strIslemKriter9 = ds.Tables[0].Rows[0]["IslemKriter9"].ToString();
                        m_strIslemKriter10 = ds.Tables[0].Rows[0]["IslemKriter10"].ToString();
                        m_blnIslemBarkodKasa = Convert.ToBoolean(ds.Tables[0].Rows[0]["IslemBarkodKasa"]);
                        m_lngPOSID = (long)convert.cdbl(ds.Tables[0].Rows[0]["POSID"]);
                        m_strPOSFisReferans = ds.Tables[0].Rows[0]["POSFisReferans"].ToString();

                        // Success means exactly that a row was found and every column was copied
                        // into the fields.
                        oResult.bResult = true;
                        return oResult;
                    }
                    // An empty result set is reported as a failure with its own prefix, which lets
                    // a caller tell "no row" apart from "errDatabaseLoad" and from an exception
                    // message.
                    oResult.sMessage = "noDatabaseRow" + GetType().ToString();
                    oResult.bResult = false;
                    return oResult;
                }
                oResult.sMessage = "errDatabaseLoad" + GetType().ToString();
                oResult.bResult = false;
                return oResult;
            }
            catch (Exception oException)
            {
                // An exception in the middle of the copy leaves the fields partly overwritten by
                // the new row; the object is not rolled back to its earlier values.
                oResult.sMessage = oException.Message;
                oResult.bResult = false;
                return oResult;
            }
        }

        /// <summary>
        ///     Class'ta tanimli alanlari kullanarak <b>IslemKalem</b> bilgilerini kaydeder.
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <returns>ResultInfo</returns>
        public ResultInfo Save(SqlConnection scn, SqlTransaction trn)
        {
            ResultInfo oResult = new ResultInfo();
            // Holds a connection only when Save opens one itself, so the finally block can tell
            // its own connection apart from one the caller owns.
            SqlConnection scnYeni = null;

            try
            {
                // Save checks six key fields but not ID or KalemNo, so a line with ID 0 or KalemNo
                // 0 is inserted, even though Load, InUse and Delete reject those values.
                if (m_strFirma.Trim() == "" || m_strKaynakTip.Trim() == "" ||
                    m_lngKaynakID == 0 || m_lngKullaniciID == 0 || m_dtmIslemZamani == Tarih.Bos ||
                    m_strIslemKod.Trim() == "")
                {
                    oResult.sMessage = "errDatabaseInsert" + GetType().ToString();
                    oResult.bResult = false;
                    return oResult;
                }

                // Save only ever issues an INSERT and never an UPDATE, so saving an object whose
                // key already exists depends on the table's own constraints. The column and value
                // lists must stay in the same order.
                string sSql = "INSERT INTO IslemKalem"
                              +
                              " ( Firma,ID,KaynakTip,KaynakID,KullaniciID,IslemZamani,IslemKonum,IslemTarih,IslemGurup,IslemKod,IslemIsim,KalemNo,IslemBarkod,KalemBarkod,CariID,BA,KarsiCariID,DepoID,GC,KarsiDepoID,StokID,BayatStok,Miktar1,Birim1,Miktar2,Birim2,DFiyat,ParaBirimi,Kur,Fiyat,IskontoYuzde,DIskontoTutar,IskontoTutar,KDVYuzde,KDVDahil,DKDVTutar,KDVTutar,DTutar,Tutar,ToplamTutar,OdemeTipi,OdemeBilgi,Aciklama,VadeTarihi,Entegrasyon,IslemSonucID,KayitTip,KayitID,GuzergahID,MasrafMerkeziID,MasrafID,MasrafGun,EvrakTip,EvrakTarih,EvrakSeriNo,EvrakID,Kod1,Kod2,Kod3,Kod4,IslemKriter1,IslemKriter2,IslemKriter3,IslemKriter4,IslemKriter5,IslemKriter6,IslemKriter7,IslemKriter8,IslemKriter9,IslemKriter10,IslemBarkodKasa,POSID,POSFisReferans )"
                              + " VALUES"
                              +
                              " ( @Firma,@ID,@KaynakTip,@KaynakID,@KullaniciID,@IslemZamani,@IslemKonum,@IslemTarih,@IslemGurup,@IslemKod,@IslemIsim,@KalemNo,@IslemBarkod,@KalemBarkod,@CariID,@BA,@KarsiCariID,@DepoID,@GC,@KarsiDepoID,@StokID,@BayatStok,@Miktar1,@Birim1,@Miktar2,@Birim2,@DFiyat,@ParaBirimi,@Kur,@Fiyat,@IskontoYuzde,@DIskontoTutar,@IskontoTutar,@KDVYuzde,@KDVDahil,@DKDVTutar,@KDVTutar,@DTutar,@Tutar,@ToplamTutar,@OdemeTipi,@OdemeBilgi,@Aciklama,@VadeTarihi,@Entegrasyon,@IslemSonucID,@KayitTip,@KayitID,@GuzergahID,@MasrafMerkeziID,@MasrafID,@MasrafGun,@EvrakTip,@EvrakTarih,@EvrakSeriNo,@EvrakID,@Kod1,@Kod2,@Kod3,@Kod4,@IslemKriter1,@IslemKriter2,@IslemKriter3,@IslemKriter4,@IslemKriter5,@IslemKriter6,@IslemKriter7,@IslemKriter8,@IslemKriter9,@IslemKriter10,@IslemBarkodKasa,@POSID,@POSFisReferans )";
                oResult.sLastSqlStatement = sSql;

                // With no connection passed in, a new one comes from Baglanti.yeniScn and is
                // disposed in finally. A transaction from another connection should not be passed
                // together with a null scn.
                if (scn == null) scn = scnYeni = Baglanti.yeniScn();

                SqlCommand scmd = new SqlCommand(sSql, scn);
                scmd.CommandTimeout = 900;
                if (trn != null) scmd.Transaction = trn;

                AnahtarParametreleriEkle(scmd);
                // The ?? "" on the non-key strings keeps a null set through a property from being
                // sent as a missing parameter value. The key strings are not coalesced here
                // because the check above would already have thrown on a null Trim.
                scmd.Parameters.AddWithValue("@IslemKonum", m_strIslemKonum ?? "");
                scmd.Parameters.AddWithValue("@IslemTarih", m_dtmIslemTarih);
                scmd.Parameters.AddWithValue("@IslemGurup", m_strIslemGurup ?? "");
                scmd.Parameters.AddWithValue("@IslemIsim", m_strIslemIsim ?? "");
                // KalemNo is bound separately, because AnahtarParametreleriEkle leaves it out.
                scmd.Parameters.AddWithValue("@KalemNo", m_intKalemNo);
                scmd.Parameters.AddWithValue("@IslemBarkod", m_strIslemBarkod ?? "");
                scmd.Parameters.AddWithValue("@KalemBarkod", m_strKalemBarkod ?? "");
                scmd.Parameters.AddWithValue("@CariID", m_lngCariID);
                scmd.Parameters.AddWithValue("@BA", m_strBA ?? "");
                scmd.Parameters.AddWithValue("@KarsiCariID", m_lngKarsiCariID);
                scmd.Parameters.AddWithValue("@DepoID", m_lngDepoID);
                scmd.Parameters.AddWithValue("@GC", m_strGC ?? "");
                scmd.Parameters.AddWithValue("@KarsiDepoID", m_lngKarsiDepoID);
                scmd.Parameters.AddWithValue("@StokID", m_lngStokID);
                scmd.Parameters.AddWithValue("@BayatStok", m_blnBayatStok);
                scmd.Parameters.AddWithValue("@Miktar1", m_dblMiktar1);
                scmd.Parameters.AddWithValue("@Birim1", m_strBirim1 ?? "");
                scmd.Parameters.AddWithValue("@Miktar2", m_dblMiktar2);
                scmd.Parameters.AddWithValue("@Birim2", m_strBirim2 ?? "");
                scmd.Parameters.AddWithValue("@DFiyat", m_dblDFiyat);
                scmd.Parameters.AddWithValue("@ParaBirimi", m_strParaBirimi ?? "");
                scmd.Parameters.AddWithValue("@Kur", m_dblKur);
                scmd.Parameters.AddWithValue("@Fiyat", m_dblFiyat);
                scmd.Parameters.AddWithValue("@IskontoYuzde", m_dblIskontoYuzde);
                scmd.Parameters.AddWithValue("@DIskontoTutar", m_dblDIskontoTutar);
                scmd.Parameters.AddWithValue("@IskontoTutar", m_dblIskontoTutar);
                scmd.Parameters.AddWithValue("@KDVYuzde", m_dblKDVYuzde);
                scmd.Parameters.AddWithValue("@KDVDahil", m_blnKDVDahil);
                scmd.Parameters.AddWithValue("@DKDVTutar", m_dblDKDVTutar);
                scmd.Parameters.AddWithValue("@KDVTutar", m_dblKDVTutar);
                scmd.Parameters.AddWithValue("@DTutar", m_dblDTutar);
                scmd.Parameters.AddWithValue("@Tutar", m_dblTutar);
                scmd.Parameters.AddWithValue("@ToplamTutar", m_dblToplamTutar);
                scmd.Parameters.AddWithValue("@OdemeTipi", m_intOdemeTipi);
                scmd.Parameters.AddWithValue("@OdemeBilgi", m_strOdemeBilgi ?? "");
                scmd.Parameters.AddWithValue("@Aciklama", m_strAciklama ?? "");
                scmd.Parameters.AddWithValue("@VadeTarihi", m_dtmVadeTarihi);
                scmd.Parameters.AddWithValue("@Entegrasyon", m_blnEntegrasyon);
                scmd.Parameters.AddWithValue("@IslemSonucID", m_lngIslemSonucID);
                scmd.Parameters.AddWithValue("@KayitTip", m_strKayitTip ?? "");
                scmd.Parameters.AddWithValue("@KayitID", m_lngKayitID);
                scmd.Parameters.AddWithValue("@GuzergahID", m_lngGuzergahID);
                scmd.Parameters.AddWithValue("@MasrafMerkeziID", m_lngMasrafMerkeziID);
                scmd.Parameters.AddWithValue("@MasrafID", m_lngMasrafID);
                scmd.Parameters.AddWithValue("@MasrafGun", m_intMasrafGun);
                scmd.Parameters.AddWithValue("@EvrakTip", m_strEvrakTip ?? "");
                scmd.Parameters.AddWithValue("@EvrakTarih", m_dtmEvrakTarih);
                scmd.Parameters.AddWithValue("@EvrakSeriNo", m_strEvrakSeriNo ?? "");
                scmd.Parameters.AddWithValue("@EvrakID", m_lngEvrakID);
                scmd.Parameters.AddWithValue("@Kod1", m_strKod1 ?? "");
                scmd.Parameters.AddWithValue("@Kod2", m_strKod2 ?? "");
                scmd.Parameters.AddWithValue("@Kod3", m_strKod3 ?? "");
                scmd.Parameters.AddWithValue("@Kod4", m_strKod4 ?? "");
                scmd.Parameters.AddWithValue("@IslemKriter1", m_strIslemKriter1 ?? "");
                scmd.Parameters.AddWithValue("@IslemKriter2", m_strIslemKriter2 ?? "");
                scmd.Parameters.AddWithValue("@IslemKriter3", m_strIslemKriter3 ?? "");
                scmd.Parameters.AddWithValue("@IslemKriter4", m_strIslemKriter4 ?? "");
                scmd.Parameters.AddWithValue("@IslemKriter5", m_strIslemKriter5 ?? "");
                scmd.Parameters.AddWithValue("@IslemKriter6", m_strIslemKriter6 ?? "");
                scmd.Parameters.AddWithValue("@IslemKriter7", m_strIslemKriter7 ?? "");
                scmd.Parameters.AddWithValue("@IslemKriter8", m_strIslemKriter8 ?? "");
                scmd.Parameters.AddWithValue("@IslemKriter9", m_strIslemKriter9 ?? "");
                scmd.Parameters.AddWithValue("@IslemKriter10", m_strIslemKriter10 ?? "");
                scmd.Parameters.AddWithValue("@IslemBarkodKasa", m_blnIslemBarkodKasa);
                scmd.Parameters.AddWithValue("@POSID", m_lngPOSID);
                scmd.Parameters.AddWithValue("@POSFisReferans", m_strPOSFisReferans ?? "");

                // The insert runs through ExecuteNonQuerywithLog with Parametre.pLogKalemKayit and
                // true. Save reports success as soon as that call returns without throwing; it
                // does not look at a row count.
                scmd.ExecuteNonQuerywithLog(Parametre.pLogKalemKayit, true);

                oResult.bResult = true;
                return oResult;
            }
            catch (Exception oException)
            {
                oResult.sMessage = oException.Message;
                oResult.bResult = false;
                return oResult;
            }
            finally
            {
                // Only a connection that Save opened itself is disposed. A caller's connection
                // stays open, along with its transaction.
                if (scnYeni != null) scnYeni.Dispose();
            }
        }

        /// <summary>
        ///     Class'ta tanimli <font color="#0066FF"><b>Key</b></font> alanlarini kullanarak bu <b>IslemKalem</b>
        ///     kaydinin sayisini döndürür; hata olursa -99999 döndürür
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <returns>long</returns>
        public long InUse(SqlConnection scn, SqlTransaction trn)
        {
            try
            {
                // Counts rows that match all eight key fields. The result is normally 0 or 1, but
                // nothing here forbids larger counts.
                string sSql = "SELECT COUNT(*) FROM IslemKalem"
                              + " WHERE Firma=@Firma AND ID=@ID AND KaynakTip=@KaynakTip"
                              + " AND KaynakID=@KaynakID AND KullaniciID=@KullaniciID"
                              + " AND IslemZamani=@IslemZamani AND IslemKod=@IslemKod"
                              + " AND KalemNo=@KalemNo";

                SqlCommand scmd = new SqlCommand(sSql, scn);
                scmd.CommandTimeout = 900;
                if (trn != null) scmd.Transaction = trn;
                AnahtarParametreleriEkle(scmd);
                // Unlike Load and Delete, InUse does not check for zero or blank key values first,
                // so an empty key simply counts matching rows (usually 0).
                scmd.Parameters.AddWithValue("@KalemNo", m_intKalemNo);

                // ExecuteScalar returns the COUNT(*) value, which passes through convert.cdbl and
                // a cast to long.
                return (long)convert.cdbl(scmd.ExecuteScalar());
            }
            catch
            {
                // Any failure, whether a bad connection, a null scn or a SQL error, gives -99999,
                // which no real count can produce. Callers must test for it before treating the
                // value as a count.
                return -99999;
            }
        }

        /// <summary>
        ///     Class'ta tanimli <font color="#0066FF"><b>Key</b></font>
        ///     alanlarini kullanarak <b>IslemKalem</b> bilgilerini siler.<br />
        ///     <font color="#0066FF"><b>Transactionlarda kullanilmasi kesinlikle tavsiye edilmez</b></font>
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <returns>ResultInfo</returns>
        public ResultInfo Delete(SqlConnection scn, SqlTransaction trn)
        {
            ResultInfo oResult = new ResultInfo();

            try
            {
                // Delete needs all eight key values, the same as key-mode Load, so one call
                // removes at most the lines that match that exact key.
                if (m_strFirma.Trim() == "" || m_lngID == 0 || m_strKaynakTip.Trim() == "" ||
                    m_lngKaynakID == 0 || m_lngKullaniciID == 0 || m_dtmIslemZamani == Tarih.Bos ||
                    m_strIslemKod.Trim() == "" || m_intKalemNo == 0)
                {
                    oResult.sMessage = "errDatabaseDelete" + GetType().ToString();
                    oResult.bResult = false;
                    return oResult;
                }

                string sSql = "DELETE FROM IslemKalem"
                              + " WHERE Firma=@Firma AND ID=@ID AND KaynakTip=@KaynakTip"
                              + " AND KaynakID=@KaynakID AND KullaniciID=@KullaniciID"
                              + " AND IslemZamani=@IslemZamani AND IslemKod=@IslemKod"
                              + " AND KalemNo=@KalemNo";
                oResult.sLastSqlStatement = sSql;

                SqlCommand scmd = new SqlCommand(sSql, scn);
                scmd.CommandTimeout = 900;
                if (trn != null) scmd.Transaction = trn;
                AnahtarParametreleriEkle(scmd);
                scmd.Parameters.AddWithValue("@KalemNo", m_intKalemNo);

                // The number of affected rows is not checked, so Delete reports success even when
                // no row matched.
                scmd.ExecuteNonQuery();

                oResult.bResult = true;
                return oResult;
            }
            catch (Exception oException)
            {
                oResult.sMessage = oException.Message;
                oResult.bResult = false;
                return oResult;
            }
        }

        /// <summary>
        ///     <font color="#0066FF">KalemNo'lari <b>Sirala</b></font> / Class'ta tanimli
        ///     <font color="#0066FF"><b>Key</b></font> alanlarini kullanarak <b>IslemKalem</b> kalemlerinin
        ///     KalemNo'larini 1'den baslayarak sirayla yeniden numaralandirir.<br />
        ///     <font color="#0066FF"><b>Transactionlarda kullanilmasi kesinlikle tavsiye edilmez</b></font>
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <returns>ResultInfo</returns>
        public ResultInfo KalemNo_Sirala(SqlConnection scn, SqlTransaction trn)
        {
            ResultInfo oResult = new ResultInfo();

            try
            {
                // Only the seven transaction-level key fields are required; m_intKalemNo plays no
                // part here, because every line of the transaction gets renumbered.
                if (m_strFirma.Trim() == "" || m_strKaynakTip.Trim() == "" ||
                    m_lngKaynakID == 0 || m_lngKullaniciID == 0 ||
                    m_dtmIslemZamani == Tarih.Bos || m_strIslemKod.Trim() == "")
                {
                    oResult.sMessage = "errDatabaseSelect" + GetType().ToString();
                    oResult.bResult = false;
                    return oResult;
                }

                // The next line number to hand out, starting at 1 and rising by one for each row
                // read, whether or not that row is updated.
                int intMevcutKalem = 1;
                // Sorting by KalemNo is what makes the renumbering work: with distinct numbers,
                // each new number is at most the old one and lower than every number not yet
                // visited, so an UPDATE never lands on a number that a later row still holds.
                string sSql = "SELECT KalemNo"
                       + " FROM IslemKalem"
                       + " WHERE Firma=@Firma"
                       + " AND ID=@ID"
                       + " AND KaynakTip=@KaynakTip"
                       + " AND KaynakID=@KaynakID"
                       + " AND KullaniciID=@KullaniciID"
                       + " AND IslemZamani=@IslemZamani"
                       + " AND IslemKod=@IslemKod"
                       + " ORDER BY KalemNo";
                oResult.sLastSqlStatement = sSql;

                SqlDataAdapter scmd = new SqlDataAdapter(sSql, scn);
                scmd.SelectCommand.CommandTimeout = 900;
                if (trn != null) scmd.SelectCommand.Transaction = trn;
                // Only the seven bound key values are used, so every KalemNo of the transaction is
                // returned.
                AnahtarParametreleriEkle(scmd.SelectCommand);

                DataSet ds = new DataSet();

                // The rows are a snapshot taken before any update, so each loop pass compares the
                // KalemNo as it was originally read.
                scmd.Fill(ds);

                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Example: stored numbers 1, 3, 7. Row 1 matches counter 1 and is
                            // skipped. Row 3 is set to 2 and row 7 is set to 3, leaving 1, 2, 3.
                            int intKalemNo = convert.cint(ds.Tables[0].Rows[i]["KalemNo"]);

                            // Rows already in the right place cost no round trip; only lines after
                            // the first gap are rewritten.
                            if (intKalemNo != intMevcutKalem)
                            {
                                //Update
                                sSql = "UPDATE IslemKalem"
                                       + " SET   KalemNo = @YeniKalemNo"
                                       + " WHERE Firma=@Firma"
                                       + " AND ID=@ID"
                                       + " AND KaynakTip=@KaynakTip"
                                       + " AND KaynakID=@KaynakID"
                                       + " AND KullaniciID=@KullaniciID"
                                       + " AND IslemZamani=@IslemZamani"
                                       + " AND IslemKod=@IslemKod"
                                       + " AND KalemNo=@KalemNo";
                                oResult.sLastSqlStatement = sSql;

                                // A fresh adapter is built for each UPDATE, and only its
                                // SelectCommand is used, run directly through ExecuteNonQuery. The
                                // connection therefore has to be open already, since Fill's
                                // automatic open does not apply to that direct call.
                                scmd = new SqlDataAdapter(sSql, scn);
                                scmd.SelectCommand.CommandTimeout = 900;
                                if (trn != null) scmd.SelectCommand.Transaction = trn;
                                AnahtarParametreleriEkle(scmd.SelectCommand);
                                // @YeniKalemNo is the new number from the counter, and @KalemNo is
                                // the old number read from the snapshot, which locates the row to
                                // change.
                                scmd.SelectCommand.Parameters.AddWithValue("@YeniKalemNo", intMevcutKalem);
                                scmd.SelectCommand.Parameters.AddWithValue("@KalemNo", intKalemNo);

                                scmd.SelectCommand.ExecuteNonQuery();
                            }

                            intMevcutKalem++;
                        }

                        // Success means every out-of-place row got its UPDATE sent without an
                        // exception; the affected-row counts are not checked.
                        oResult.bResult = true;
                        return oResult;
                    }
                    // A transaction with no lines is reported as noDatabaseRow, not as a success.
                    oResult.sMessage = "noDatabaseRow" + GetType().ToString();
                    oResult.bResult = false;
                    return oResult;
                }
                oResult.sMessage = "errDatabaseSelect" + GetType().ToString();
                oResult.bResult = false;
                return oResult;
            }
            catch (Exception oException)
            {
                // An exception partway through leaves the lines already renumbered unchanged
                // unless the caller's transaction is rolled back.
                oResult.sMessage = oException.Message;
                oResult.bResult = false;
                return oResult;
            }
        }
    }
}
