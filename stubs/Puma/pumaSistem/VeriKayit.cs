// Stand-in for the shared pumaSistem library's table records (not in this repository): a data
// class maps one table of the same name, one public field a column, keyed by its ID column.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace pumaSistem
{
    public abstract class VeriKayit
    {
        public long ID;

        protected virtual string Tablo { get { return GetType().Name; } }

        private IEnumerable<FieldInfo> Alanlar()
        {
            return GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.Name != "ID" && (f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.FieldType == typeof(DateTime)));
        }

        /// <summary>
        /// Loads the first row that the condition (values as @p0, @p1…) finds; false when none.
        /// </summary>
        public bool Load(SqlConnection scn, SqlTransaction trn, string kosul, params object[] degerler)
        {
            using (SqlCommand scmd = Komut(scn, trn, "select top 1 * from " + Tablo + " where " + kosul, degerler))
            using (SqlDataReader enm = scmd.ExecuteReader())
            {
                if (!enm.Read()) return false;
                Oku(enm);
            }
            return true;
        }

        public bool Load(SqlConnection scn, SqlTransaction trn, long id)
        {
            return Load(scn, trn, "ID=@p0", id);
        }

        private void Oku(SqlDataReader enm)
        {
            ID = Convert.ToInt64(enm["ID"]);
            foreach (FieldInfo alan in Alanlar())
            {
                object deger = enm[alan.Name];
                if (deger != DBNull.Value) alan.SetValue(this, Convert.ChangeType(deger, alan.FieldType));
            }
        }

        /// <summary>
        /// Inserts a new record (setting its ID) or updates the one with this ID.
        /// </summary>
        public virtual ResultInfo Save(SqlConnection scn, SqlTransaction trn)
        {
            List<FieldInfo> alanlar = Alanlar().ToList();
            object[] degerler = alanlar.Select(a => Deger(a.GetValue(this))).Concat(new object[] { ID }).ToArray();
            string sql = ID > 0
                ? "update " + Tablo + " set " + string.Join(", ", alanlar.Select((a, i) => a.Name + "=@p" + i)) + " where ID=@p" + alanlar.Count
                : "insert into " + Tablo + " (" + string.Join(", ", alanlar.Select(a => a.Name)) + ") values (" + string.Join(", ", alanlar.Select((a, i) => "@p" + i)) + "); select cast(scope_identity() as bigint)";
            try
            {
                using (SqlCommand scmd = Komut(scn, trn, sql, degerler))
                {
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

        private static object Deger(object deger)
        {
            if (deger is DateTime && (DateTime)deger == DateTime.MinValue) return Tarih.Bos;
            return deger ?? "";
        }

        public virtual ResultInfo Delete(SqlConnection scn, SqlTransaction trn)
        {
            return Calistir(scn, trn, "delete from " + Tablo + " where ID=@p0", ID);
        }

        public static List<T> Liste<T>(SqlConnection scn, SqlTransaction trn, string kosul, string siralama, params object[] degerler) where T : VeriKayit, new()
        {
            List<T> liste = new List<T>();
            string sql = "select * from " + new T().Tablo + (string.IsNullOrEmpty(kosul) ? "" : " where " + kosul) + (string.IsNullOrEmpty(siralama) ? "" : " order by " + siralama);
            using (SqlCommand scmd = Komut(scn, trn, sql, degerler))
            using (SqlDataReader enm = scmd.ExecuteReader())
            {
                while (enm.Read())
                {
                    T kayit = new T();
                    kayit.Oku(enm);
                    liste.Add(kayit);
                }
            }
            return liste;
        }

        public static ResultInfo Calistir(SqlConnection scn, SqlTransaction trn, string sql, params object[] degerler)
        {
            try
            {
                using (SqlCommand scmd = Komut(scn, trn, sql, degerler))
                {
                    return new ResultInfo(true, "", scmd.ExecuteNonQuery());
                }
            }
            catch (SqlException ex)
            {
                return new ResultInfo(false, ex.Message, null);
            }
        }

        public static SqlCommand Komut(SqlConnection scn, SqlTransaction trn, string sql, params object[] degerler)
        {
            SqlCommand scmd = new SqlCommand(sql, scn, trn);
            for (int i = 0; i < degerler.Length; i++) scmd.Parameters.AddWithValue("@p" + i, degerler[i]);
            return scmd;
        }
    }

    /// <summary>
    /// The rows of one table that a condition finds, in the given order.
    /// </summary>
    public class VeriKayitList<T> : List<T> where T : VeriKayit, new()
    {
        public void Load(SqlConnection scn, SqlTransaction trn, string kosul, string siralama, params object[] degerler)
        {
            Clear();
            AddRange(VeriKayit.Liste<T>(scn, trn, kosul, siralama, degerler));
        }
    }
}
