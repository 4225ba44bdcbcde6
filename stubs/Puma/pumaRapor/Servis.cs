// Stand-in for the shared pumaRapor report engine (not in this repository).
namespace pumaRapor
{
    public class Servis
    {
        private string m_strIstek;

        public Servis(string istek)
        {
            m_strIstek = istek;
        }

        public string Rapor()
        {
            return "";
        }
    }
}
