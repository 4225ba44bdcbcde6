using System;
using System.Collections;

namespace pumaService.SubeServis
{
    public partial class DataIstek
    {
        #region Üyeler
        private Boolean m_blnSil;
        private Boolean m_blnStatuIletildi;
        #endregion

        #region Özellikler
        public Boolean Sil { get { return m_blnSil; } set { m_blnSil = value; } }
        public Boolean StatuIletildi { get { return m_blnStatuIletildi; } set { m_blnStatuIletildi = value; } }
        #endregion

        /// <summary>
        /// Reads the fields from the request's JSON text: its istek object when it has one, else
        /// the text's own object. Dates are DateTime.ToBinary values.
        /// </summary>
        private void Load(String json)
        {
            Hashtable ht = JSONNesne(json, "istek");
            m_strID = Tools.HTD_String(ht, "ID");
            m_dtmTarih = Tools.HTD_DateTime(ht, "Tarih", m_dtmTarih);
            m_lngSiraNo = Tools.HTD_Long(ht, "SiraNo");
            m_dtmIstekZaman = Tools.HTD_DateTime(ht, "IstekZaman", m_dtmIstekZaman);
            m_dtmSonucZaman = Tools.HTD_DateTime(ht, "SonucZaman", m_dtmSonucZaman);
            m_intSonucTamam = Tools.HTD_Int(ht, "SonucTamam");
            m_strSonucHataKod = Tools.HTD_String(ht, "SonucHataKod");
            m_strSonucHataDetay = Tools.HTD_String(ht, "SonucHataDetay");
            m_blnSil = Tools.HTD_Bool(ht, "Sil");
            m_blnStatuIletildi = Tools.HTD_Bool(ht, "StatuIletildi");
        }

        /// <summary>
        /// The object under anahtar in the JSON text, else the text's own object (empty when the
        /// text is no object).
        /// </summary>
        internal static Hashtable JSONNesne(String json, String anahtar)
        {
            Hashtable ht = (pumaSistem.JSON.JsonDecode(json) as Hashtable) ?? new Hashtable();
            return (ht[anahtar] as Hashtable) ?? ht;
        }
    }

    public partial class DataIstekCariKalem
    {
        /// <summary>
        /// Reads the line from the request's JSON text: its cari_kalem object when it has one, else
        /// the text's own object.
        /// </summary>
        public DataIstekCariKalem(String json)
        {
            Init();
            Hashtable ht = DataIstek.JSONNesne(json, "cari_kalem");
            m_strIstekID = Tools.HTD_String(ht, "IstekID");
            m_intKalemNo = Tools.HTD_Int(ht, "KalemNo");
            m_lngKasaBankaID = Tools.HTD_Long(ht, "KasaBankaID");
            m_strKasaBanka = Tools.HTD_String(ht, "KasaBanka");
            m_dblTutar = Tools.HTD_Double(ht, "Tutar");
            m_intOdemeTip = Tools.HTD_Int(ht, "OdemeTip");
            m_strOdemeBilgi = Tools.HTD_String(ht, "OdemeBilgi");
            m_strAciklama = Tools.HTD_String(ht, "Aciklama");
            m_strKodlar = Tools.HTD_String(ht, "Kodlar");
        }

        private void Load(String SqlWhere)
        {
        }
    }
}
