// Stand-in for the shared pumaMerkez library's queue record (not in this repository): one row of
// the central ServisEntegrasyon table, keyed by VeriTabani, Yer and SiraNo.
using System;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaMerkez
{
    public class ServisEntegrasyon
    {
        public enum Entegrasyon { Kuyruk, Suruyor, Tamam, Hata }

        public long ID { get; private set; }
        public string VeriTabani { get; private set; }
        public string Yer { get; private set; }
        public long SiraNo { get; private set; }
        public string Kayit { get; set; }
        public Entegrasyon Entegrason { get; set; }
        public DateTime KayitZamani { get; set; }
        public DateTime EntegrasyonZamani { get; set; }

        /// <summary>
        /// Loads the record with that key; a new record keeps an empty Kayit.
        /// </summary>
        public ServisEntegrasyon(SqlConnection scn, SqlTransaction trn, string veritabani, string yer, long sirano)
        {
            VeriTabani = veritabani;
            Yer = yer;
            SiraNo = sirano;
            Kayit = "";
            KayitZamani = DateTime.Now;
            EntegrasyonZamani = Tarih.Bos;
            using (SqlCommand scmd = Komut(scn, trn, "select ID, Kayit, Entegrasyon, KayitZamani, EntegrasyonZamani from ServisEntegrasyon where VeriTabani=@VeriTabani and Yer=@Yer and SiraNo=@SiraNo"))
            using (SqlDataReader enm = scmd.ExecuteReader())
            {
                if (enm.Read())
                {
                    ID = enm.GetInt64(0);
                    Kayit = enm.GetString(1);
                    Entegrason = (Entegrasyon)enm.GetInt32(2);
                    KayitZamani = enm.GetDateTime(3);
                    EntegrasyonZamani = enm.GetDateTime(4);
                }
            }
        }

        public ResultInfo Save(SqlConnection scn, SqlTransaction trn)
        {
            string sql = ID > 0
                ? "update ServisEntegrasyon set Kayit=@Kayit, Entegrasyon=@Entegrasyon, KayitZamani=@KayitZamani, EntegrasyonZamani=@EntegrasyonZamani where ID=@ID"
                : "insert into ServisEntegrasyon (VeriTabani, Yer, SiraNo, Kayit, Entegrasyon, KayitZamani, EntegrasyonZamani) values (@VeriTabani, @Yer, @SiraNo, @Kayit, @Entegrasyon, @KayitZamani, @EntegrasyonZamani); select cast(scope_identity() as bigint)";
            try
            {
                using (SqlCommand scmd = Komut(scn, trn, sql))
                {
                    scmd.Parameters.AddWithValue("@ID", ID);
                    scmd.Parameters.AddWithValue("@Kayit", Kayit);
                    scmd.Parameters.AddWithValue("@Entegrasyon", (int)Entegrason);
                    scmd.Parameters.AddWithValue("@KayitZamani", KayitZamani);
                    scmd.Parameters.AddWithValue("@EntegrasyonZamani", EntegrasyonZamani);
                    if (ID > 0) scmd.ExecuteNonQuery();
                    else ID = Convert.ToInt64(scmd.ExecuteScalar());
                }
            }
            catch (SqlException ex)
            {
                return new ResultInfo(false, ex.Message, null);
            }
            return new ResultInfo(true, "", ID);
        }

        private SqlCommand Komut(SqlConnection scn, SqlTransaction trn, string sql)
        {
            SqlCommand scmd = new SqlCommand(sql, scn, trn);
            scmd.Parameters.AddWithValue("@VeriTabani", VeriTabani);
            scmd.Parameters.AddWithValue("@Yer", Yer);
            scmd.Parameters.AddWithValue("@SiraNo", SiraNo);
            return scmd;
        }
    }
}
