namespace pumaService.MobilDepo
{
    /// <summary>
    /// PUMAMOBILDEPO: isteği
    /// </summary>
    public class Istek
    {
        private string m_strIstek;

        public Istek(string istek)
        {
            m_strIstek = istek;
        }

        public Sonuc Cevap()
        {
            return new Sonuc();
        }
    }

    /// <summary>
    /// PUMAMOBILDEPO: cevabı
    /// </summary>
    public class Sonuc
    {
        public string JSON()
        {
            return "";
        }
    }
}
