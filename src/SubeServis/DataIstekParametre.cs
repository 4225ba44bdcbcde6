/*
 * One named parameter of a request: IstekID, Kod and SiraNo identify it and only the constructor
 * sets them, while Deger holds its text value and may be changed.
 */
namespace pumaService.SubeServis
{
    public class DataIstekParametre
    {
        private string m_strIstekID;
        private string m_strKod;
        /// <summary>
        /// Lets one Kod occur more than once in a request; the Prm readers of Istek look it up as
        /// sno, and Entegrasyon passes 0.
        /// </summary>
        private long m_lngSiraNo;
        private string m_strDeger;

        public string IstekID
        {
            get
            {
                return this.m_strIstekID;
            }
        }

        public string Kod
        {
            get
            {
                return this.m_strKod;
            }
        }

        public long SiraNo
        {
            get
            {
                return this.m_lngSiraNo;
            }
        }

        public string Deger
        {
            get
            {
                return this.m_strDeger;
            }

            set
            {
                this.m_strDeger = value;
            }
        }

        /// <summary>
        /// Starts every field at empty or zero, so a parameter made without arguments has no null
        /// strings.
        /// </summary>
        private void Init()
        {
            this.m_strIstekID = string.Empty;
            this.m_strKod = string.Empty;
            this.m_lngSiraNo = 0L;
            this.m_strDeger = string.Empty;
        }

        public DataIstekParametre()
        {
            this.Init();
        }

        /// <summary>
        /// Istek.ParametreOku builds parameters here from the request JSON and then sets Deger.
        /// </summary>
        public DataIstekParametre(string IstekID, string Kod, long SiraNo)
        {
            this.Init();
            this.m_strIstekID = IstekID;
            this.m_strKod = Kod;
            this.m_lngSiraNo = SiraNo;
        }
    }
}
