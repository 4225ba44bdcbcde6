namespace pumaService.SubeServis
{
    /// <summary>
    /// As shown, Baslat and DurumKaydet have empty bodies, and SKT and CKT always return null.
    /// </summary>
    public class Entegrasyon
    {
        public static void Baslat(pumaMerkez.ServisEntegrasyon kse, pumaMerkez.ServisFirmaBaglanti sfb)
        {
        }

        private static void DurumKaydet(pumaMerkez.ServisEntegrasyon kse, Sonuc sonuc)
        {
        }

        private static pumaEntegrasyon.StokKalemTablo SKT(pumaEntegrasyon.Servis servis, string istekid, DataIstekStokKalemList liste)
        {
            return null;
        }

        private static pumaEntegrasyon.CariKalemTablo CKT(string istekid, DataIstekCariKalemList liste)
        {
            return null;
        }
    }
}
