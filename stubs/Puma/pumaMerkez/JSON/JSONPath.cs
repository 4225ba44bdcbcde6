// Stand-in for the shared pumaMerkez library's JSON reader (not in this repository), handed on
// to Newtonsoft.Json. A path is a dotted list of keys; "" is the whole text. A missing key reads
// as a JSON null; an array is read with EvalToJSonArray (EvalToJSonObject and get give null).
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace pumaMerkez.JSON
{
    public class JSONPath
    {
        private JToken m_objKok;

        public JSONPath(string json)
        {
            try
            {
                m_objKok = JToken.Parse(json ?? "");
            }
            catch (JsonException)
            {
                m_objKok = null;
            }
        }

        private JToken Bul(string yol)
        {
            JToken tkn = m_objKok;
            if (yol == "") return tkn;
            foreach (string anahtar in yol.Split('.'))
            {
                if (!(tkn is JObject)) return null;
                tkn = tkn[anahtar];
            }
            return tkn;
        }

        public JSonObject EvalToJSonObject(string yol)
        {
            return JSonObject.Yeni(Bul(yol));
        }

        /// <summary>
        /// null when the path is missing or is not an array.
        /// </summary>
        public JSonArray EvalToJSonArray(string yol)
        {
            JArray ja = Bul(yol) as JArray;
            return ja == null ? null : new JSonArray(ja);
        }
    }

    public class JSonObject
    {
        private JToken m_objDeger;

        public JSonObject(JToken deger)
        {
            m_objDeger = deger;
        }

        internal static JSonObject Yeni(JToken tkn)
        {
            return (tkn is JArray) ? null : new JSonObject(tkn ?? JValue.CreateNull());
        }

        public JSonObject get(string anahtar)
        {
            return Yeni((m_objDeger is JObject) ? m_objDeger[anahtar] : null);
        }

        /// <summary>
        /// A value as text; null for a JSON null; an object or array as its JSON text.
        /// </summary>
        public string getString
        {
            get
            {
                if (m_objDeger.Type == JTokenType.Null) return null;
                JValue v = m_objDeger as JValue;
                return v != null ? System.Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture) : toJSONString();
            }
        }

        public string toJSONString()
        {
            return m_objDeger.ToString(Formatting.None);
        }
    }

    public class JSonArray
    {
        private JArray m_objDizi;

        public JSonArray(JArray dizi)
        {
            m_objDizi = dizi;
        }

        public int Length { get { return m_objDizi.Count; } }

        public JSonObject get(int sira)
        {
            return new JSonObject(sira < m_objDizi.Count ? m_objDizi[sira] : JValue.CreateNull());
        }
    }
}
