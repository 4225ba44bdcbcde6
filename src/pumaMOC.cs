using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.IO;
using System.Data.SqlClient;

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
            // A record line is "#KIND Field=Value Field=Value ..."; a field it lacks gives "".
            foreach (string strAlan in Data.Split(' '))
            {
                if (strAlan.StartsWith(Field + "=")) return strAlan.Substring(Field.Length + 1);
            }
            return "";
        }

        public static string DblToTxt(double Number)
        {
            return Number.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static double TxtToDbl(string Number)
        {
            double dblSayi;
            double.TryParse(Number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dblSayi);
            return dblSayi;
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
            // One queued record: its lines, one a line, all added first and then saved together.
            pumaMOCData mocData = new pumaMOCData(moc);
            pumaSistem.ResultInfo objSonuc;
            foreach (string strSatir in Data.Trim().Split('\n'))
            {
                objSonuc = SaveObject(scn, trn, mocData, mocSevkiyat, havuz, strSatir.Trim());
                if (!objSonuc.Success) return objSonuc;
            }
            objSonuc = mocSevkiyat.Kaydet(scn, trn, mocData);
            if (objSonuc.Success && !havuz.Kaydet()) objSonuc = new pumaSistem.ResultInfo(false, "Havuz kaydedilemedi", null);
            return objSonuc;
        }

        /// <summary>
        /// Same connection and transaction arguments as SaveData, but with a pumaMOCData in place
        /// of the device. Adds one record line by its #KIND; the device's depot is its vehicle.
        /// </summary>
        public static pumaSistem.ResultInfo SaveObject(SqlConnection scn, SqlTransaction trn, pumaMOCData mocData, pumaMOCSevkiyat mocSevkiyat, pumaServiceHavuz havuz, string Data)
        {
            string strTur = Data.Split(' ')[0];
            if (strTur != "#SEVKIYAT" && strTur != "#TAHSILAT" && strTur != "#ARACSEVK" && strTur != "#TRANSFER" && strTur != "#SIPARIS")
                return new pumaSistem.ResultInfo(false, "Bilinmeyen kayıt: " + strTur, null);

            DateTime dtmTarih = DateTime.ParseExact(GetValue(Data, "Tarih"), "yyyyMMdd", null);
            int intSevkNo = (int)Deger(Data, "SevkNo");
            long lngStokID = Deger(Data, "StokID");
            double dblMiktar = TxtToDbl(GetValue(Data, "Miktar"));
            pumaSistem.ResultInfo objSonuc = new pumaSistem.ResultInfo(true, "", null);
            if (strTur == "#SEVKIYAT" || strTur == "#TAHSILAT")
            {
                objSonuc = SevkiyatKayit_Kontrol(scn, trn, dtmTarih, intSevkNo, mocData.DepoID, mocData.KullaniciID, Deger(Data, "GuzergahID"),
                    Kart<pumaCari.CariKart>(scn, trn, Deger(Data, "CariID")), strTur == "#SEVKIYAT" ? Kart<pumaStok.StokKarti>(scn, trn, lngStokID) : null);
                if (objSonuc.Success && strTur == "#SEVKIYAT") mocSevkiyat.SevkiyatEkle(scn, trn, mocData, Data);
                if (objSonuc.Success && strTur == "#TAHSILAT") mocSevkiyat.TahsilatEkle(scn, trn, mocData, Data);
            }
            else if (strTur == "#ARACSEVK")
            {
                objSonuc = SevkiyatKayit_Kontrol(scn, trn, dtmTarih, intSevkNo, mocData.DepoID, mocData.KullaniciID, 0);
                pumaStok.StokDepo objDepo = Kart<pumaStok.StokDepo>(scn, trn, Deger(Data, "DepoID"));
                if (objDepo.ID == 0) return new pumaSistem.ResultInfo(false, "Depo bulunamadı", null);
                if (objSonuc.Success) havuz.AracSevkTablo(dtmTarih, intSevkNo, objDepo, Kart<pumaStok.StokDepo>(scn, trn, mocData.DepoID)).Ekle(lngStokID, objDepo.ID, dblMiktar, 0, false, "");
            }
            else if (strTur == "#TRANSFER")
            {
                pumaStok.StokDepo objCikis = Kart<pumaStok.StokDepo>(scn, trn, Deger(Data, "CikisDepoID")), objGiris = Kart<pumaStok.StokDepo>(scn, trn, Deger(Data, "GirisDepoID"));
                if (objCikis.ID == 0 || objGiris.ID == 0) return new pumaSistem.ResultInfo(false, "Depo bulunamadı", null);
                havuz.StokTransferTablo(dtmTarih, objCikis, objGiris).Ekle(lngStokID, objCikis.ID, dblMiktar, 0, false, "");
            }
            else
            {
                pumaCari.CariKart objCari = Kart<pumaCari.CariKart>(scn, trn, Deger(Data, "CariID"));
                pumaStok.StokDepo objHedef = Kart<pumaStok.StokDepo>(scn, trn, Deger(Data, "HedefDepoID"));
                if (objCari.ID == 0 || objHedef.ID == 0) return new pumaSistem.ResultInfo(false, "Cari ya da depo bulunamadı", null);
                havuz.Siparis((int)Deger(Data, "Tip"), dtmTarih, objCari, Kart<pumaStok.StokDepo>(scn, trn, mocData.DepoID), objHedef, GetValue(Data, "SeriNo")).Stok.Ekle(lngStokID, mocData.DepoID, dblMiktar, TxtToDbl(GetValue(Data, "Fiyat")), false, "");
            }
            return objSonuc;
        }

        /// <summary>
        /// A whole-number field of a record line (0 when it lacks it).
        /// </summary>
        private static long Deger(string Data, string Field)
        {
            return (long)TxtToDbl(GetValue(Data, Field));
        }

        /// <summary>
        /// A card loaded by its ID; one not found keeps ID 0.
        /// </summary>
        private static T Kart<T>(SqlConnection scn, SqlTransaction trn, long id) where T : pumaSistem.VeriKayit, new()
        {
            T objKart = new T();
            objKart.Load(scn, trn, id);
            return objKart;
        }

        private static pumaSistem.ResultInfo SevkiyatKayit_Kontrol(SqlConnection scn, SqlTransaction trn, DateTime Tarih, int SevkNo, long AracID, long SurucuID, long GuzergahID)
        {
            return SevkiyatKayit_Kontrol(scn, trn, Tarih, SevkNo, AracID, SurucuID, GuzergahID, null, null);
        }

        /// <summary>
        /// Same keys as the overload above, plus a customer card and a stock card. The vehicle
        /// must be a depot, and a card given (not null) must have been found.
        /// </summary>
        private static pumaSistem.ResultInfo SevkiyatKayit_Kontrol(SqlConnection scn, SqlTransaction trn, DateTime Tarih, int SevkNo, long AracID, long SurucuID, long GuzergahID, pumaCari.CariKart Cari, pumaStok.StokKarti Stok)
        {
            if (!new pumaStok.StokDepo().Load(scn, trn, AracID)) return new pumaSistem.ResultInfo(false, "Araç bulunamadı: " + AracID, null);
            if (Cari != null && Cari.ID == 0) return new pumaSistem.ResultInfo(false, "Cari bulunamadı", null);
            if (Stok != null && Stok.ID == 0) return new pumaSistem.ResultInfo(false, "Stok bulunamadı", null);
            return new pumaSistem.ResultInfo(true, "", null);
        }

        #endregion
    }
}
