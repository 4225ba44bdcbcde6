/*
 * Holds one cash operation sent by a mobile device and parses it from JSON. JSON(data) decodes an
 * object, reads each named value as text, and converts it to the property's type through the Deger
 * overloads, all of which hand off to pumaMobilSubeIslem.Deger with a fallback value. Init sets
 * empty strings, zero IDs and amounts, DateTimeConv.Sifir dates and the Nakit payment type. Those
 * start values are the fallbacks for the two dates.
 */
using System;
using System.Collections;
using System.Data.SqlClient;

using pumaCari;
using db = pumaSistem.DBQuery;

namespace pumaService
{
	public class pumaMobilKasaIslem
	{
		#region VARIABLES
		private string m_strReferans;
		private string m_strIslemTip;
		private DateTime m_dtmIslemTarih;
		private DateTime m_dtmIslemZaman;
		private long m_lngCariID;
		private long m_lngKarsiCariID;
		private long m_lngMasrafMerkeziID;
		private long m_lngMasrafID;
		/// <summary>
		/// Together with Referans, this identifies an operation. pumaMobilKasa.Kayit skips an
		/// operation whose Referans and KalemNo already appear as the EvrakSeriNo and KaynakID of a
		/// MOBILKASA CariHareket.
		/// </summary>
		private int m_intKalemNo;
		private double m_dblBorcTutar;
		private double m_dblAlacakTutar;
		/// <summary>
		/// Read from JSON as an int and cast, so a missing value gives the enum's 0 rather than
		/// Init's Nakit unless the two are equal.
		/// </summary>
		private CariHareket.CariOdemeTipi m_objOdemeTipi;
		private string m_strAciklama;
		#endregion

		#region PROPERTIES
		public string Referans { get { return m_strReferans; } set { m_strReferans = value; } }
		public string IslemTip { get { return m_strIslemTip; } set { m_strIslemTip = value; } }
		public DateTime IslemTarih { get { return m_dtmIslemTarih; } set { m_dtmIslemTarih = value; } }
		public DateTime IslemZaman { get { return m_dtmIslemZaman; } set { m_dtmIslemZaman = value; } }
		public long CariID { get { return m_lngCariID; } set { m_lngCariID = value; } }
		public long KarsiCariID { get { return m_lngKarsiCariID; } set { m_lngKarsiCariID = value; } }
		public long MasrafMerkeziID { get { return m_lngMasrafMerkeziID; } set { m_lngMasrafMerkeziID = value; } }
		public long MasrafID { get { return m_lngMasrafID; } set { m_lngMasrafID = value; } }
		public int KalemNo { get { return m_intKalemNo; } set { m_intKalemNo = value; } }
		public double BorcTutar { get { return m_dblBorcTutar; } set { m_dblBorcTutar = value; } }
		public double AlacakTutar { get { return m_dblAlacakTutar; } set { m_dblAlacakTutar = value; } }
		public CariHareket.CariOdemeTipi OdemeTipi { get { return m_objOdemeTipi; } set { m_objOdemeTipi = value; } }
		public string Aciklama { get { return m_strAciklama; } set { m_strAciklama = value; } }
		#endregion

		#region METHODS
		private void Init()
		{
			m_strReferans = "";
			m_strIslemTip = "";
			m_dtmIslemTarih = DateTimeConv.Sifir;
			m_dtmIslemZaman = DateTimeConv.Sifir;
			m_lngCariID = 0;
			m_lngKarsiCariID = 0;
			m_lngMasrafMerkeziID = 0;
			m_lngMasrafID = 0;
			m_intKalemNo = 0;
			m_dblBorcTutar = 0;
			m_dblAlacakTutar = 0;
			m_objOdemeTipi = CariHareket.CariOdemeTipi.Nakit;
			m_strAciklama = "";
		}

		public pumaMobilKasaIslem()
		{
			Init();
		}
		#endregion

		#region TOOLS
		/// <summary>
		/// The overload is picked by the default's type: KalemNo passes 0 and gets this int one,
		/// CariID passes 0L for long, and the amounts pass 0.0 for double.
		/// </summary>
		public static int Deger(string txt, int varsayilan)
		{
			return pumaMobilSubeIslem.Deger(txt, varsayilan);

		}

		public static long Deger(string txt, long varsayilan)
		{
			return pumaMobilSubeIslem.Deger(txt, varsayilan);

		}

		public static double Deger(string txt, double varsayilan)
		{
			return pumaMobilSubeIslem.Deger(txt, varsayilan);
		}

		/// <summary>
		/// The tarih and saat flags are passed through unchanged. JSON uses (true, false) for
		/// IslemTarih and (true, true) for IslemZaman.
		/// </summary>
		public static DateTime Deger(string txt, bool tarih, bool saat, DateTime varsayilan)
		{
			return pumaMobilSubeIslem.Deger(txt, tarih, saat, varsayilan);
		}

		public static bool Deger(string txt, bool varsayilan)
		{
			return pumaMobilSubeIslem.Deger(txt, varsayilan);
		}
		#endregion

		#region JSON
		public static pumaMobilKasaIslem JSON(string data)
		{
			// One operation as a JSON object whose names are the properties'; a missing name keeps
			// Init's value. Text that is not a JSON object gives null.
			Hashtable ht = pumaSistem.JSON.JsonDecode(data) as Hashtable;
			if (ht == null) return null;
			// A missing key makes the Hashtable return null, which Convert.ToString turns into "".
			// Text fields therefore end up empty rather than null.
			Func<string, string> txt = ad => Convert.ToString(ht[ad]);
			pumaMobilKasaIslem islem = new pumaMobilKasaIslem();
			islem.Referans = txt("Referans");
			islem.IslemTip = txt("IslemTip");
			// Each date's current value, set by Init, is passed as its own fallback.
			islem.IslemTarih = Deger(txt("IslemTarih"), true, false, islem.IslemTarih);
			islem.IslemZaman = Deger(txt("IslemZaman"), true, true, islem.IslemZaman);
			islem.CariID = Deger(txt("CariID"), 0L);
			islem.KarsiCariID = Deger(txt("KarsiCariID"), 0L);
			islem.MasrafMerkeziID = Deger(txt("MasrafMerkeziID"), 0L);
			islem.MasrafID = Deger(txt("MasrafID"), 0L);
			islem.KalemNo = Deger(txt("KalemNo"), 0);
			islem.BorcTutar = Deger(txt("BorcTutar"), 0.0);
			islem.AlacakTutar = Deger(txt("AlacakTutar"), 0.0);
			// The cast accepts any int, so the payment type is whatever number the device sent,
			// whether or not the enum defines it.
			islem.OdemeTipi = (CariHareket.CariOdemeTipi)Deger(txt("OdemeTipi"), 0);
			islem.Aciklama = txt("Aciklama");
			return islem;
		}
		#endregion
	}
}
