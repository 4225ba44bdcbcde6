using System.Data.SqlClient;
using System.Runtime.CompilerServices;

namespace pumaService
{
    /// <summary>
    /// İrsaliye Fatura Bilgisi Entegrasyon Servisi
    /// </summary>
    public partial class IrsFatBilgi
    {
        /// <summary>
        /// Taşıyıcı Tipi
        /// </summary>
        public enum Tip
        {
            /// <summary>
            /// Araç
            /// </summary>
            TasiyiciArac = 110,
            
            /// <summary>
            /// Şahıs
            /// </summary>
            TasiyiciSahis = 120,
            
            /// <summary>
            /// Firma
            /// </summary>
            TasiyiciFirma = 130,
            
            /// <summary>
            /// Siparis Belge Referansı
            /// </summary>
            RefSiparis = 210,
            
            /// <summary>
            /// Irsaliye Fatura Belge Referansı
            /// </summary>
            RefIrsaliye = 220
        };

        /// <summary>
        /// Taşıyıcı Saha
        /// </summary>
        public enum TasiyiciSaha
        {
            /// <summary>
            /// Plaka
            /// </summary>
            Plaka = 0,
            
            /// <summary>
            /// TCKN
            /// </summary>
            TCKN = 110,
            
            /// <summary>
            /// Isim
            /// </summary>
            Isim = 120,
            
            /// <summary>
            /// Soyad
            /// </summary>
            Soyad = 130,
            
            /// <summary>
            /// VKN
            /// </summary>
            VKN = 210,
            
            /// <summary>
            /// Unvan
            /// </summary>
            Unvan = 220
        };

        /// <summary>
        /// Taşıyıcı Sınıfı
        /// </summary>
        public class Tasiyici
        {
            /// <summary>
            /// Araç Mı
            /// </summary>
            public bool Arac
            {
                // Getter-only, so only the constructor can assign it; unassigned, it reads false.
                // Arac, Sahis and Firma can all read false at once.
                [MethodImpl(MethodImplOptions.NoInlining)] get;
            }
            
            /// <summary>
            /// Sahis Mi
            /// </summary>
            public bool Sahis
            {
                // Read-only after construction; unassigned, it reads false.
                [MethodImpl(MethodImplOptions.NoInlining)] get;
            }
            
            /// <summary>
            /// Firma Mı
            /// </summary>
            public bool Firma
            {
                // Read-only after construction; unassigned, it reads false.
                [MethodImpl(MethodImplOptions.NoInlining)] get;
            }
            
            /// <summary>
            /// Plaka
            /// </summary>
            public string Plaka
            {
                // Only the constructor can set it; unassigned, it reads null, not an empty string.
                [MethodImpl(MethodImplOptions.NoInlining)] get;
            }
            
            /// <summary>
            /// TCKN
            /// </summary>
            public string TCKN
            {
                // Only the constructor can set it; unassigned, it reads null.
                [MethodImpl(MethodImplOptions.NoInlining)] get;
            }
            
            /// <summary>
            /// Isim
            /// </summary>
            public string Isim
            {
                // Only the constructor can set it; unassigned, it reads null.
                [MethodImpl(MethodImplOptions.NoInlining)] get;
            }
            
            /// <summary>
            /// Soyad
            /// </summary>
            public string Soyad
            {
                // Only the constructor can set it; unassigned, it reads null.
                [MethodImpl(MethodImplOptions.NoInlining)] get;
            }
            
            /// <summary>
            /// VKN
            /// </summary>
            public string VKN
            {
                // Only the constructor can set it; unassigned, it reads null.
                [MethodImpl(MethodImplOptions.NoInlining)] get;
            }
            
            /// <summary>
            /// Unvan
            /// </summary>
            public string Unvan
            {
                // Only the constructor can set it; unassigned, it reads null.
                [MethodImpl(MethodImplOptions.NoInlining)] get;
            }
            
            /// <summary>
            /// Nesne Tipi
            /// </summary>
            public string NesneTip
            {
                // Only the constructor can set it; unassigned, it reads null.
                [MethodImpl(MethodImplOptions.NoInlining)] get;
            }
            
            /// <summary>
            /// Nesne ID
            /// </summary>
            public long NesneID
            {
                // Only the constructor can set it; unassigned, it reads 0.
                [MethodImpl(MethodImplOptions.NoInlining)] get;
            }

            /// <summary>
            /// Taşıyıcı Constructor
            /// </summary>
            /// <param name="scn">SqlConnection</param>
            /// <param name="trn">SqlTransaction</param>
            /// <param name="id">ID</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Tasiyici(SqlConnection scn, SqlTransaction trn, long id)
            {
            }

			/// <summary>
			/// Geçerlilik Kontrolü
			/// </summary>
			/// <returns>bool</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool Kontrol()
			{
				// Reports valid whichever of Arac, Sahis or Firma is set and whether Plaka, TCKN
				// or VKN are null.
				return true;
			}
        }
    }
}
