using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace pumaService
{
    /// <summary>
    /// Havuz Entegrasyon servisleri için kullanılan metodlar
    /// </summary>
    public class HavuzEntegrasyon
    {
        /// <summary>
        /// XML Koru
        /// </summary>
        public bool XMLKoru;

        /// <summary>
        /// Each string key maps to a list, so one key can hold several Item entries. No code in
        /// this class assigns it, so it stays null.
        /// </summary>
        private Dictionary<string, List<Item>> m_dicItem;

        /// <summary>
        /// HavuzEntegrasyon Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HavuzEntegrasyon()
        {
        }

        /// <summary>
        /// Havuzu yeniden incele
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Yenile()
        {
        }

        /// <summary>
        /// bütün firmaları kontrol et ve entegre et
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Uygula()
        {
        }

        /// <summary>
        /// firmayı entegre et
        /// </summary>
        /// <param name="firmadb">Firma database</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UygulaFirma(string firmadb)
        {
        }

        /// <summary>
        /// İlgili Item'i Entegre Et
        /// </summary>
        /// <param name="firmadb">Firma database</param>
        /// <param name="item">Item Bilgisi</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UygulaItem(string firmadb, Item item)
        {
        }

        /// <summary>
        /// Entegrasyon item sınıfı
        /// </summary>
        public class Item
        {
            /// <summary>
            /// Kayıt Türü
            /// </summary>
            public string KayitTip;
            
            /// <summary>
            /// Periyod Bilgisi
            /// </summary>
            public int Periyod;
            
            /// <summary>
            /// Suruyor Bilgisi
            /// </summary>
            public bool Suruyor;
            
            /// <summary>
            /// Son İşlem
            /// </summary>
            public DateTime SonIslem;

            /// <summary>
            /// Item Constructor
            /// </summary>
            /// <param name="kayittip">Kayıt Tipi</param>
            /// <param name="periyod">Periyod Bilgisi</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Item(string kayittip, int periyod)
            {
            }

            /// <summary>
            /// item hazır mı
            /// </summary>
            /// <returns>hazır durumu</returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool Hazir()
            {
                // Reports ready regardless of Periyod, Suruyor or SonIslem, so a zero or negative
                // period does not hold an item back.
                return true;
            }
        }

    }
}
