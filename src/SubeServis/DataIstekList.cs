/*
 * Holds requests and finds one by ID with a linear scan, the first match winning and null entries
 * skipped; the string indexer gives null instead of throwing when no request has that ID.
 */
using System;

namespace pumaService.SubeServis
{
    public class DataIstekList : System.Collections.Generic.List<DataIstek>
    {
        public void Init()
        {
        }

        public int IndexOf(string ID)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (base[i] != null && base[i].ID == ID)
                    return i;
            }

            return -1;
        }

        public virtual DataIstek this[string ID]
        {
            get
            {
                int ind = this.IndexOf(ID);
                return (ind >= 0) ? base[ind] : null;
            }
        }
    }
}
