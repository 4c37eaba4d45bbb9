namespace AssetDeskMobilePlus.Facades
{
	/// <summary>
	/// What the about page shows of the program and the device it runs on.
	/// </summary>
	public sealed class AboutFacade
	{
		public string ProgramName { get; set; }
		public string URLOData { get; set; }
		public string Version { get; set; }
		public string CompanyRegisteredFor { get; set; }
		public string NameRegisteredFor { get; set; }
		public string Manufacturer { get; set; }
		public string Model { get; set; }
		public string UUID { get; set; }
		public string OperatingSystem { get; set; }
		public string DeviceName { get; set; }
		public string IPAddress { get; set; }
	}
}
