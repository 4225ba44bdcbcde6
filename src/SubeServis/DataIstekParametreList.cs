/*
 * Holds request parameters and finds one only when IstekID, Kod and SiraNo all match exactly; the
 * first match wins and null entries are skipped. The indexer gives null when nothing matches,
 * which Istek's Prm readers turn into their default.
 */
using System;

namespace pumaService.SubeServis
{
    public class DataIstekParametreList : System.Collections.Generic.List<DataIstekParametre>
    {
        public void Init()
        {
        }

        public int IndexOf(string IstekID, string Kod, long SiraNo)
        {
            for (int i = 0; i < this.Count; i++)
            {
                DataIstekParametre prm = base[i];
                if (prm != null && prm.IstekID == IstekID && prm.Kod == Kod && prm.SiraNo == SiraNo)
                    return i;
            }

            return -1;
        }

        public virtual DataIstekParametre this[string IstekID, string Kod, long SiraNo]
        {
            get
            {
                int ind = this.IndexOf(IstekID, Kod, SiraNo);
                return (ind >= 0) ? base[ind] : null;
            }
        }
    }
}
