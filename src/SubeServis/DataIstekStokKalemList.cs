/*
 * Holds stock lines of requests and finds one by IstekID and KalemNo with a linear scan; the first
 * line wins if two share the key, null entries are skipped, and the indexer yields null rather
 * than throwing when none match.
 */
using System;

namespace pumaService.SubeServis
{
    public class DataIstekStokKalemList : System.Collections.Generic.List<DataIstekStokKalem>
    {
        public void Init()
        {
        }

        public int IndexOf(string IstekID, int KalemNo)
        {
            for (int i = 0; i < this.Count; i++)
            {
                DataIstekStokKalem kalem = base[i];
                if (kalem != null && kalem.IstekID == IstekID && kalem.KalemNo == KalemNo)
                    return i;
            }

            return -1;
        }

        public virtual DataIstekStokKalem this[string IstekID, int KalemNo]
        {
            get
            {
                int ind = this.IndexOf(IstekID, KalemNo);
                return (ind >= 0) ? base[ind] : null;
            }
        }
    }
}
