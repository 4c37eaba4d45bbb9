/*
 * Named text files read and written asynchronously or blocking, opening a file, and copying the
 * database in or out.
 */
using System;
using System.Threading.Tasks;

namespace AssetDeskMobilePlus.Interfaces
{
	public interface IFileManager
	{
		/// <summary>
		/// True replaces the file's text; false appends, creating the file when missing.
		/// </summary>
		Task SaveTextAsync(string filename, string text, Boolean OverrideFile);
		Task<string> LoadTextAsync(string filename);
		bool FileExists(string filename);
		void SaveText(string filename, string text);
		string LoadText(string filename);
		void OpenFile(string filePath, string ErrorMessage);
		void ImportDatabase(string path);
		void ExportDatabase(string path);
	}
}
