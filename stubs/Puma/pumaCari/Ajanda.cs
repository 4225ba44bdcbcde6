// Stand-in for the shared pumaCari library (not in this repository).
namespace pumaCari
{
    public class Ajanda
    {
        public enum AjandaTipi { }
        public enum AjandaOnemDerecesi { }
        public enum AjandaSonuc { }
    }
}
