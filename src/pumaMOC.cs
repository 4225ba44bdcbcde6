using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.IO;
using System.Data.SqlClient;
using System.Globalization;

namespace pumaService
{
    class pumaMOC
    {
        #region Sevkiyat Irsaliye

        public static string SevkiyatIrsaliyeListe(pumaMerkez.MobilCihaz moc, string ConStr, string Data)
        {
            return "";
        }

        public static string SevkiyatIrsaliyeData(pumaMerkez.MobilCihaz moc, string ConStr, string Data)
        {
            return "";
        }

        /// <summary>
        /// One delivery note for a device: the header plus its item lines.
        /// </summary>
        public class DatIrsFat
        {
            public pumaCari.IrsaliyeFatura Baslik;

            public List<DatIrsFatKalem> Kalemler;

            public string ToJSON()
            {
                return "";
            }
        }

        /// <summary>
        /// Quantities come in pairs. Fields ending in 1 go with Birim1 and Ondalik1, and fields
        /// ending in 2 go with Birim2 and Ondalik2.
        /// </summary>
        public class DatIrsFatKalem
        {
            public long StokID;

            public string StokKod;

            public string StokIsim;

            public string Birim1;

            public string Birim2;

            public int Ondalik1;

            public int Ondalik2;

            public double Sevk1;

            public double Sevk2;

            public double Iade1;

            public double Iade2;

            public double Net1;

            public double Net2;

            public double Fiyat;

            public double Tutar;

            /// <summary>
            /// Static helpers that work on a list passed in by the caller, not on one item.
            /// </summary>
            public static void Ekle(List<DatIrsFatKalem> liste, DatIrsFatKalem kalem)
            {
            }

            public static List<DatIrsFatKalem> Duzenle(List<DatIrsFatKalem> liste)
            {
                return null;
            }
        }

        private static DatIrsFat IrsaliyeData(SqlConnection scn, pumaCari.IrsaliyeFatura irsaliye)
        {
            return null;
        }

        private static DatIrsFat IrsaliyeHavuzData(SqlConnection scn, string serino)
        {
            return null;
        }

        private static string pack(string text)
        {
            return "";
        }

        #endregion      
        #region Servisleriyle Haberleşme

        //Servisleriyle Gönderme Fonksiyonu

        public static string GenerateReferans(string Data)
        {
            return "";
        }

        public static string SendString(Stream stData, string strData, bool blnWaitOK)
        {
            return "";
        }

        //Servisle Gelen Bilgiyi İsteğe Göre Ayırma

        public static string GetValue(string Data, string Field)
        {
            return "";
        }

        public static string DblToTxt(double Number)
        {
            return Number.ToString(CultureInfo.InvariantCulture);
        }

        public static double TxtToDbl(string Number)
        {
            double dblSonuc;
            double.TryParse(Number, NumberStyles.Float, CultureInfo.InvariantCulture, out dblSonuc);
            return dblSonuc;
        }

        //Servisten Cihaz Bilgilerini Getirm

        public static pumaMerkez.MobilCihaz SelectMOC(string ConStr, string DeviceID, string Tip)
        {
            // An empty Tip finds the device whatever its type; no device gives ID 0.
            pumaMerkez.MobilCihaz moc = new pumaMerkez.MobilCihaz();
            using (SqlConnection scn = new SqlConnection(ConStr))
            {
                scn.Open();
                moc.Load(scn, null, "CihazNo=@p0 and (Tip=@p1 or @p1='')", DeviceID, Tip);
            }
            return moc;
        }

        /// <summary>
        /// Takes an open connection and a year. The public overload below takes only a connection
        /// string.
        /// </summary>
        private static string EIrsaliyeSeriNo(SqlConnection scn, int yil, pumaMerkez.MobilCihaz moc)
        {
            return "";
        }

        public static string EIrsaliyeSeriNo(string ConStr, pumaMerkez.MobilCihaz moc)
        {
            return "";
        }

        //Servisten Gelen Veriyi Çözme

        public static string GetResetData(string ConStrMerkez, string ConStr, pumaMerkez.MobilCihaz moc, DateTime ResetDate)
        {
            return "";
        }

        /// <summary>
        /// Takes both the last update time and the reset date.
        /// </summary>
        public static string GetUpdateData(string ConStrMerkez, string ConStr, pumaMerkez.MobilCihaz moc, DateTime UpdateTime, DateTime ResetDate)
        {
            return "";
        }

        public static ArrayList GetData(string ConStr, pumaMerkez.MobilCihaz moc)
        {
            return null;
        }

        /// <summary>
        /// Takes the caller's connection and transaction instead of a connection string.
        /// </summary>
        public static pumaSistem.ResultInfo SaveData(SqlConnection scn, SqlTransaction trn, pumaMerkez.MobilCihaz moc, pumaMOCSevkiyat mocSevkiyat, pumaServiceHavuz havuz, string Data)
        {
            return null;
        }

        /// <summary>
        /// Same connection and transaction arguments as SaveData, but with a pumaMOCData in place
        /// of the device.
        /// </summary>
        public static pumaSistem.ResultInfo SaveObject(SqlConnection scn, SqlTransaction trn, pumaMOCData mocData, pumaMOCSevkiyat mocSevkiyat, pumaServiceHavuz havuz, string Data)
        {
            return null;
        }

        private static pumaSistem.ResultInfo SevkiyatKayit_Kontrol(SqlConnection scn, SqlTransaction trn, DateTime Tarih, int SevkNo, long AracID, long SurucuID, long GuzergahID)
        {
            return null;
        }

        /// <summary>
        /// Same keys as the overload above, plus a customer card and a stock card.
        /// </summary>
        private static pumaSistem.ResultInfo SevkiyatKayit_Kontrol(SqlConnection scn, SqlTransaction trn, DateTime Tarih, int SevkNo, long AracID, long SurucuID, long GuzergahID, pumaCari.CariKart Cari, pumaStok.StokKarti Stok)
        {
            return null;
        }

        #endregion
    }
}
