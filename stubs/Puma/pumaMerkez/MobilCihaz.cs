// Stand-in for the shared pumaMerkez library's mobile devices (not in this repository): one row
// of the central MobilCihaz table. A new device has ID 0.
namespace pumaMerkez
{
    public class MobilCihaz
    {
        public long ID { get; set; }
        public string Tip { get; set; } = "";
        public string VeriTabani { get; set; } = "";
        public long KullaniciID { get; set; }
        public long DepoID { get; set; }
        public long CariID { get; set; }
        public long POSID { get; set; }
        public long POSYazici { get; set; }
        public string SiparisSeri { get; set; } = "";
        public string InternetIP { get; set; } = "";
        public int KilitGun { get; set; }
        public bool FiyatYetki { get; set; }
        public bool TezgahSiparis { get; set; }
        public bool BayiDurum { get; set; }
        public bool AracDurum { get; set; }
        public bool FisEntegrasyon { get; set; }
        public int EntHavuz { get; set; }
    }

    /// <summary>
    /// Device types, as MobilCihaz.Tip holds them.
    /// </summary>
    public static class PUMAMOB
    {
        public const string TIP_KASA = "KASA";
        public const string TIP_RCMB = "RCMB";
        public const string TIP_STMB = "STMB";
        public const string TIP_SUBE = "SUBE";
    }
}
