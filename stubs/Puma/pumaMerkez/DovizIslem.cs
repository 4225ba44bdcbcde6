// Stand-in for the shared pumaMerkez library's exchange-rate update (not in this repository).
using System;
using System.Data.SqlClient;

namespace pumaMerkez
{
    public static class DovizIslem
    {
        public static bool GunlukKur_Guncelle(SqlConnection scn, SqlTransaction trn, DateTime tarih)
        {
            return false;
        }
    }
}
