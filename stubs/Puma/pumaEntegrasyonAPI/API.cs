// Stand-in for the shared pumaEntegrasyonAPI library (not in this repository).
namespace pumaEntegrasyonAPI
{
    public class API
    {
        public void Baslat()
        {
        }

        public void Durdur()
        {
        }

        public string Uygula(string istek)
        {
            return "";
        }
    }
}
