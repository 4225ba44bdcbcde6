/*
 * Converts between DateTime and a long in which long.MinValue means no value, and reads typed
 * values from a Hashtable with a fallback default; string helpers change case in the invariant
 * culture.
 */
using System;
using System.Collections;

namespace pumaService.SubeServis
{
    public class Tools
    {
        public static DateTime TarihSaat(long veri, DateTime? varsayilan = default(DateTime?))
        {
            DateTime tsv = varsayilan.GetValueOrDefault();
            // Any value other than long.MinValue goes through DateTime.FromBinary; with the marker
            // and a null varsayilan the result is default DateTime.
            if ((veri != long.MinValue))
                tsv = DateTime.FromBinary(veri);
            return tsv;
        }

        public static long TarihSaat(DateTime? veri)
        {
            // A null date becomes long.MinValue, which the other overload turns back into its
            // default; a date becomes its Ticks, which FromBinary reads back with the same ticks.
            long res = long.MinValue;
            if (veri != null)
                res = veri.Value.Ticks;
            return res;
        }

        private static void TabloVarsayilan(System.Data.DataTable tablo)
        {
        }

        private static void TabloJSON(System.Data.DataTable tablo, System.Collections.ArrayList liste)
        {
        }

        public static void NesneDoldur(object nesne, System.Collections.Hashtable ht)
        {
        }

        public static void ParametreDoldur(DataIstekParametre prm, System.Collections.Hashtable ht, string key)
        {
        }

        public static System.Collections.Hashtable NesneHT(object nesne)
        {
            return null;
        }

        public static System.Collections.ArrayList NesneHT(object[] liste)
        {
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            for (int i = 0; i < liste.Length; i++)
                al.Add(NesneHT(liste[i]));
            return al;
        }

        public static string HTD_String(System.Collections.Hashtable ht, string key, string varsayilan = "")
        {
            // A missing key gives null, which Convert.ToString turns into an empty string, so
            // missing and empty values both fall back to varsayilan.
            string res = Convert.ToString(ht[key]);
            return ((!string.IsNullOrEmpty(res))) ? res : varsayilan;
        }

        public static int HTD_Int(System.Collections.Hashtable ht, string key, int varsayilan = 0)
        {
            int res;
            // Empty or non-numeric text gives varsayilan: "12" gives 12, "x" the default.
            return ((int.TryParse(HTD_String(ht, key, string.Empty), out res))) ? res : varsayilan;
        }

        public static long HTD_Long(System.Collections.Hashtable ht, string key, long varsayilan = 0L)
        {
            long res;
            return ((long.TryParse(HTD_String(ht, key, string.Empty), out res))) ? res : varsayilan;
        }

        public static double HTD_Double(System.Collections.Hashtable ht, string key, double varsayilan = 0d)
        {
            double res;
            return ((double.TryParse(HTD_String(ht, key, string.Empty), out res))) ? res : varsayilan;
        }

        public static bool HTD_Bool(System.Collections.Hashtable ht, string key, bool varsayilan = false)
        {
            // Any non-zero integer is true, so "2" is true and "0" false; text such as "true" is
            // not an integer and yields varsayilan.
            return (HTD_Int(ht, key, varsayilan ? 1 : 0) != 0);
        }

        public static DateTime HTD_DateTime(System.Collections.Hashtable ht, string key, DateTime? varsayilan = default(DateTime?))
        {
            // Same long.MinValue marker as TarihSaat: a missing key or bad number gives
            // varsayilan.
            return TarihSaat(HTD_Long(ht, key, long.MinValue), varsayilan);
        }

        public static string MetinBuyutEN(string metin)
        {
            // The invariant culture keeps "i" mapping to "I" even on a Turkish-locale machine.
            return metin.ToUpperInvariant();
        }

        public static string MetinKucultEN(string metin)
        {
            return metin.ToLowerInvariant();
        }

        public static string MetinEN(string metin)
        {
            return string.Empty;
        }
    }
}
