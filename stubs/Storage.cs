// Stand-in for the Windows runtime's Windows.Storage: the app's local folder and a file got by its path.
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Windows.Storage
{
	public sealed class ApplicationData
	{
		public static ApplicationData Current { get; } = new ApplicationData();

		/// <summary>
		/// The app's own folder under this user's local application data, created when missing.
		/// </summary>
		public StorageFolder LocalFolder
		{
			get
			{
				var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Assembly.GetEntryAssembly().GetName().Name);
				Directory.CreateDirectory(path);
				return new StorageFolder(path);
			}
		}
	}

	public sealed class StorageFolder
	{
		internal StorageFolder(string path)
		{
			Path = path;
		}

		public string Path { get; }
	}

	public sealed class StorageFile
	{
		StorageFile(string path)
		{
			Path = path;
		}

		public string Path { get; }

		public static Task<StorageFile> GetFileFromPathAsync(string path)
		{
			if (!File.Exists(path))
			{
				throw new FileNotFoundException("The system cannot find the file specified.", path);
			}
			return Task.FromResult(new StorageFile(global::System.IO.Path.GetFullPath(path)));
		}
	}
}
