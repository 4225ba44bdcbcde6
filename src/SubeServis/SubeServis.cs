/*
 * Holds a branch service request record and the cash or bank line items attached to a request,
 * along with a list type that finds a line by its request and line number. Each type resets its
 * fields in a private Init before loading, so string fields start empty and times at the current
 * moment instead of null or default.
 */
using pumaSistem;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace pumaService.SubeServis
{
    /// <summary>
    /// DataIstek
    /// </summary>
    public partial class DataIstek
    {
        #region Üyeler
        private String m_strID;
        private DateTime m_dtmTarih;
        private Int64 m_lngSiraNo;
        private DateTime m_dtmIstekZaman;
        private DateTime m_dtmSonucZaman;
        private Int32 m_intSonucTamam;
        private String m_strSonucHataKod;
        private String m_strSonucHataDetay;
        #endregion

        #region Özellikler
        /// <summary>
        /// ID is read-only to callers.
        /// </summary>
        public String ID { get { return m_strID; } }
        public DateTime Tarih { get { return m_dtmTarih; } set { m_dtmTarih = value; } }
        public Int64 SiraNo { get { return m_lngSiraNo; } set { m_lngSiraNo = value; } }
        public DateTime IstekZaman { get { return m_dtmIstekZaman; } set { m_dtmIstekZaman = value; } }
        public DateTime SonucZaman { get { return m_dtmSonucZaman; } set { m_dtmSonucZaman = value; } }
        public Int32 SonucTamam { get { return m_intSonucTamam; } set { m_intSonucTamam = value; } }
        public String SonucHataKod { get { return m_strSonucHataKod; } set { m_strSonucHataKod = value; } }
        public String SonucHataDetay { get { return m_strSonucHataDetay; } set { m_strSonucHataDetay = value; } }
        #endregion

        #region İşlemler
        /// <summary>
        /// A fresh request has SiraNo 0, SonucTamam 0 and request and result times equal to the
        /// moment of construction.
        /// </summary>
        private void Init() {
            m_strID = "";
            m_dtmTarih = DateTime.Now;
            m_lngSiraNo = 0;
            m_dtmIstekZaman = DateTime.Now;
            m_dtmSonucZaman = DateTime.Now;
            m_intSonucTamam = 0;
            m_strSonucHataKod = "";
            m_strSonucHataDetay = "";
        }

        public DataIstek() { 
            Init();
        }
        /// <summary>
        /// Init runs first, so Load is given the JSON text on a reset object.
        /// </summary>
        public DataIstek(String json) {
			Init();
			Load(json);
        }

        #endregion

    }

    /// <summary>
    /// DataIstekCariKalem
    /// </summary>
    public partial class DataIstekCariKalem
    {
        #region Üyeler
        private String m_strIstekID;
        private Int32 m_intKalemNo;
        private Int64 m_lngKasaBankaID;
        private String m_strKasaBanka;
        private Double m_dblTutar;
        private Int32 m_intOdemeTip;
        private String m_strOdemeBilgi;
        private String m_strAciklama;
        private String m_strKodlar;
        #endregion

        #region Özellikler
        /// <summary>
        /// IstekID and KalemNo are read-only: together they are the key the list's IndexOf and
        /// indexer match on.
        /// </summary>
        public String IstekID { get { return m_strIstekID; } }
        public Int32 KalemNo { get { return m_intKalemNo; } }
        public Int64 KasaBankaID { get { return m_lngKasaBankaID; } set { m_lngKasaBankaID = value; } }
        public String KasaBanka { get { return m_strKasaBanka; } set { m_strKasaBanka = value; } }
        public Double Tutar { get { return m_dblTutar; } set { m_dblTutar = value; } }
        public Int32 OdemeTip { get { return m_intOdemeTip; } set { m_intOdemeTip = value; } }
        public String OdemeBilgi { get { return m_strOdemeBilgi; } set { m_strOdemeBilgi = value; } }
        public String Aciklama { get { return m_strAciklama; } set { m_strAciklama = value; } }
        public String Kodlar { get { return m_strKodlar; } set { m_strKodlar = value; } }

        #endregion

        #region İşlemler
        private void Init() {
            m_strIstekID = "";
            m_intKalemNo = 0;
            m_lngKasaBankaID = 0;
            m_strKasaBanka = "";
            m_dblTutar = 0;
            m_intOdemeTip = 0;
            m_strOdemeBilgi = "";
            m_strAciklama = "";
            m_strKodlar = "";
        }

        public DataIstekCariKalem() { 
            Init();
        }
        /// <summary>
        /// Builds the filter from the key; for IstekID A1 and KalemNo 3 it is IstekID= followed by
        /// A1 as formatted by Quoted, then and KalemNo=3.
        /// </summary>
        public DataIstekCariKalem(String IstekID, Int32 KalemNo) {
			Init();
			Load("IstekID=" + IstekID.Quoted()
			+ " and KalemNo=" + KalemNo.ToString() 
                + "");
        }

        #endregion

    }

    /// <summary>
    /// DataIstekCariKalemList
    /// </summary>
    public class DataIstekCariKalemList : List<DataIstekCariKalem>
    {
        #region İşlemler
        public void Init() {
        }
        /// <summary>
        /// Linear scan that returns the first item matching both key parts, or -1; with duplicate
        /// keys later ones are never found.
        /// </summary>
        public int IndexOf(String IstekID, Int32 KalemNo) {
			int intI;

			for(intI = 0; intI < this.Count; intI ++) {
				if(this[intI].IstekID == IstekID 
                && this[intI].KalemNo == KalemNo) return intI;
			}

			return -1;
        }
        #endregion

        #region İndexser
        /// <summary>
        /// Returns null for an absent key; a found key costs two scans, since IndexOf runs once to
        /// test and once to fetch.
        /// </summary>
        public virtual DataIstekCariKalem this[String IstekID, Int32 KalemNo] {
             get {
                if(IndexOf(IstekID, KalemNo) > -1) return this[IndexOf(IstekID, KalemNo)];
                return null;
             }
         }

        #endregion
    }
}
