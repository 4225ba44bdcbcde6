using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using pumaSistem;
using pumaCari;

namespace pumaService
{
    /// <summary>
    /// İrsaliye Fatura Bilgisi Entegrasyon Servisi
    /// </summary>
    public partial class IrsFatBilgi
    {
        /// <summary>
        /// Referans irsaliyeleri getirmek için kullanılır.
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <param name="irsaliye">IrsaliyeFatura</param>
        /// <returns>IrsaliyeFaturaList</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IrsaliyeFaturaList ReferansIrsaliye(SqlConnection scn, SqlTransaction trn, IrsaliyeFatura irsaliye)
        {
            // Returns null rather than an empty IrsaliyeFaturaList, so enumerating the references
            // needs a null check.
            return null;
        }

        /// <summary>
        /// Referans irsaliyeleri kaydetmek için kullanılır.
        /// </summary>
        /// <param name="scn">SqlConnection</param>
        /// <param name="trn">SqlTransaction</param>
        /// <param name="irsaliye">IrsaliyeFatura</param>
        /// <param name="irsaliyeler">IrsaliyeFaturaList</param>
        /// <returns>ResultInfo</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ResultInfo ReferansIrsaliyeKayit(SqlConnection scn, SqlTransaction trn, IrsaliyeFatura irsaliye, IrsaliyeFaturaList irsaliyeler)
        {
            // Returns null for any irsaliyeler, null or empty included.
            return null;
        }

        /// <summary>
        /// IrsFatBilgi Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IrsFatBilgi()
        {
        }
    }
}
