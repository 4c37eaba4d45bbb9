/*
 * Builds file paths under the app's local data folder, creating the named subfolder when it is
 * missing. The database and general-file helpers differ only in the subfolder name.
 */
using AssetDeskMobilePlus.Interfaces;
using AssetDeskMobilePlus.UWP.Platform;
using System.IO;
using Windows.Storage;
using Xamarin.Forms;

[assembly: Dependency(typeof(LocalFileHelper))]
namespace AssetDeskMobilePlus.UWP.Platform
{
	public sealed class LocalFileHelper : ILocalFileHelper
	{
		public string GetCustomFilePath(string folder, string filename)
		{
			var path = Path.Combine(ApplicationData.Current.LocalFolder.Path, folder);
			// Only the folder is created here; the file itself is left for the caller.
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);

			return Path.Combine(path, filename);
		}

		public string GetDatabaseFilePath(string filename)
		{
			return GetCustomFilePath("Database", filename);
		}

		public string GetLocalFilePath(string filename)
		{
			return GetCustomFilePath("Files", filename);
		}
	}
}
