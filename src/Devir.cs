namespace pumaService
{
    /// <summary>
    /// Devir kontrolü; servis zamanlayıcısı kendi thread'inde başlatır.
    /// </summary>
    public static class Devir
    {
        public static void Kontrol()
        {
            Program.blnDevirKontrol = false;
        }
    }
}
