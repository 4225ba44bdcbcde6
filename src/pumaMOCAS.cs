namespace pumaService
{
	public class pumaMOCAS
	{
		private static string DblToTxt(double Number)
		{
			return null;
		}
		/// <summary>
		/// Both builders take the central connection string, a second connection string and the
		/// device, and return an untyped ArrayList.
		/// </summary>
		public static global::System.Collections.ArrayList GetResetDataSQL(string ConStrMerkez, string ConStr, global::pumaMerkez.MobilCihaz moc)
		{
			return null;
		}
		public static global::System.Collections.ArrayList GetUpdateDataSQL(string ConStrMerkez, string ConStr, global::pumaMerkez.MobilCihaz moc)
		{
			return null;
		}
		public pumaMOCAS()
		{
		}
	}
}
