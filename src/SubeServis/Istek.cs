/*
 * Turns the JSON text a branch sends into a request: the header (Tanim), its parameters, stock
 * lines and account lines, plus the branch code and a Sonuc read from the same text. The
 * constructor unwraps a Sonuc envelope, picks the array element holding sube_status, then reads
 * each section whether it comes as one object or as an array. Parameters and lines are read only
 * for a header not flagged Sil or StatuIletildi. The Prm readers look parameters up under the
 * header's ID and fall back to a caller default.
 */
using System;
using System.Globalization;
using pumaMerkez.JSON;

namespace pumaService.SubeServis
{
    public class Istek
    {
        public enum Durum : int
        {
            Yok = 0,
            /// <summary>
            /// Hata is -1 and Tamam 1, so 0 reads as Yok.
            /// </summary>
            Hata = -1,
            Tamam = 1,
        }

        private Sonuc objSonuc;
        private string strSubeKod;
        private DataIstek objIstek;
        private DataIstekParametreList lstParam;
        private DataIstekStokKalemList lstStokKalem;
        private DataIstekCariKalemList lstCariKalem;

        public Sonuc Sonuc
        {
            get
            {
                return objSonuc;
            }
        }

        public string SubeKod
        {
            get
            {
                return strSubeKod;
            }
        }

        public DataIstek Tanim
        {
            get
            {
                return objIstek;
            }
        }

        public DataIstekParametreList Params
        {
            get
            {
                return lstParam;
            }
        }

        public DataIstekStokKalemList SKT
        {
            get
            {
                return lstStokKalem;
            }
        }

        public DataIstekCariKalemList CKT
        {
            get
            {
                return lstCariKalem;
            }
        }

        public Istek(string veri)
        {
            // When the text is a Sonuc envelope with a non-empty payload, the rest of the
            // constructor works on the decoded payload instead of the envelope.
            if (((new Sonuc(veri)) != null) && ((new Sonuc(veri).Veri)) != string.Empty)
                veri = new Sonuc(veri).Veri;

            pumaMerkez.JSON.JSonObject jso = (new JSONPath(veri)).EvalToJSonObject("sube_status");
            pumaMerkez.JSON.JSonArray jsa;
            string json;
            int i;
            // Without a top-level sube_status, the text is read as an array and the first element
            // having sube_status becomes the text for everything that follows; if none has it, the
            // text stays as it was and the branch code stays empty.
            if ((jso == null))
            {
                jsa = (new JSONPath(veri)).EvalToJSonArray("");
                if ((jsa != null))
                {
                    for (i = 0; (i < jsa.Length); i++)
                    {
                        json = jsa.get(i).toJSONString();
                        if ((((new JSONPath(json)).EvalToJSonObject("sube_status")) != null))
                        {
                            veri = json;
                            jso = (new JSONPath(veri)).EvalToJSonObject("sube_status");
                            break;
                        }
                    }
                }
            }

            // Built from the text after unwrapping and picking, so Sonuc describes the chosen
            // element.
            objSonuc = new Sonuc(veri);
            pumaMerkez.Nesneler.Tanim.Tanim.Sube objSube = new pumaMerkez.Nesneler.Tanim.Tanim.Sube();
            // The sube_kod value goes through Sube.Kodla and its Kod is kept.
            strSubeKod = (jso != null) ? pumaMerkez.Nesneler.Tanim.Tanim.Sube.Kodla(objSube, jso.get("sube_kod").getString).Kod : string.Empty;
            objIstek = null;
            lstParam = null;
            lstStokKalem = null;
            lstCariKalem = null;
            jso = (new pumaMerkez.JSON.JSONPath(veri)).EvalToJSonObject("istek");
            pumaMerkez.JSON.JSonArray ja;
            json = string.Empty;
            // A single istek object makes the header from the whole text and an istek array from
            // its first element; an empty array, a failure while reading it, or no istek at all
            // gives a blank header, so Tanim is set on every path.
            if (((jso) != null))
            {
                objIstek = new DataIstek(veri);
            }
            else if ((jso == null))
            {
                ja = (new JSONPath(veri)).EvalToJSonArray("istek");
                if ((ja != null))
                {
                    try
                    {
                        if ((ja.Length > 0))
                        {
                            json = ja.get(0).toJSONString();
                            objIstek = new DataIstek(json);
                        }
                        else
                        {
                            objIstek = new DataIstek();
                        }
                    }
                    catch (Exception)
                    {
                        objIstek = new DataIstek();
                    }
                }
                else if ((ja == null))
                {
                    objIstek = new DataIstek();
                }
            }

            // Each list is created even when not filled, so Params, SKT and CKT are empty rather
            // than null for a header flagged Sil or StatuIletildi.
            lstParam = new DataIstekParametreList();
            if ((this.Tanim != null) && (!(this.Tanim.Sil)) && (!(this.Tanim.StatuIletildi)))
            {
                jso = new pumaMerkez.JSON.JSONPath(veri).EvalToJSonObject("params");
                // A single params object is added only when it has an IstekID; an array is read
                // element by element with the same test, so entries without IstekID are dropped.
                if (((jso) != null))
                {
                    if (!(string.IsNullOrEmpty(JsonDeger(jso.toJSONString(), "IstekID"))))
                        lstParam.Add(ParametreOku(jso.toJSONString()));
                }
                else if ((jso == null))
                {
                    ja = new JSONPath(veri).EvalToJSonArray("params");
                    if (((ja) != null))
                    {
                        for (i = 0; (i < ja.Length); i++)
                        {
                            json = ja.get(i).toJSONString();
                            if (!(string.IsNullOrEmpty(JsonDeger(json, "IstekID"))))
                                lstParam.Add(ParametreOku(json));
                        }
                    }
                }
            }

            lstStokKalem = new DataIstekStokKalemList();
            if ((this.Tanim != null) && (!(this.Tanim.Sil)) && (!(this.Tanim.StatuIletildi)))
            {
                // Same pattern as params: a lone stok_kalem object or each array element with a
                // non-empty IstekID becomes a line through StokKalemOku.
                jso = new pumaMerkez.JSON.JSONPath(veri).EvalToJSonObject("stok_kalem");
                if ((jso != null))
                {
                    if (!(string.IsNullOrEmpty(JsonDeger(jso.toJSONString(), "IstekID"))))
                        lstStokKalem.Add(StokKalemOku(jso.toJSONString()));
                }
                else if ((jso == null))
                {
                    ja = new JSONPath(veri).EvalToJSonArray("stok_kalem");
                    if ((ja != null))
                    {
                        for (i = 0; (i < ja.Length); i++)
                        {
                            json = ja.get(i).toJSONString();
                            if (!(string.IsNullOrEmpty(JsonDeger(json, "IstekID"))))
                                lstStokKalem.Add(StokKalemOku(json));
                        }
                    }
                }
            }

            lstCariKalem = new DataIstekCariKalemList();
            if ((this.Tanim != null) && (!(this.Tanim.Sil)) && (!(this.Tanim.StatuIletildi)))
            {
                jso = new pumaMerkez.JSON.JSONPath(veri).EvalToJSonObject("cari_kalem");
                if ((jso != null))
                {
                    // A lone cari_kalem object is read by passing the whole text to
                    // DataIstekCariKalem, while array elements pass their own JSON.
                    if (!(string.IsNullOrEmpty(JsonDeger(jso.toJSONString(), "IstekID"))))
                        lstCariKalem.Add(new DataIstekCariKalem(veri));
                }
                else if ((jso == null))
                {
                    ja = new JSONPath(veri).EvalToJSonArray("cari_kalem");
                    if ((ja != null))
                    {
                        for (i = 0; (i < ja.Length); i++)
                        {
                            json = ja.get(i).toJSONString();
                            if (!(string.IsNullOrEmpty(JsonDeger(json, "IstekID"))))
                                lstCariKalem.Add(new DataIstekCariKalem(json));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the string value at a key, empty when the key is missing or holds no string,
        /// which the number and flag readers then treat as 0 or false.
        /// </summary>
        private static string JsonDeger(string json, string kod)
        {
            pumaMerkez.JSON.JSonObject jsd = new JSONPath(json).EvalToJSonObject(kod);
            return (jsd != null && jsd.getString != null) ? jsd.getString : string.Empty;
        }

        private static long JsonLong(string json, string kod)
        {
            long res;
            // Integer parse in the invariant culture: "42" gives 42, while "4.2" or "" gives 0.
            return long.TryParse(JsonDeger(json, kod), NumberStyles.Integer, CultureInfo.InvariantCulture, out res) ? res : 0L;
        }

        private static double JsonDouble(string json, string kod)
        {
            double res;
            return double.TryParse(JsonDeger(json, kod), NumberStyles.Float, CultureInfo.InvariantCulture, out res) ? res : 0d;
        }

        private static bool JsonBool(string json, string kod)
        {
            string deger = JsonDeger(json, kod);
            // "1" and "true" in any letter case are true; "yes", "0" and a missing key are false.
            return deger == "1" || string.Equals(deger, "true", StringComparison.OrdinalIgnoreCase);
        }

        private static DataIstekParametre ParametreOku(string json)
        {
            // A missing SiraNo becomes 0, matching the sno that Entegrasyon passes.
            DataIstekParametre prm = new DataIstekParametre(JsonDeger(json, "IstekID"), JsonDeger(json, "Kod"), JsonLong(json, "SiraNo"));
            prm.Deger = JsonDeger(json, "Deger");
            return prm;
        }

        private static DataIstekStokKalem StokKalemOku(string json)
        {
            // KalemNo is parsed as a long and cast to int; every other field takes the JSON value
            // under its own name, missing values giving empty, 0 or false.
            DataIstekStokKalem kalem = new DataIstekStokKalem(JsonDeger(json, "IstekID"), (int)JsonLong(json, "KalemNo"));
            kalem.Barkod = JsonDeger(json, "Barkod");
            kalem.StokID = JsonLong(json, "StokID");
            kalem.StokKod = JsonDeger(json, "StokKod");
            kalem.StokIsim = JsonDeger(json, "StokIsim");
            kalem.Bayat = JsonBool(json, "Bayat");
            kalem.Miktar1 = JsonDouble(json, "Miktar1");
            kalem.Iade1 = JsonDouble(json, "Iade1");
            kalem.Birim1 = JsonDeger(json, "Birim1");
            kalem.Miktar2 = JsonDouble(json, "Miktar2");
            kalem.Iade2 = JsonDouble(json, "Iade2");
            kalem.Birim2 = JsonDeger(json, "Birim2");
            kalem.HesapBirim2 = JsonBool(json, "HesapBirim2");
            kalem.Fiyat = JsonDouble(json, "Fiyat");
            kalem.KDVDahil = JsonBool(json, "KDVDahil");
            kalem.KDVYuzde = JsonDouble(json, "KDVYuzde");
            kalem.IskontoYuzde = JsonDouble(json, "IskontoYuzde");
            kalem.IskontoTutar = JsonDouble(json, "IskontoTutar");
            kalem.Tutar = JsonDouble(json, "Tutar");
            kalem.Aciklama = JsonDeger(json, "Aciklama");
            kalem.Marka = JsonDeger(json, "Marka");
            kalem.Kodlar = JsonDeger(json, "Kodlar");
            kalem.Kriterler = JsonDeger(json, "Kriterler");
            return kalem;
        }

        /// <summary>
        /// Looks up under the header's ID, so parameters carrying another IstekID are never found;
        /// a missing one gives varsayilan, but an existing one returns its Deger even when empty.
        /// </summary>
        public string PrmString(string kod, long sno, string varsayilan = "")
        {
            DataIstekParametre prm = lstParam[Tanim.ID, kod, sno];
            if ((prm != null))
                return prm.Deger;
            else
                return varsayilan;
        }

        /// <summary>
        /// The parameter holds a long read with DateTime.FromBinary; a missing or unreadable text
        /// becomes long.MinValue, which Tools.TarihSaat maps to varsayilan, or to default DateTime
        /// when that is null.
        /// </summary>
        public DateTime PrmDateTime(string kod, long sno = 0L, DateTime? varsayilan = default(DateTime?))
        {
            return Tools.TarihSaat(PrmLong(kod, sno, long.MinValue), varsayilan);
        }

        public bool PrmBool(string kod, long sno = 0L, bool varsayilan = false)
        {
            // Same true texts as JsonBool; the default applies only when the parameter is missing,
            // so "no" gives false, not varsayilan.
            DataIstekParametre prm = lstParam[Tanim.ID, kod, sno];
            if ((prm != null))
                return prm.Deger == "1" || string.Equals(prm.Deger, "true", StringComparison.OrdinalIgnoreCase);
            else
                return varsayilan;
        }

        public int PrmInt(string kod, long sno = 0L, int varsayilan = 0)
        {
            DataIstekParametre prm = lstParam[Tanim.ID, kod, sno];
            if (prm != null)
            {
                int res;
                // Text that is not a whole number in range, such as "3.5" or "", gives varsayilan.
                if ((int.TryParse(prm.Deger, out res)))
                    return res;
            }

            return varsayilan;
        }

        public long PrmLong(string kod, long sno = 0L, long varsayilan = 0L)
        {
            DataIstekParametre prm;
            prm = lstParam[Tanim.ID, kod, sno];
            if (prm != null)
            {
                long res;
                // As in PrmInt, text that does not parse gives varsayilan; PrmDateTime relies on
                // this by passing long.MinValue.
                if ((long.TryParse(prm.Deger, out res)))
                    return res;
            }

            return varsayilan;
        }

        public double PrmDouble(string kod, long sno = 0L, double varsayilan = 0d)
        {
            DataIstekParametre prm;
            prm = lstParam[Tanim.ID, kod, sno];
            if (prm != null)
            {
                double res;
                // Invariant culture, as in JsonDouble, so "12.5" is 12.5 under any machine locale.
                if ((double.TryParse(prm.Deger, NumberStyles.Float, CultureInfo.InvariantCulture, out res)))
                    return res;
            }

            return varsayilan;
        }
    }
}
