/*
 * Serves mobile devices over one request format. It answers requests for a day's waybills and for
 * one waybill's lines, and hands out the next e-waybill serial number. It also builds the reset,
 * update and report data a device receives. Record lines a device sends become pending dispatch,
 * collection, transfer and order data. Most database work opens the device's company database
 * through Program.FirmaConStr(moc.VeriTabani). Packed replies are JSON, gzip-compressed and
 * Base64-encoded, and a request that cannot be answered returns "DISCONNECT". Incoming data goes
 * line by line from SaveData to SaveObject, which checks keys and adds to a pumaMOCSevkiyat or a
 * pumaServiceHavuz. Both are saved only after every line has been added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.IO;
using System.Data.SqlClient;
using System.Globalization;
using System.IO.Compression;
using System.Text;
using pumaSistem;

namespace pumaService
{
    class pumaMOC
    {
        #region Sevkiyat Irsaliye

        /// <summary>
        /// Data: STOKURL yyyyMMdd; the device depot's waybills of that day, packed.
        /// </summary>
        public static string SevkiyatIrsaliyeListe(pumaMerkez.MobilCihaz moc, string ConStr, string Data)
        {
            DateTime dtmTarih;
            // Substring(7) skips the 7-character "STOKURL" and Trim drops the space after it. A
            // date that does not parse returns "DISCONNECT" instead of throwing, while Data
            // shorter than 7 characters throws.
            if (!DateTime.TryParseExact(Data.Substring(7).Trim(), "yyyyMMdd", null, DateTimeStyles.None, out dtmTarih)) return "DISCONNECT";
            using (SqlConnection scn = new SqlConnection(Program.FirmaConStr(moc.VeriTabani)))
            {
                scn.Open();
                // The half-open range from that day up to the next takes every time within the
                // day. Only waybills of the device's depot are listed, ordered by serial number.
                return pack(JSON.JsonEncode(VeriKayit.Liste<pumaCari.IrsaliyeFatura>(scn, null, "DepoID=@p0 and Tarih>=@p1 and Tarih<@p2", "SeriNo", moc.DepoID, dtmTarih, dtmTarih.AddDays(1))));
            }
        }

        /// <summary>
        /// Data: DETAYURL serial; the waybill with its lines, posted or still in the pool, packed.
        /// </summary>
        public static string SevkiyatIrsaliyeData(pumaMerkez.MobilCihaz moc, string ConStr, string Data)
        {
            // Substring(8) skips "DETAYURL", which is 8 characters long.
            string strSeriNo = Data.Substring(8).Trim();
            using (SqlConnection scn = new SqlConnection(Program.FirmaConStr(moc.VeriTabani)))
            {
                scn.Open();
                pumaCari.IrsaliyeFatura irsaliye = new pumaCari.IrsaliyeFatura();
                // A posted waybill of the device's depot is tried first. Only when none loads is
                // the pool searched by serial.
                DatIrsFat dat = irsaliye.Load(scn, null, "SeriNo=@p0 and DepoID=@p1", strSeriNo, moc.DepoID) ? IrsaliyeData(scn, irsaliye) : IrsaliyeHavuzData(scn, strSeriNo);
                // When neither a posted waybill nor a pool transaction is found, the reply is
                // "DISCONNECT".
                return dat == null ? "DISCONNECT" : pack(dat.ToJSON());
            }
        }

        /// <summary>
        /// Reply shape for one waybill: the header and its merged lines, encoded whole by
        /// JSON.JsonEncode.
        /// </summary>
        public class DatIrsFat
        {
            public pumaCari.IrsaliyeFatura Baslik;

            public List<DatIrsFatKalem> Kalemler;

            public string ToJSON()
            {
                return JSON.JsonEncode(this);
            }
        }

        /// <summary>
        /// A waybill line as the device receives it, with shipped, returned and net amounts in two
        /// units. Kalem fills only the first unit, so Sevk2, Iade2 and Net2 stay 0. Ondalik1 and
        /// Ondalik2 are not set there either.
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

            public static void Ekle(List<DatIrsFatKalem> liste, DatIrsFatKalem kalem)
            {
                // One line per stock card and price: the shipped and returned amounts add up.
                DatIrsFatKalem mevcut = liste.Find(k => k.StokID == kalem.StokID && k.Fiyat == kalem.Fiyat);
                // Example: two lines of the same stock at price 5, shipped 10 and 4, merge into
                // one with Sevk1 14. The same stock at price 6 stays a separate line, since prices
                // are compared exactly as doubles.
                if (mevcut == null)
                {
                    liste.Add(kalem);
                    return;
                }
                mevcut.Sevk1 += kalem.Sevk1;
                mevcut.Sevk2 += kalem.Sevk2;
                mevcut.Iade1 += kalem.Iade1;
                mevcut.Iade2 += kalem.Iade2;
                mevcut.Tutar += kalem.Tutar;
            }

            /// <summary>
            /// Sets the net amounts (shipped less returned), ordered by stock code.
            /// </summary>
            public static List<DatIrsFatKalem> Duzenle(List<DatIrsFatKalem> liste)
            {
                foreach (DatIrsFatKalem kalem in liste)
                {
                    kalem.Net1 = kalem.Sevk1 - kalem.Iade1;
                    kalem.Net2 = kalem.Sevk2 - kalem.Iade2;
                }
                // Ordinal order goes by character code, so "B10" sorts before "B9" and upper case
                // before lower case. List.Sort is not stable, so lines with the same stock code
                // but different prices may come out in either order.
                liste.Sort((a, b) => string.Compare(a.StokKod, b.StokKod, StringComparison.Ordinal));
                return liste;
            }
        }

        private static DatIrsFat IrsaliyeData(SqlConnection scn, pumaCari.IrsaliyeFatura irsaliye)
        {
            DatIrsFat dat = new DatIrsFat { Baslik = irsaliye, Kalemler = new List<DatIrsFatKalem>() };
            // Lines are read in KalemNo order and merged as they come.
            foreach (pumaCari.EvrakKalem ek in VeriKayit.Liste<pumaCari.EvrakKalem>(scn, null, "EvrakID=@p0", "KalemNo", irsaliye.ID))
            {
                // A negative amount is a return.
                DatIrsFatKalem.Ekle(dat.Kalemler, Kalem(scn, ek.StokID, ek.Miktar < 0 ? 0 : ek.Miktar, ek.Miktar < 0 ? -ek.Miktar : 0, ek.Fiyat, ek.Tutar));
            }
            // A stored line with Miktar -3 enters as Sevk1 0 and Iade1 3, so its Net1 here is -3.
            // Tutar is taken as stored, sign included.
            dat.Kalemler = DatIrsFatKalem.Duzenle(dat.Kalemler);
            return dat;
        }

        /// <summary>
        /// A waybill not posted yet: the pool transaction with that serial; null when there is none.
        /// </summary>
        private static DatIrsFat IrsaliyeHavuzData(SqlConnection scn, string serino)
        {
            pumaHavuz.HavuzIslem havuz = new pumaHavuz.HavuzIslem();
            // Only a pool transaction with Iptal=0 and Durum=0 counts. The serial is matched
            // without the device's depot condition.
            if (!havuz.Load(scn, null, "EvrakSeriNo=@p0 and Iptal=0 and Durum=0", serino)) return null;
            havuz.KalemYukle(scn, null);
            DatIrsFat dat = new DatIrsFat { Kalemler = new List<DatIrsFatKalem>() };
            // The header is built from the pool record in memory only and is not saved. Its Tutar
            // is added up below.
            dat.Baslik = new pumaCari.IrsaliyeFatura { SeriNo = havuz.EvrakSeriNo, Tarih = havuz.Tarih, CariID = havuz.CariID, DepoID = havuz.DepoID, Aciklama = havuz.Aciklama, KaynakTip = havuz.Kaynak };
            foreach (pumaHavuz.HavuzStok hs in havuz.Stoklar)
            {
                // Pool lines keep a positive amount and mark returns with Iade, so returns get a
                // negated total. A return of 2 with Tutar 10 gives Iade1 2 and Tutar -10.
                DatIrsFatKalem.Ekle(dat.Kalemler, Kalem(scn, hs.StokID, hs.Iade ? 0 : hs.Miktar, hs.Iade ? hs.Miktar : 0, hs.Fiyat, hs.Iade ? -hs.Tutar : hs.Tutar));
                // The header total is the net of the lines: 50 shipped and 10 returned add up to
                // 40.
                dat.Baslik.Tutar += hs.Iade ? -hs.Tutar : hs.Tutar;
            }
            dat.Kalemler = DatIrsFatKalem.Duzenle(dat.Kalemler);
            return dat;
        }

        /// <summary>
        /// One waybill line in the stock card's unit.
        /// </summary>
        private static DatIrsFatKalem Kalem(SqlConnection scn, long stokid, double sevk, double iade, double fiyat, double tutar)
        {
            pumaStok.StokKarti stok = new pumaStok.StokKarti();
            stok.Load(scn, null, stokid);
            // Birim2 is set to an empty string and the second-unit amounts are left at 0. A stock
            // card that does not load leaves code, name and unit as the empty card has them.
            return new DatIrsFatKalem { StokID = stokid, StokKod = stok.Kod, StokIsim = stok.Isim, Birim1 = stok.Birim, Birim2 = "", Sevk1 = sevk, Iade1 = iade, Fiyat = fiyat, Tutar = tutar };
        }

        /// <summary>
        /// The text gzipped, in Base64.
        /// </summary>
        private static string pack(string text)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The gzip stream must be closed before ToArray, which the end of this using block
                // does, so that the final block and footer are in the buffer. Reading ms inside
                // the block would give a cut-off stream.
                using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
                {
                    byte[] veri = Encoding.UTF8.GetBytes(text);
                    gz.Write(veri, 0, veri.Length);
                }
                // A receiver reverses this: Base64-decode, gunzip, then read the bytes as UTF-8.
                return Convert.ToBase64String(ms.ToArray());
            }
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
                // A field matches by its name plus "=", so "Miktar" does not match "MiktarX=1",
                // and the first match wins. Values cannot hold spaces because the line is split on
                // them: "#SEVKIYAT SevkNo=7 Miktar=2.5" gives "7" for SevkNo.
                if (strAlan.StartsWith(Field + "=")) return strAlan.Substring(Field.Length + 1);
            }
            return "";
        }

        /// <summary>
        /// Numbers travel with a point for decimals, whatever the culture.
        /// </summary>
        public static string DblToTxt(double Number)
        {
            // Example: 2.5 becomes "2.5" even where the current culture would write "2,5".
            return Number.ToString(CultureInfo.InvariantCulture);
        }

        public static double TxtToDbl(string Number)
        {
            double dblSonuc;
            // Text that does not parse returns 0, because TryParse sets its out value to 0 on
            // failure. That covers the empty string GetValue gives for a missing field. "1,5" also
            // fails and gives 0, since thousands separators are not allowed.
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

        private static string EIrsaliyeSeriNo(SqlConnection scn, int yil, pumaMerkez.MobilCihaz moc)
        {
            // The next number of the device's series in that year: series + year + 9 digits.
            ResultInfo objSonuc = VeriKayit.Calistir(scn, null, "update EIrsaliyeSeri set SonNo=SonNo+1 where Seri=@p0 and Yil=@p1", moc.EIrsaliyeSeri, yil);
            // A Tag of 0 from the update leads to inserting the year's row with SonNo 1, which is
            // then the number read back.
            if (objSonuc.Success && (int)objSonuc.Tag == 0)
                VeriKayit.Calistir(scn, null, "insert into EIrsaliyeSeri (Seri, Yil, SonNo) values (@p0, @p1, 1)", moc.EIrsaliyeSeri, yil);
            using (SqlCommand scmd = VeriKayit.Komut(scn, null, "select SonNo from EIrsaliyeSeri where Seri=@p0 and Yil=@p1", moc.EIrsaliyeSeri, yil))
            {
                // D9 pads to nine digits: series "ABC" with SonNo 42 gives "ABC" followed by the
                // year and "000000042".
                return moc.EIrsaliyeSeri + yil.ToString() + convert.cint(scmd.ExecuteScalar()).ToString("D9");
            }
        }

        public static string EIrsaliyeSeriNo(string ConStr, pumaMerkez.MobilCihaz moc)
        {
            using (SqlConnection scn = new SqlConnection(Program.FirmaConStr(moc.VeriTabani)))
            {
                scn.Open();
                // The year comes from the server's local clock, so the first call in a new year
                // starts that year's sequence at 1.
                return EIrsaliyeSeriNo(scn, DateTime.Now.Year, moc);
            }
        }

        /// <summary>
        /// The data a device gets, by table: the stock cards with their prices changed since
        /// degisim and, for all of it (degisim empty), its depot, customer and user too.
        /// </summary>
        internal static Hashtable CihazVeri(string ConStrMerkez, string ConStr, pumaMerkez.MobilCihaz moc, DateTime degisim)
        {
            pumaMOCData mocData = new pumaMOCData(moc);
            Hashtable veri = new Hashtable();
            using (SqlConnection scn = new SqlConnection(Program.FirmaConStr(moc.VeriTabani)))
            {
                scn.Open();
                // Stock cards whose DegisimZamani is at or after degisim, ordered by code.
                // GetResetData passes Tarih.Bos here.
                veri["StokKarti"] = VeriKayit.Liste<pumaStok.StokKarti>(scn, null, "DegisimZamani>=@p0", "Kod", degisim);
                // Any degisim later than Tarih.Bos is an update and returns the stock cards alone.
                // Only the reset call goes on to add the depot, customer and user.
                if (degisim > Tarih.Bos) return veri;
                veri["StokDepo"] = VeriKayit.Liste<pumaStok.StokDepo>(scn, null, "ID=@p0", "", mocData.DepoID);
                veri["CariKart"] = VeriKayit.Liste<pumaCari.CariKart>(scn, null, "ID=@p0", "", mocData.CariID);
            }
            // The user is read from the central database, not the company one.
            using (SqlConnection scn = new SqlConnection(ConStrMerkez))
            {
                scn.Open();
                veri["Kullanici"] = VeriKayit.Liste<pumaMerkez.Kullanici>(scn, null, "ID=@p0", "", mocData.KullaniciID);
            }
            return veri;
        }

        //Servisten Gelen Veriyi Çözme

        /// <summary>
        /// All the device's data as JSON, by table, with the time to ask for updates from.
        /// </summary>
        public static string GetResetData(string ConStrMerkez, string ConStr, pumaMerkez.MobilCihaz moc, DateTime ResetDate)
        {
            Hashtable veri = CihazVeri(ConStrMerkez, ConStr, moc, Tarih.Bos);
            veri["ResetDate"] = ResetDate.ToString("yyyyMMddHHmmss");
            return JSON.JsonEncode(veri);
        }

        public static string GetUpdateData(string ConStrMerkez, string ConStr, pumaMerkez.MobilCihaz moc, DateTime UpdateTime, DateTime ResetDate)
        {
            Hashtable veri = CihazVeri(ConStrMerkez, ConStr, moc, UpdateTime);
            // An update with no changed stock cards answers an empty string instead of JSON, so
            // ResetDate is not sent then.
            if (((IList)veri["StokKarti"]).Count == 0) return "";
            veri["ResetDate"] = ResetDate.ToString("yyyyMMddHHmmss");
            return JSON.JsonEncode(veri);
        }

        /// <summary>
        /// The report data: statements filling the device's CariHareket with its customer's
        /// account movements.
        /// </summary>
        public static ArrayList GetData(string ConStr, pumaMerkez.MobilCihaz moc)
        {
            // The first statement empties the device's table, so running the list replaces its
            // movements rather than adding to them. Movements follow in date order, then ID order.
            ArrayList data = new ArrayList { "DELETE FROM CariHareket" };
            using (SqlConnection scn = new SqlConnection(Program.FirmaConStr(moc.VeriTabani)))
            {
                scn.Open();
                foreach (pumaCari.CariHareket ch in VeriKayit.Liste<pumaCari.CariHareket>(scn, null, "CariID=@p0", "Tarih, ID", moc.CariID))
                    data.Add(pumaMOCAS.Deyim("CariHareket", ch));
            }
            return data;
        }

        public static pumaSistem.ResultInfo SaveData(SqlConnection scn, SqlTransaction trn, pumaMerkez.MobilCihaz moc, pumaMOCSevkiyat mocSevkiyat, pumaServiceHavuz havuz, string Data)
        {
            // One queued record: its lines, one a line, all added first and then saved together.
            pumaMOCData mocData = new pumaMOCData(moc);
            pumaSistem.ResultInfo objSonuc;
            // Data is trimmed before splitting, so a trailing newline adds no empty line. Each
            // line is trimmed as well, which drops the \r of \r\n endings.
            foreach (string strSatir in Data.Trim().Split('\n'))
            {
                objSonuc = SaveObject(scn, trn, mocData, mocSevkiyat, havuz, strSatir.Trim());
                // The first failing line ends the call before either Kaydet runs.
                if (!objSonuc.Success) return objSonuc;
            }
            objSonuc = mocSevkiyat.Kaydet(scn, trn, mocData);
            // Pool documents are saved only after the dispatch data saved successfully. A pool
            // failure is turned into a failed result with its own message.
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
            // Any other first token is rejected, including the empty one that a blank line in the
            // middle of Data gives.
            if (strTur != "#SEVKIYAT" && strTur != "#TAHSILAT" && strTur != "#ARACSEVK" && strTur != "#TRANSFER" && strTur != "#SIPARIS")
                return new pumaSistem.ResultInfo(false, "Bilinmeyen kayıt: " + strTur, null);

            // ParseExact throws on a missing or badly formed Tarih, so such a line raises an
            // exception instead of returning a failed result.
            DateTime dtmTarih = DateTime.ParseExact(GetValue(Data, "Tarih"), "yyyyMMdd", null);
            // Deger reads the number and drops its fraction, and a missing field gives 0:
            // SevkNo=7.9 gives 7.
            int intSevkNo = (int)Deger(Data, "SevkNo");
            long lngStokID = Deger(Data, "StokID");
            double dblMiktar = TxtToDbl(GetValue(Data, "Miktar"));
            pumaSistem.ResultInfo objSonuc = new pumaSistem.ResultInfo(true, "", null);
            if (strTur == "#SEVKIYAT" || strTur == "#TAHSILAT")
            {
                // A #TAHSILAT line passes no stock card, so only the vehicle and the customer are
                // checked for it.
                objSonuc = SevkiyatKayit_Kontrol(scn, trn, dtmTarih, intSevkNo, mocData.DepoID, mocData.KullaniciID, Deger(Data, "GuzergahID"),
                    Kart<pumaCari.CariKart>(scn, trn, Deger(Data, "CariID")), strTur == "#SEVKIYAT" ? Kart<pumaStok.StokKarti>(scn, trn, lngStokID) : null);
                if (objSonuc.Success && strTur == "#SEVKIYAT") mocSevkiyat.SevkiyatEkle(scn, trn, mocData, Data);
                if (objSonuc.Success && strTur == "#TAHSILAT") mocSevkiyat.TahsilatEkle(scn, trn, mocData, Data);
            }
            else if (strTur == "#ARACSEVK")
            {
                // Checks the device's own depot as the vehicle, with route 0. A missing source
                // depot returns its own failure even when the vehicle check has already failed.
                objSonuc = SevkiyatKayit_Kontrol(scn, trn, dtmTarih, intSevkNo, mocData.DepoID, mocData.KullaniciID, 0);
                pumaStok.StokDepo objDepo = Kart<pumaStok.StokDepo>(scn, trn, Deger(Data, "DepoID"));
                if (objDepo.ID == 0) return new pumaSistem.ResultInfo(false, "Depo bulunamadı", null);
                // The pool document goes from the line's DepoID depot to the device's depot. Lines
                // with the same date, dispatch number and depot pair share one document.
                if (objSonuc.Success) havuz.AracSevkTablo(dtmTarih, intSevkNo, objDepo, Kart<pumaStok.StokDepo>(scn, trn, mocData.DepoID)).Ekle(lngStokID, objDepo.ID, dblMiktar, 0, false, "");
            }
            else if (strTur == "#TRANSFER")
            {
                // Transfers are grouped by date and depot pair only, so every transfer line
                // between the same two depots on one day joins one document.
                pumaStok.StokDepo objCikis = Kart<pumaStok.StokDepo>(scn, trn, Deger(Data, "CikisDepoID")), objGiris = Kart<pumaStok.StokDepo>(scn, trn, Deger(Data, "GirisDepoID"));
                if (objCikis.ID == 0 || objGiris.ID == 0) return new pumaSistem.ResultInfo(false, "Depo bulunamadı", null);
                havuz.StokTransferTablo(dtmTarih, objCikis, objGiris).Ekle(lngStokID, objCikis.ID, dblMiktar, 0, false, "");
            }
            else
            {
                pumaCari.CariKart objCari = Kart<pumaCari.CariKart>(scn, trn, Deger(Data, "CariID"));
                pumaStok.StokDepo objHedef = Kart<pumaStok.StokDepo>(scn, trn, Deger(Data, "HedefDepoID"));
                if (objCari.ID == 0 || objHedef.ID == 0) return new pumaSistem.ResultInfo(false, "Cari ya da depo bulunamadı", null);
                // Orders are grouped by Tip and SeriNo. The first line of a group sets its
                // customer, date and depots, and later lines with the same key only add stock,
                // taken from the device's depot.
                havuz.Siparis((int)Deger(Data, "Tip"), dtmTarih, objCari, Kart<pumaStok.StokDepo>(scn, trn, mocData.DepoID), objHedef, GetValue(Data, "SeriNo")).Stok.Ekle(lngStokID, mocData.DepoID, dblMiktar, TxtToDbl(GetValue(Data, "Fiyat")), false, "");
            }
            // For #TRANSFER and #SIPARIS this is still the initial success, since they run no key
            // check beyond the card lookups above.
            return objSonuc;
        }

        /// <summary>
        /// A whole-number field of a record line (0 when it lacks it).
        /// </summary>
        internal static long Deger(string Data, string Field)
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
        internal static pumaSistem.ResultInfo SevkiyatKayit_Kontrol(SqlConnection scn, SqlTransaction trn, DateTime Tarih, int SevkNo, long AracID, long SurucuID, long GuzergahID, pumaCari.CariKart Cari, pumaStok.StokKarti Stok)
        {
            // Checks run in this order: vehicle, customer, stock. The first failure is returned,
            // and the vehicle's failure message includes its ID.
            if (!new pumaStok.StokDepo().Load(scn, trn, AracID)) return new pumaSistem.ResultInfo(false, "Araç bulunamadı: " + AracID, null);
            if (Cari != null && Cari.ID == 0) return new pumaSistem.ResultInfo(false, "Cari bulunamadı", null);
            if (Stok != null && Stok.ID == 0) return new pumaSistem.ResultInfo(false, "Stok bulunamadı", null);
            return new pumaSistem.ResultInfo(true, "", null);
        }

        #endregion
    }
}
