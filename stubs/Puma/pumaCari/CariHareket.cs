// Stand-in for the shared pumaCari library (not in this repository).
namespace pumaCari
{
    public class CariHareket
    {
        public enum CariOdemeTipi { }
        public enum CariIslemTipi { }
    }
}
