/*
 * Declares a static, process-wide cache of stock, customer, depot, route and code tables, with
 * price, stock status, customer status and transaction plan lists. The static constructor leaves
 * every DataTable null and creates each of the four lists empty. In the code shown, each Yukle and
 * Temizle method has an empty body and assigns nothing. Each list query returns null, and each
 * quantity or balance query returns 0, whatever its arguments. Callers therefore have to handle
 * null results and zero balances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using pumaCari;
using pumaStok;
namespace pumaService
{
	public class pumaOnBellek
	{
		/// <summary>
		/// Nothing shown assigns these tables after the static constructor sets them to null.
		/// </summary>
		private static DataTable m_datStokGurup;
		private static DataTable m_datStok;
		private static DataTable m_datCari;
		private static DataTable m_datDepo;
		private static DataTable m_datGuzergah;
		private static DataTable m_datNesneIslem;
		private static DataTable m_datKartKod;
		/// <summary>
		/// These four lists are created once and shared by every caller in the process.
		/// </summary>
		private static StokFiyatList m_lstFiyat;
		private static StokDurumList m_lstStokDurum;
		private static CariDurumList m_lstCariDurum;
		private static StokIslemPlanList m_lstSIP;
		/// <summary>
		/// Runs once, before the first use of any static member.
		/// </summary>
		static pumaOnBellek()
		{
			m_datStokGurup = null;
			m_datStok = null;
			m_datCari = null;
			m_datDepo = null;
			m_datGuzergah = null;
			m_datNesneIslem = null;
			m_datKartKod = null;
			m_lstFiyat = new StokFiyatList();
			m_lstStokDurum = new StokDurumList();
			m_lstCariDurum = new CariDurumList();
			m_lstSIP = new StokIslemPlanList();
		}
		public pumaOnBellek()
		{
		}
		/// <summary>
		/// Its body is empty, so dat is left unchanged.
		/// </summary>
		private static void setDefaultValue(DataTable dat)
		{
		}
		private static void KartKodTemizle()
		{
		}
		public static void KartKodYukle()
		{
		}
		private static void NesneIslemTemizle()
		{
		}
		public static void NesneIslemYukle()
		{
		}
		public static void StokGurupTemizle()
		{
		}
		public static void StokGurupYukle()
		{
		}
		private static void StokTemizle()
		{
		}
		public static void StokYukle()
		{
		}
		private static void DepoTemizle()
		{
		}
		public static void DepoYukle()
		{
		}
		private static void GuzergahTemizle()
		{
		}
		public static void GuzergahYukle()
		{
		}
		private static void CariTemizle()
		{
		}
		public static void CariYukle()
		{
		}
		/// <summary>
		/// Returns null for any table, condition and ordering.
		/// </summary>
		public static DataTable Liste(string Tablo, string Kosul, string Siralama)
		{
			return null;
		}
		public static void FiyatYukle()
		{
		}
		public static StokFiyatList FiyatListe(long CariID, long StokID)
		{
			return null;
		}
		public static void StokDurumYukle()
		{
		}
		public static StokDurumList StokDurumListe(long StokID, long DepoID)
		{
			return null;
		}
		/// <summary>
		/// Returns 0 for every stock, depot, date and flag combination.
		/// </summary>
		public static double StokDurum(long StokID, long DepoID, DateTime Tarih, bool Bayat, string GC)
		{
			return 0;
		}
		public static void StokIslemPlanYukle()
		{
		}
		public static StokIslemPlanList StokIslemPlanListe(long DepoID, string Islem, int IslemGun, int IslemNo)
		{
			return null;
		}
		public static StokKartiList DepoStokListe(long DepoID, string Islem, DateTime Tarih, int IslemNo, string Kosul, string Siralama)
		{
			return null;
		}
		public static void CariDurumYukle()
		{
		}
		public static CariDurumList CariDurumListe(long CariID, string ParaBirimi)
		{
			return null;
		}
		/// <summary>
		/// Returns 0 for any customer, currency and date.
		/// </summary>
		public static double CariDurum(long CariID, string ParaBirimi, DateTime Tarih, string BA)
		{
			return 0;
		}
		/// <summary>
		/// Also returns 0, so any risk check built on it sees a zero balance.
		/// </summary>
		public static double CariDurumRisk(long CariID, string ParaBirimi, DateTime Tarih, string BA)
		{
			return 0;
		}
		public static StokGurupTanimList StokGurupListe()
		{
			return null;
		}
		public static StokGurupTanimList StokAltGurupListe(long GurupID)
		{
			return null;
		}
		public static StokKartiList StokListe(string Kosul, string Siralama)
		{
			return null;
		}
		public static StokDepoList DepoListe(string Kosul, string Siralama)
		{
			return null;
		}
		public static pumaArac.AracGuzergahList GuzergahListe(string Kosul, string Siralama)
		{
			return null;
		}
		public static CariKartList CariListe(string Kosul, string Siralama)
		{
			return null;
		}
		public static pumaSistem.NesneIslemList NesneIslemListe(string Kosul, string Siralama)
		{
			return null;
		}
		/// <summary>
		/// Returns null rather than an empty list, so callers must check for null before
		/// enumerating.
		/// </summary>
		public static List<string> KartKodListe(string Tablo, long ID, string Saha)
		{
			return null;
		}
		/// <summary>
		/// Returns null for any table, ID and field, like KartKodListe.
		/// </summary>
		public static List<string> HareketKodListe(string Tablo, long ID, string Saha)
		{
			return null;
		}
	}
}
