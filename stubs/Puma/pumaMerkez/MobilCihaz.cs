// Stand-in for the shared pumaMerkez library's mobile devices (not in this repository): one row
// of the central MobilCihaz table, found by its device number (CihazNo). A new device has ID 0.
using System;
using pumaSistem;

namespace pumaMerkez
{
    public class MobilCihaz : VeriKayit
    {
        public string CihazNo = "";
        public string Tip = "";
        public string VeriTabani = "";
        public long KullaniciID;
        public long DepoID;
        public long CariID;
        public long POSID;
        public long POSYazici;
        public string SiparisSeri = "";
        public string InternetIP = "";
        public int KilitGun;
        public bool FiyatYetki;
        public bool TezgahSiparis;
        public bool BayiDurum;
        public bool AracDurum;
        public bool FisEntegrasyon;
        public int EntHavuz;
        // A branch device's (TIP_SUBE) settings: its cash accounts, recipe number, receipt and TSEG series.
        public long HesapKasaID;
        public long HesapKasaMadeniID;
        public int UretimNo;
        public string MakbuzSeriTahsilat = "";
        public string MakbuzSeriTediye = "";
        public string TSEGSeriAlis = "";
        public string TSEGSeriSatis = "";
        public DateTime SonGuncelleme;
        public string EIrsaliyeSeri = "";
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
