/*
 * A call's outcome, holding a success flag, error code, error detail and payload, with a JSON form
 * under the keys dv, dw, dx and dy. The JSON constructor and JSON() mirror each other: JSON()
 * writes the flag as "1" or "0" and passes the payload through Hex.Comp with COMP, and the
 * constructor reads it back with DECOMP. The static factories build results directly, and
 * Entegrasyon hands them to DurumKaydet to mark the queue row.
 */
using System;
using pumaMerkez.JSON;
using pumaArac;

namespace pumaService.SubeServis
{
    public class Sonuc
    {
        private bool m_blnTamam;
        private string m_strHataKod;
        private string m_strHataDetay;
        private string m_strVeri;

        public bool Tamam
        {
            get
            {
                return m_blnTamam;
            }

            set
            {
                m_blnTamam = value;
            }
        }

        public string HataKod
        {
            get
            {
                return m_strHataKod;
            }

            set
            {
                m_strHataKod = value;
            }
        }

        public string HataDetay
        {
            get
            {
                return m_strHataDetay;
            }

            set
            {
                m_strHataDetay = value;
            }
        }

        public string Veri
        {
            get
            {
                return m_strVeri;
            }

            set
            {
                m_strVeri = value;
            }
        }

        public Sonuc(string json)
        {
            pumaMerkez.JSON.JSONPath jsp = new pumaMerkez.JSON.JSONPath(json);
            // Only "0", "False" and "false" mean failure; any other dv value, "1" or "TRUE"
            // included, counts as success.
            switch ((jsp.EvalToJSonObject("dv").getString))
            {
                case "0":
                case "False":
                case "false":
                    Tamam = false;
                    break;

                default:
                    Tamam = true;
                    break;
            }

            // Error fields are read only for a failure, so a success always has empty HataKod and
            // HataDetay.
            HataKod = ((!Tamam)) ? jsp.EvalToJSonObject("dw").getString : string.Empty;
            HataDetay = ((!Tamam)) ? jsp.EvalToJSonObject("dx").getString : string.Empty;
            Veri = Hex.Comp(jsp.EvalToJSonObject("dy").getString, Hex.Force.DECOMP);
        }

        public Sonuc(bool tamam, string hatakod, string hatadetay, string veri)
        {
            Tamam = tamam;
            HataKod = hatakod;
            HataDetay = hatadetay;
            Veri = veri;
        }

        public string JSON()
        {
            // The error texts are written as JSON strings, their quotes, backslashes and control
            // characters escaped.
            return "{\"dv\":\"{0}\",\"dw\":{1},\"dx\":{2},\"dy\":\"{3}\"}"
            .Replace("{0}", Tamam ? "1" : "0")
            .Replace("{1}", pumaSistem.JSON.JsonEncode(HataKod))
            .Replace("{2}", pumaSistem.JSON.JsonEncode(HataDetay))
            .Replace("{3}", Hex.Comp(Veri, Hex.Force.COMP));
        }

        /// <summary>
        /// A success with an optional payload and empty error fields.
        /// </summary>
        public static Sonuc Basarili(string veri = "")
        {
            return new Sonuc(true, string.Empty, string.Empty, veri);
        }

        public static Sonuc Hata(string kod, string detay = "")
        {
            return new Sonuc(false, kod, detay, string.Empty);
        }

        public static Sonuc Hata(string kod, Exception ex)
        {
            // A null exception gives an empty detail.
            return new Sonuc(false, kod, (ex != null) ? ex.Message : string.Empty, string.Empty);
        }

        public static Sonuc ResultInfo(pumaSistem.ResultInfo ri, string hatakod = "", string veri = "")
        {
            // OK is the only success; a success carries veri and empty error fields, a failure
            // carries hatakod and ri.Information but no payload.
            return new Sonuc((ri.Result == pumaSistem.ResultInfo.eResult.OK), (((!(ri.Result == pumaSistem.ResultInfo.eResult.OK)))) ? hatakod : string.Empty, (((!(ri.Result == pumaSistem.ResultInfo.eResult.OK)))) ? ri.Information : string.Empty, ((ri.Result == pumaSistem.ResultInfo.eResult.OK)) ? veri : string.Empty);
        }
    }
}
