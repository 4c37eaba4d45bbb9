namespace AssetDeskMobilePlus
{
	/// <summary>
	/// The shared app's settings that the platform services read; the shared app sets them after
	/// login.
	/// </summary>
	public static class App
	{
		public static string ODATAURL;
		public static string CURRENTCOMPANY;
		public static string CURRENTCUSTOMER;
	}
}
