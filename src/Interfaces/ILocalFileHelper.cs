/*
 * Builds full paths for files in folders under the app's local storage.
 */
namespace AssetDeskMobilePlus.Interfaces
{
	public interface ILocalFileHelper
	{
		string GetCustomFilePath(string folder, string filename);
		string GetDatabaseFilePath(string filename);
		string GetLocalFilePath(string filename);
	}
}
