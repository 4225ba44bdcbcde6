// Stand-in for the shared pumaSistem library's JSON helpers (not in this repository): arrays are
// ArrayList and objects Hashtable, handed on to Newtonsoft.Json for the text.
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace pumaSistem
{
    public static class JSON
    {
        public static string JsonEncode(object veri)
        {
            return JsonConvert.SerializeObject(veri);
        }

        /// <summary>
        /// null when the text is not JSON.
        /// </summary>
        public static object JsonDecode(string metin)
        {
            try
            {
                return Cevir(JToken.Parse(metin));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object Cevir(JToken tkn)
        {
            if (tkn is JArray)
            {
                ArrayList lst = new ArrayList();
                foreach (JToken t in tkn) lst.Add(Cevir(t));
                return lst;
            }
            if (tkn is JObject)
            {
                Hashtable ht = new Hashtable();
                foreach (JProperty p in ((JObject)tkn).Properties()) ht[p.Name] = Cevir(p.Value);
                return ht;
            }
            return ((JValue)tkn).Value;
        }
    }
}
