/*
 * Holds a list of IslemKalem objects filled from one SELECT on the IslemKalem table, and finds
 * items in it by their key fields. Load builds each item with the key-only IslemKalem constructor,
 * so no extra query runs per row, and then copies the other columns through the property setters.
 * IndexOf scans the list in order, and the key indexer wraps it, giving back the first match or
 * null. Load appends to whatever the list already holds, so Init (Clear) must be called first to
 * start from an empty list.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using pumaSistem;

#endregion

namespace pumaKIOSK_DB
{
    /// <summary>
    ///     This object represents the properties and methods of a list of IslemKalemList.
    /// </summary>
    public class IslemKalemList : List<IslemKalem>
    {
        /// <summary>
        ///     This method sets the class variables equal to their default values.
        /// </summary>
        public void Init()
        {
            // Clear empties the list; Load never clears it, so calling Load twice without Init
            // leaves the first batch in place with the second batch after it.
            Clear();
        }

        /// <summary>
        ///     <font color="#0066FF">IslemKalem</font>'leri okuyarak liste halinde içerisine doldurur
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <param name="SqlWhere">WHERE cumlesi</param>
        /// <param name="SqlOrder">ORDER BY cumlesi</param>
        /// <returns>ResultInfo</returns>
        public ResultInfo Load(SqlConnection scn, SqlTransaction trn, string SqlWhere, string SqlOrder)
        {
            ResultInfo oResult = new ResultInfo();

            try
            {
                // The column list matches the single-row Load and Save in IslemKalem; a name
                // missing here makes the per-row reads below throw, and the catch reports the
                // exception message.
                string sSql =
                    "SELECT"
                    +
                    " Firma,ID,KaynakTip,KaynakID,KullaniciID,IslemZamani,IslemKonum,IslemTarih,IslemGurup,IslemKod,IslemIsim,KalemNo,IslemBarkod,KalemBarkod,CariID,BA,KarsiCariID,DepoID,GC,KarsiDepoID,StokID,BayatStok,Miktar1,Birim1,Miktar2,Birim2,DFiyat,ParaBirimi,Kur,Fiyat,IskontoYuzde,DIskontoTutar,IskontoTutar,KDVYuzde,KDVDahil,DKDVTutar,KDVTutar,DTutar,Tutar,ToplamTutar,OdemeTipi,OdemeBilgi,Aciklama,VadeTarihi,Entegrasyon,IslemSonucID,KayitTip,KayitID,GuzergahID,MasrafMerkeziID,MasrafID,MasrafGun,EvrakTip,EvrakTarih,EvrakSeriNo,EvrakID,Kod1,Kod2,Kod3,Kod4,IslemKriter1,IslemKriter2,IslemKriter3,IslemKriter4,IslemKriter5,IslemKriter6,IslemKriter7,IslemKriter8,IslemKriter9,IslemKriter10,IslemBarkodKasa,POSID,POSFisReferans"
                    +
                    " FROM IslemKalem";
                // SqlWhere and SqlOrder are appended exactly as given, so each must bring its own
                // leading space and keyword, for example " WHERE KaynakID=5" and " ORDER BY
                // KalemNo". Either may be "", but a null one is simply skipped by string
                // concatenation.
                sSql = sSql + SqlWhere + SqlOrder;
                oResult.sLastSqlStatement = sSql;

                // No parameters are bound, so any value in SqlWhere must be written into the text
                // itself.
                SqlDataAdapter scmd = new SqlDataAdapter(sSql, scn);
                scmd.SelectCommand.CommandTimeout = 900;
                if (trn != null) scmd.SelectCommand.Transaction = trn;

                DataSet ds = new DataSet();

                scmd.Fill(ds);

                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // The key fields have no setters, so they can only be passed through
                            // this constructor; it calls Init and does not touch the database.
                            IslemKalem oItem = new IslemKalem((long)convert.cdbl(ds.Tables[0].Rows[i]["ID"]),
                                                              ds.Tables[0].Rows[i]["Firma"].ToString(),
                                                              ds.Tables[0].Rows[i]["KaynakTip"].ToString(),
                                                              (long)convert.cdbl(ds.Tables[0].Rows[i]["KaynakID"]),
                                                              (long)convert.cdbl(ds.Tables[0].Rows[i]["KullaniciID"]),
                                                              Convert.ToDateTime(ds.Tables[0].Rows[i]["IslemZamani"]),
                                                              ds.Tables[0].Rows[i]["IslemKod"].ToString(),
                                                              convert.cint(ds.Tables[0].Rows[i]["KalemNo"]));

                            // Each remaining column goes through its property setter. DBNull text
                            // becomes "", while a NULL date or bit column makes Convert throw and
                            // ends the whole load in the catch.
                            oItem.IslemKonum = ds.Tables[0].Rows[i]["IslemKonum"].ToString();
                            oItem.IslemTarih = Convert.ToDateTime(ds.Tables[0].Rows[i]["IslemTarih"]);
                            oItem.IslemGurup = ds.Tables[0].Rows[i]["IslemGurup"].ToString();
                            oItem.IslemIsim = ds.Tables[0].Rows[i]["IslemIsim"].ToString();
                            oItem.IslemBarkod = ds.Tables[0].Rows[i]["IslemBarkod"].ToString();
                            oItem.KalemBarkod = ds.Tables[0].Rows[i]["KalemBarkod"].ToString();
                            oItem.CariID = (long)convert.cdbl(ds.Tables[0].Rows[i]["CariID"]);
                            oItem.BA = ds.Tables[0].Rows[i]["BA"].ToString();
                            oItem.KarsiCariID = (long)convert.cdbl(ds.Tables[0].Rows[i]["KarsiCariID"]);
                            oItem.DepoID = (long)convert.cdbl(ds.Tables[0].Rows[i]["DepoID"]);
                            oItem.GC = ds.Tables[0].Rows[i]["GC"].ToString();
                            oItem.KarsiDepoID = (long)convert.cdbl(ds.Tables[0].Rows[i]["KarsiDepoID"]);
                            oItem.StokID = (long)convert.cdbl(ds.Tables[0].Rows[i]["StokID"]);
                            oItem.BayatStok = Convert.ToBoolean(ds.Tables[0].Rows[i]["BayatStok"]);
                            oItem.Miktar1 = convert.cdbl(ds.Tables[0].Rows[i]["Miktar1"]);
                            oItem.Birim1 = ds.Tables[0].Rows[i]["Birim1"].ToString();
                            oItem.Miktar2 = convert.cdbl(ds.Tables[0].Rows[i]["Miktar2"]);
                            oItem.Birim2 = ds.Tables[0].Rows[i]["Birim2"].ToString();
                            oItem.DFiyat = convert.cdbl(ds.Tables[0].Rows[i]["DFiyat"]);
                            oItem.ParaBirimi = ds.Tables[0].Rows[i]["ParaBirimi"].ToString();
                            oItem.Kur = convert.cdbl(ds.Tables[0].Rows[i]["Kur"]);
                            oItem.Fiyat = convert.cdbl(ds.Tables[0].Rows[i]["Fiyat"]);
                            oItem.IskontoYuzde = convert.cdbl(ds.Tables[0].Rows[i]["IskontoYuzde"]);
                            oItem.DIskontoTutar = convert.cdbl(ds.Tables[0].Rows[i]["DIskontoTutar"]);
                            oItem.IskontoTutar = convert.cdbl(ds.Tables[0].Rows[i]["IskontoTutar"]);
                            oItem.KDVYuzde = convert.cdbl(ds.Tables[0].Rows[i]["KDVYuzde"]);
                            oItem.KDVDahil = Convert.ToBoolean(ds.Tables[0].Rows[i]["KDVDahil"]);
                            oItem.DKDVTutar = convert.cdbl(ds.Tables[0].Rows[i]["DKDVTutar"]);
                            oItem.KDVTutar = convert.cdbl(ds.Tables[0].Rows[i]["KDVTutar"]);
                            oItem.DTutar = convert.cdbl(ds.Tables[0].Rows[i]["DTutar"]);
                            oItem.Tutar = convert.cdbl(ds.Tables[0].Rows[i]["Tutar"]);
                            oItem.ToplamTutar = convert.cdbl(ds.Tables[0].Rows[i]["ToplamTutar"]);
                            oItem.OdemeTipi = convert.cint(ds.Tables[0].Rows[i]["OdemeTipi"]);
                            oItem.OdemeBilgi = ds.Tables[0].Rows[i]["OdemeBilgi"].ToString();
                            oItem.Aciklama = ds.Tables[0].Rows[i]["Aciklama"].ToString();
                            oItem.VadeTarihi = Convert.ToDateTime(ds.Tables[0].Rows[i]["VadeTarihi"]);
                            oItem.Entegrasyon = Convert.ToBoolean(ds.Tables[0].Rows[i]["Entegrasyon"]);
                            oItem.IslemSonucID = (long)convert.cdbl(ds.Tables[0].Rows[i]["IslemSonucID"]);
                            oItem.KayitTip = ds.Tables[0].Rows[i]["KayitTip"].ToString();
                            oItem.KayitID = (long)convert.cdbl(ds.Tables[0].Rows[i]["KayitID"]);
                            oItem.GuzergahID = (long)convert.cdbl(ds.Tables[0].Rows[i]["GuzergahID"]);
                            oItem.MasrafMerkeziID = (long)convert.cdbl(ds.Tables[0].Rows[i]["MasrafMerkeziID"]);
                            oItem.MasrafID = (long)convert.cdbl(ds.Tables[0].Rows[i]["MasrafID"]);
                            oItem.MasrafGun = convert.cint(ds.Tables[0].Rows[i]["MasrafGun"]);
                            oItem.EvrakTip = ds.Tables[0].Rows[i]["EvrakTip"].ToString();
                            oItem.EvrakTarih = Convert.ToDateTime(ds.Tables[0].Rows[i]["EvrakTarih"]);
                            oItem.EvrakSeriNo = ds.Tables[0].Rows[i]["EvrakSeriNo"].ToString();
                            oItem.EvrakID = (long)convert.cdbl(ds.Tables[0].Rows[i]["EvrakID"]);
                            oItem.Kod1 = ds.Tables[0].Rows[i]["Kod1"].ToString();
                            oItem.Kod2 = ds.Tables[0].Rows[i]["Kod2"].ToString();
                            oItem.Kod3 = ds.Tables[0].Rows[i]["Kod3"].ToString();
                            oItem.Kod4 = ds.Tables[0].Rows[i]["Kod4"].ToString();
                            oItem.IslemKriter1 = ds.Tables[0].Rows[i]["IslemKriter1"].ToString();
                            oItem.IslemKriter2 = ds.Tables[0].Rows[i]["IslemKriter2"].ToString();
                            oItem.IslemKriter3 = ds.Tables[0].Rows[i]["IslemKriter3"].ToString();
                            oItem.IslemKriter4 = ds.Tables[0].Rows[i]["IslemKriter4"].ToString();
                            oItem.IslemKriter5 = ds.Tables[0].Rows[i]["IslemKriter5"].ToString();
                            oItem.IslemKriter6 = ds.Tables[0].Rows[i]["IslemKriter6"].ToString();
                            oItem.IslemKriter7 = ds.Tables[0].Rows[i]["IslemKriter7"].ToString();
                            oItem.IslemKriter8 = ds.Tables[0].Rows[i]["IslemKriter8"].ToString();
                            oItem.IslemKriter9 = ds.Tables[0].Rows[i]["IslemKriter9"].ToString();
                            oItem.IslemKriter10 = ds.Tables[0].Rows[i]["IslemKriter10"].ToString();
                            oItem.IslemBarkodKasa = Convert.ToBoolean(ds.Tables[0].Rows[i]["IslemBarkodKasa"]);
                            oItem.POSID = (long)convert.cdbl(ds.Tables[0].Rows[i]["POSID"]);
                            oItem.POSFisReferans = ds.Tables[0].Rows[i]["POSFisReferans"].ToString();

                            // Items are added one by one, so when an exception stops the loop the
                            // list keeps the rows built before the failing one, yet bResult is
                            // false.
                            Add(oItem);
                        }

                        oResult.bResult = true;
                        return oResult;
                    }
                    // A query that matches no rows counts as a failure, with the noDatabaseRow
                    // prefix and the type name "pumaKIOSK_DB.IslemKalemList".
                    oResult.sMessage = "noDatabaseRow" + GetType().ToString();
                    oResult.bResult = false;
                    return oResult;
                }
                oResult.sMessage = "errDatabaseLoad" + GetType().ToString();
                oResult.bResult = false;
                return oResult;
            }
            catch (Exception oException)
            {
                oResult.sMessage = oException.Message;
                oResult.bResult = false;
                return oResult;
            }
        }

        /// <summary>
        ///     <font color="#0066FF">IslemKalem</font>'ler içinde <font color="#0066FF"><b>Key</b></font> alanları aranan
        ///     değerlere eşit olan kaydın sıra numarasını döndürür; bulunamazsa -1 döndürür
        /// </summary>
        /// <param name="Firma">string Firma</param>
        /// <param name="KaynakTip">string KaynakTip</param>
        /// <param name="KaynakID">long KaynakID</param>
        /// <param name="KullaniciID">long KullaniciID</param>
        /// <param name="IslemZamani">DateTime IslemZamani</param>
        /// <param name="IslemKod">string IslemKod</param>
        /// <param name="KalemNo">int KalemNo</param>
        /// <returns>int</returns>
        public int IndexOf(string Firma, string KaynakTip, long KaynakID, long KullaniciID, DateTime IslemZamani,
                           string IslemKod, int KalemNo)
        {
            // Stays -1 only when the try block is left before the loop starts; otherwise the loop
            // position decides the result.
            int iRowIndex = -1;

            try
            {
                iRowIndex = 0;
                // A linear scan from index 0, so the first matching item wins when several items
                // share the same key.
                while (iRowIndex < Count)
                {
                    // ID is not compared, so two items that differ only in ID both match and the
                    // earlier one is returned. The string fields use CompareTo, which is
                    // culture-sensitive, and a null argument makes CompareTo throw.
                    if (Firma.CompareTo(this[iRowIndex].Firma) == 0 && KaynakTip.CompareTo(this[iRowIndex].KaynakTip) == 0 &&
                        KaynakID == this[iRowIndex].KaynakID && KullaniciID == this[iRowIndex].KullaniciID &&
                        IslemZamani == this[iRowIndex].IslemZamani && IslemKod.CompareTo(this[iRowIndex].IslemKod) == 0 &&
                        KalemNo == this[iRowIndex].KalemNo)
                        break;
                    iRowIndex++;
                }
                // Falling off the end leaves iRowIndex equal to Count, which becomes -1. With 3
                // items and no match the loop stops at 3 and -1 is returned; a match at position 1
                // returns 1.
                return iRowIndex < Count ? iRowIndex : -1;
            }
            catch
            {
                // Any exception, such as a null Firma, KaynakTip or IslemKod argument, gives
                // -9999999, which is kept apart from the "not found" -1.
                return -9999999;
            }
        }

        /// <summary>
        ///     <font color="#0066FF"><b>Key</b></font> alanlarındaki değerlerin aratılan değerlere eşit olup olmadığına göre
        ///     <font color="#0066FF">IslemKalem</font> döndürür
        /// </summary>
        /// <param name="Firma">string Firma</param>
        /// <param name="KaynakTip">string KaynakTip</param>
        /// <param name="KaynakID">long KaynakID</param>
        /// <param name="KullaniciID">long KullaniciID</param>
        /// <param name="IslemZamani">DateTime IslemZamani</param>
        /// <param name="IslemKod">string IslemKod</param>
        /// <param name="KalemNo">int KalemNo</param>
        /// <returns>IslemKalem</returns>
        public virtual IslemKalem this[string Firma, string KaynakTip, long KaynakID, long KullaniciID, DateTime IslemZamani,
                                        string IslemKod, int KalemNo]
        {
            get
            {
                int RowIndex = -1;
                try
                {
                    // The same first-match linear search as IndexOf, ID included among the fields
                    // it leaves out.
                    RowIndex = IndexOf(Firma, KaynakTip, KaynakID, KullaniciID, IslemZamani, IslemKod, KalemNo);
                }
                catch
                {
                    RowIndex = -1;
                }

                // A negative index covers both "not found" (-1) and the IndexOf error value
                // (-9999999), so callers get null in both cases and cannot tell them apart.
                if (RowIndex < 0)
                    return null;
                return this[RowIndex];
            }
        }
    }
}
