/*
 * One stock line of a request, filled field by field by Istek.StokKalemOku from JSON keys of the
 * same names. IstekID and KalemNo identify the line and only the constructor sets them; every
 * other value can be set freely. Entegrasyon.SKT turns each matching line into pool stock rows
 * from StokID, StokKod, Miktar1, Iade1, Fiyat and Aciklama.
 */
namespace pumaService.SubeServis
{
    public class DataIstekStokKalem
    {
        /// <summary>
        /// Ties the line to its request; Entegrasyon.SKT skips lines whose IstekID differs from the
        /// request being posted.
        /// </summary>
        private string m_strIstekID;
        /// <summary>
        /// Numbers lines within a request; with IstekID it forms the key DataIstekStokKalemList
        /// searches on.
        /// </summary>
        private int m_intKalemNo;
        private string m_strBarkod;
        /// <summary>
        /// StokID and StokKod are two ways to name the stock: Entegrasyon.SKT takes StokID when it
        /// is above 0, otherwise looks the stock up by StokKod, and uses the ID of a new empty
        /// StokKarti when the code is not found.
        /// </summary>
        private long m_lngStokID;
        private string m_strStokKod;
        private string m_strStokIsim;
        /// <summary>
        /// Set true only from the JSON texts "1" or "true" in any letter case, like the other
        /// flags.
        /// </summary>
        private bool m_blnBayat;
        /// <summary>
        /// Miktar1 and Iade1 are separate amounts: a nonzero Miktar1 becomes a normal stock row and
        /// a nonzero Iade1 a return row, so Miktar1 5 with Iade1 2 yields two rows, and both 0
        /// yields none.
        /// </summary>
        private double m_dblMiktar1;
        private double m_dblIade1;
        private string m_strBirim1;
        /// <summary>
        /// Miktar2, Iade2 and Birim2 are read from the JSON the same way as their first-unit
        /// counterparts.
        /// </summary>
        private double m_dblMiktar2;
        private double m_dblIade2;
        private string m_strBirim2;
        private bool m_blnHesapBirim2;
        /// <summary>
        /// Passed to both the normal and the return row built from this line.
        /// </summary>
        private double m_dblFiyat;
        /// <summary>
        /// KDVDahil, KDVYuzde, the two Iskonto values and Tutar arrive as given in the JSON;
        /// nothing in these types computes one from another.
        /// </summary>
        private bool m_blnKDVDahil;
        private double m_dblKDVYuzde;
        private double m_dblIskontoYuzde;
        private double m_dblIskontoTutar;
        private double m_dblTutar;
        /// <summary>
        /// Goes with each pool row made from the line.
        /// </summary>
        private string m_strAciklama;
        private string m_strMarka;
        private string m_strKodlar;
        private string m_strKriterler;

        /// <summary>
        /// Read-only, so a line's identity cannot change while it sits in a list searched by it.
        /// </summary>
        public string IstekID
        {
            get
            {
                return this.m_strIstekID;
            }
        }

        public int KalemNo
        {
            get
            {
                return this.m_intKalemNo;
            }
        }

        public string Barkod
        {
            get
            {
                return this.m_strBarkod;
            }

            set
            {
                this.m_strBarkod = value;
            }
        }

        /// <summary>
        /// 0 means the stock is not given by ID; Istek.StokKalemOku also yields 0 when StokID is
        /// missing or not an integer.
        /// </summary>
        public long StokID
        {
            get
            {
                return this.m_lngStokID;
            }

            set
            {
                this.m_lngStokID = value;
            }
        }

        public string StokKod
        {
            get
            {
                return this.m_strStokKod;
            }

            set
            {
                this.m_strStokKod = value;
            }
        }

        public string StokIsim
        {
            get
            {
                return this.m_strStokIsim;
            }

            set
            {
                this.m_strStokIsim = value;
            }
        }

        public bool Bayat
        {
            get
            {
                return this.m_blnBayat;
            }

            set
            {
                this.m_blnBayat = value;
            }
        }

        /// <summary>
        /// Parsed with the invariant culture, so "2.5" is 2.5 on any machine; a missing or
        /// unreadable value is 0.
        /// </summary>
        public double Miktar1
        {
            get
            {
                return this.m_dblMiktar1;
            }

            set
            {
                this.m_dblMiktar1 = value;
            }
        }

        public double Iade1
        {
            get
            {
                return this.m_dblIade1;
            }

            set
            {
                this.m_dblIade1 = value;
            }
        }

        public string Birim1
        {
            get
            {
                return this.m_strBirim1;
            }

            set
            {
                this.m_strBirim1 = value;
            }
        }

        public double Miktar2
        {
            get
            {
                return this.m_dblMiktar2;
            }

            set
            {
                this.m_dblMiktar2 = value;
            }
        }

        public double Iade2
        {
            get
            {
                return this.m_dblIade2;
            }

            set
            {
                this.m_dblIade2 = value;
            }
        }

        public string Birim2
        {
            get
            {
                return this.m_strBirim2;
            }

            set
            {
                this.m_strBirim2 = value;
            }
        }

        public bool HesapBirim2
        {
            get
            {
                return this.m_blnHesapBirim2;
            }

            set
            {
                this.m_blnHesapBirim2 = value;
            }
        }

        public double Fiyat
        {
            get
            {
                return this.m_dblFiyat;
            }

            set
            {
                this.m_dblFiyat = value;
            }
        }

        public bool KDVDahil
        {
            get
            {
                return this.m_blnKDVDahil;
            }

            set
            {
                this.m_blnKDVDahil = value;
            }
        }

        public double KDVYuzde
        {
            get
            {
                return this.m_dblKDVYuzde;
            }

            set
            {
                this.m_dblKDVYuzde = value;
            }
        }

        public double IskontoYuzde
        {
            get
            {
                return this.m_dblIskontoYuzde;
            }

            set
            {
                this.m_dblIskontoYuzde = value;
            }
        }

        public double IskontoTutar
        {
            get
            {
                return this.m_dblIskontoTutar;
            }

            set
            {
                this.m_dblIskontoTutar = value;
            }
        }

        public double Tutar
        {
            get
            {
                return this.m_dblTutar;
            }

            set
            {
                this.m_dblTutar = value;
            }
        }

        public string Aciklama
        {
            get
            {
                return this.m_strAciklama;
            }

            set
            {
                this.m_strAciklama = value;
            }
        }

        public string Marka
        {
            get
            {
                return this.m_strMarka;
            }

            set
            {
                this.m_strMarka = value;
            }
        }

        public string Kodlar
        {
            get
            {
                return this.m_strKodlar;
            }

            set
            {
                this.m_strKodlar = value;
            }
        }

        public string Kriterler
        {
            get
            {
                return this.m_strKriterler;
            }

            set
            {
                this.m_strKriterler = value;
            }
        }

        /// <summary>
        /// Sets every string to empty and every number and flag to zero or false, so a line made
        /// without JSON still has defined values.
        /// </summary>
        private void Init()
        {
            this.m_strIstekID = string.Empty;
            this.m_intKalemNo = 0;
            this.m_strBarkod = string.Empty;
            this.m_lngStokID = 0L;
            this.m_strStokKod = string.Empty;
            this.m_strStokIsim = string.Empty;
            this.m_blnBayat = false;
            this.m_dblMiktar1 = 0;
            this.m_dblIade1 = 0;
            this.m_strBirim1 = string.Empty;
            this.m_dblMiktar2 = 0;
            this.m_dblIade2 = 0;
            this.m_strBirim2 = string.Empty;
            this.m_blnHesapBirim2 = false;
            this.m_dblFiyat = 0;
            this.m_blnKDVDahil = false;
            this.m_dblKDVYuzde = 0;
            this.m_dblIskontoYuzde = 0;
            this.m_dblIskontoTutar = 0;
            this.m_dblTutar = 0;
            this.m_strAciklama = string.Empty;
            this.m_strMarka = string.Empty;
            this.m_strKodlar = string.Empty;
            this.m_strKriterler = string.Empty;
        }

        public DataIstekStokKalem()
        {
            this.Init();
        }

        /// <summary>
        /// The constructor Istek.StokKalemOku uses; Init runs first so the other fields start empty
        /// or zero before being set.
        /// </summary>
        public DataIstekStokKalem(string IstekID, int KalemNo)
        {
            this.Init();
            this.m_strIstekID = IstekID;
            this.m_intKalemNo = KalemNo;
        }
    }
}
