// Stand-in for the Windows runtime's Windows.System.Launcher and Windows.UI.Popups.MessageDialog:
// files open with this desktop's opener, xdg-open, and a dialog's message goes to standard error.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Windows.Storage;

namespace Windows.System
{
	public static class Launcher
	{
		/// <summary>
		/// True when the opener took the file; false where there is no opener or it failed.
		/// </summary>
		public static Task<bool> LaunchFileAsync(StorageFile file)
		{
			try
			{
				using (var opener = Process.Start(new ProcessStartInfo("xdg-open") { ArgumentList = { file.Path } }))
				{
					opener.WaitForExit();
					return Task.FromResult(opener.ExitCode == 0);
				}
			}
			catch (Win32Exception)
			{
				return Task.FromResult(false);
			}
		}
	}
}

namespace Windows.UI.Popups
{
	public sealed class MessageDialog
	{
		readonly string content;

		public MessageDialog(string content)
		{
			this.content = content;
		}

		public Task ShowAsync()
		{
			Console.Error.WriteLine(content);
			return Task.CompletedTask;
		}
	}
}
