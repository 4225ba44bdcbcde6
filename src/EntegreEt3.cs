namespace pumaService
{
    /// <summary>
    /// Bir firmanın kuyruktaki kayıtlarını sırayla entegre eder.
    /// </summary>
    public class EntegreEt3
    {
        public void EntegreEt(string firma, string islem)
        {
        }
    }
}
