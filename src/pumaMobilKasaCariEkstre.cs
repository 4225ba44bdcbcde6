using System;
using System.Data;
using System.Data.SqlClient;

using pumaStok;

namespace pumaService
{
	public class pumaMobilKasaCariEkstre
	{
		#region VARIABLES
		private bool m_blnStokKalem;

		private DateTime m_dtmTarih0;
		private DateTime m_dtmTarih1;
		private double m_dblDonemBasi;
		private double m_dblDonemSonu;

		private System.Data.DataTable m_datEkstre;
		private System.Data.DataTable m_datStokKalem;
		#endregion

		#region TOOLS
		private string DblToTxt(double Number)
		{
			return null;
		}

		private double TxtToDbl(string Number)
		{
			return 0;
		}

		/// <summary>
		/// Ekstre çıktısı için tablolar
		/// </summary>
		private void EkstreTablo()
		{
		}
		#endregion

		#region CALISTIR
		/// <summary>
		/// The constructor takes no arguments. The account and the stokkalem flag arrive only
		/// through Olustur.
		/// </summary>
		public pumaMobilKasaCariEkstre()
		{
		}

		public bool Olustur(SqlConnection scn, long cariid, bool stokkalem)
		{
			return true;
		}
		#endregion

		#region YAZDIR
		/// <summary>
		/// The private overload works on one given table, while the public JSON() takes none.
		/// </summary>
		private string JSON(DataTable dt)
		{
			return null;
		}

		public string JSON()
		{
			return null;
		}
		#endregion
	}
}
