using AssetDeskMobilePlus.Interfaces;
using AssetDeskMobilePlus.UWP.Platform;
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Storage;
using Xamarin.Forms;

[assembly: Dependency(typeof(FileManager))]

namespace AssetDeskMobilePlus.UWP.Platform
{
	public sealed class FileManager : IFileManager
	{
		/// <summary>
		/// Save text to file async
		/// </summary>
		/// <param name="filename">Filename for use and creation</param>
		/// <param name="text">The text to be placed into the file</param>
		public async Task SaveTextAsync(string filename, string text, Boolean OverrideFile)
		{
			// With OverrideFile true an existing file is replaced; otherwise the text is appended
			// to it.
			string fileFullPath = CreatePathToFile(filename);
			if (File.Exists(fileFullPath))
			{
				if (OverrideFile == true)
				{
					using (var sw = File.CreateText(fileFullPath))
					{
						await sw.WriteAsync(text);
					}
				}
				else
				{
					using (var sw = File.AppendText(fileFullPath))
					{
						await sw.WriteAsync(text);
					}
				}
			}
			else
			{
				// File.Create's stream is disposed at once so that the CreateText call below can
				// open the same path without a sharing conflict.
				File.Create(fileFullPath).Dispose();
				using (var sw = File.CreateText(fileFullPath)) //Create writes to filestream, wait for it to finish, then start another FS for the step after...
			{
					await sw.WriteAsync(text);
				}
				
			}
		}

		/// <summary>
		/// Loads the text async.
		/// </summary>
		/// <returns>The text async.</returns>
		/// <param name="filename">Filename.</param>
		public async Task<string> LoadTextAsync(string filename)
		{
			string fileFullPath = CreatePathToFile(filename);
			using (var sr = File.OpenText(fileFullPath))
			{
				return await sr.ReadToEndAsync();
			}
		}
		/// <summary>
		/// The path is resolved under the Personal folder, the same base that the save and load
		/// methods use.
		/// </summary>
		public bool FileExists(string filename)
		{
			string path = CreatePathToFile(filename);
			return File.Exists(path);
		}

		/// <summary>
		/// Filename is joined unchanged to the Personal folder, so a rooted filename replaces the
		/// base path.
		/// </summary>
		private string CreatePathToFile(string filename)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), filename);
        }

        public void SaveText(string filename, string text)
        {
            File.WriteAllText(CreatePathToFile(filename), text);
        }

        public string LoadText(string filename)
        {
            return File.ReadAllText(CreatePathToFile(filename));
        }

        /// <summary>
        /// Opens the file in its default app, or shows ErrorMessage when there is no such file or
        /// nothing opens it.
        /// </summary>
        public async void OpenFile(string filePath, string ErrorMessage)
        {
            try
            {
                var file = await StorageFile.GetFileFromPathAsync(filePath);
                if (await Windows.System.Launcher.LaunchFileAsync(file))
                {
                    return;
                }
            }
            catch (FileNotFoundException)
            {
            }
            await new Windows.UI.Popups.MessageDialog(ErrorMessage).ShowAsync();
        }

        /// <summary>
        /// This copies the app's database.db3 out to path, overwriting any file already there.
        /// </summary>
        public void ImportDatabase(string path)
        {
            File.Copy(ApplicationData.Current.LocalFolder.Path + "/database.db3", path, true);
        }

        /// <summary>
        /// This copies path over the app's database.db3, replacing the local database.
        /// </summary>
        public void ExportDatabase(string path)
        {
            var folder = ApplicationData.Current.LocalFolder.Path;
            File.Copy(path, folder + "/database.db3", true);
        }
    }
}
