// Stand-in for the shared pumaEntegrasyon library (not in this repository): one pool transaction
// being written, its header (Havuz) with its stock and account lines.
using pumaHavuz;

namespace pumaEntegrasyon
{
    public class Evrak
    {
        public HavuzIslem Havuz { get; private set; }
        public StokKalemTablo Stok { get; private set; }
        public CariKalemTablo Cari { get; private set; }

        public Evrak(HavuzIslem havuz)
        {
            Havuz = havuz;
            Stok = new StokKalemTablo();
            Cari = new CariKalemTablo();
        }
    }
}
