namespace pumaService
{
    /// <summary>
    /// Uygulama bilgileri
    /// </summary>
    public static class Uygulama
    {
        /// <summary>
        /// Servisin sürümü, derlemenin sürümünden
        /// </summary>
        public static string Surum
        {
            get { return typeof(Uygulama).Assembly.GetName().Version.ToString(); }
        }
    }
}
