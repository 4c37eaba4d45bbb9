/*
 * Drives the jobs through the same service lookups and renderers that the example program uses and
 * checks results on disk, in captured output and on the native controls. The temporary folder
 * lives for the whole run, so tests share it and use distinct file names. The about test also
 * starts the built example under unshare to see a machine with no network.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using AssetDeskMobilePlus.Interfaces;
using SkiaSharp;
using Windows.UI.Xaml.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.UWP;
using Xunit;

namespace AssetDeskMobilePlus.Tests
{
	/// <summary>
	/// Each job as the shared app reaches it: Forms.Init, then DependencyService for a service and
	/// Platform.CreateRenderer for a view. HOME and the local-data folder are a temporary folder.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// A new folder name for each run, 32 hex digits from the Guid, so separate runs don't meet
		/// each other's files.
		/// </summary>
		static readonly string Home = Path.Combine(Path.GetTempPath(), "uwp-tests-" + Guid.NewGuid().ToString("N"));
		static readonly string Documents = Directory.CreateDirectory(Path.Combine(Home, "Documents")).FullName;

		/// <summary>
		/// Runs once, before the first test, so the variables are in place before anything asks for
		/// a user folder; .NET on Unix takes LocalApplicationData from XDG_DATA_HOME.
		/// </summary>
		static JobTests()
		{
			Environment.SetEnvironmentVariable("HOME", Home);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Home, "data"));
			Forms.Init();
		}

		static T Get<T>() where T : class => DependencyService.Get<T>();

		[Fact]
		public void AboutDataCarriesTheAppSettingsAndTheUnpackedOsVersion()
		{
			App.ODATAURL = "http://localhost/odata";
			App.CURRENTCOMPANY = "Company";
			App.CURRENTCUSTOMER = "Customer";
			var about = Get<IDeviceInfo>().GetDeviceInfo();
			var version = Environment.OSVersion.Version;
			Assert.Equal(("http://localhost/odata", "Company", "Customer"), (about.URLOData, about.CompanyRegisteredFor, about.NameRegisteredFor));
			Assert.EndsWith($" {version.Major}.{version.Minor}.{Math.Max(version.Build, 0)}.{Math.Max(version.Revision, 0)}", about.OperatingSystem);
			Assert.Equal(Environment.MachineName, about.DeviceName);
			// The address has to parse, so a machine with a network reports an address here rather
			// than its host name.
			Assert.True(IPAddress.TryParse(about.IPAddress, out _));

			// A device with no network: the example runs in a network namespace of its own, where
			// the host name is the only name there is.
			var start = new ProcessStartInfo("unshare", new[] { "-rn", "dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"), "about", "u", "c", "c" })
			{
				// Both streams are redirected so the error text can be checked and the output's
				// last line read.
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
			using var run = Process.Start(start);
			var output = run.StandardOutput.ReadToEnd();
			var error = run.StandardError.ReadToEnd();
			run.WaitForExit();
			// When unshare itself fails, its messages start with "unshare:" and the offline check
			// is skipped.
			if (!error.StartsWith("unshare:"))
			{
				Assert.Equal((0, ""), (run.ExitCode, error));
				// Offline, the IPAddress line is expected last, with nothing after the colon.
				Assert.EndsWith("IPAddress: " + Environment.NewLine, output);
			}
		}

		[Fact]
		public async Task SaveTextAsyncCreatesReplacesOrAppendsUnderThePersonalFolder()
		{
			var files = Get<IFileManager>();
			// False appends, creating the file when missing: "one" then "two" reads back as
			// "onetwo", and true then replaces it with "three".
			await files.SaveTextAsync("notes.txt", "one", false);
			Assert.True(File.Exists(Path.Combine(Documents, "notes.txt")));
			await files.SaveTextAsync("notes.txt", "two", false);
			Assert.Equal("onetwo", await files.LoadTextAsync("notes.txt"));
			await files.SaveTextAsync("notes.txt", "three", true);
			Assert.Equal("three", files.LoadText("notes.txt"));
			files.SaveText("plain.txt", "four");
			Assert.True(files.FileExists("plain.txt"));
			Assert.Equal("four", files.LoadText("plain.txt"));
		}

		[Fact]
		public async Task LoadingAMissingFileThrows()
		{
			var files = Get<IFileManager>();
			Assert.False(files.FileExists("missing.txt"));
			await Assert.ThrowsAsync<FileNotFoundException>(() => files.LoadTextAsync("missing.txt"));
			Assert.Throws<FileNotFoundException>(() => files.LoadText("missing.txt"));
		}

		[Fact]
		public void OpenFileShowsTheErrorMessageForAMissingFile()
		{
			var error = new StringWriter();
			var standardError = Console.Error;
			// Console.Error is captured to see the dialog's message; finally restores it even if
			// OpenFile throws.
			Console.SetError(error);
			try
			{
				Get<IFileManager>().OpenFile(Path.Combine(Home, "missing.pdf"), "Cannot open the file");
			}
			finally
			{
				Console.SetError(standardError);
			}
			Assert.Equal("Cannot open the file", error.ToString().Trim());
		}

		[Fact]
		public void ImportCopiesTheDatabaseOutAndExportCopiesOverIt()
		{
			var files = Get<IFileManager>();
			// Import reads this file and export writes it: "local" is copied out to copy.db3, then
			// "outside" is copied back over it.
			var database = Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, "database.db3");
			File.WriteAllText(database, "local");
			var copy = Path.Combine(Home, "copy.db3");
			files.ImportDatabase(copy);
			Assert.Equal("local", File.ReadAllText(copy));
			File.WriteAllText(copy, "outside");
			files.ExportDatabase(copy);
			Assert.Equal("outside", File.ReadAllText(database));
		}

		[Fact]
		public void LocalPathsLieInFoldersCreatedUnderTheLocalFolder()
		{
			var paths = Get<ILocalFileHelper>();
			var local = Windows.Storage.ApplicationData.Current.LocalFolder.Path;
			// Each path lies in a subfolder of the local folder: the given one, Database or Files;
			// only Reports is checked for creation.
			Assert.Equal(Path.Combine(local, "Reports", "r.pdf"), paths.GetCustomFilePath("Reports", "r.pdf"));
			Assert.True(Directory.Exists(Path.Combine(local, "Reports")));
			Assert.Equal(Path.Combine(local, "Database", "d.db3"), paths.GetDatabaseFilePath("d.db3"));
			Assert.Equal(Path.Combine(local, "Files", "f.txt"), paths.GetLocalFilePath("f.txt"));
		}

		[Fact]
		public async Task ResizeImageGivesTheAskedSizeInTheSourceFormat()
		{
			var path = Path.Combine(Home, "photo.jpg");
			using (var bitmap = new SKBitmap(40, 30))
			using (var file = File.Create(path))
			{
				// Erase fills every pixel of the 40x30 bitmap before it is encoded as JPEG.
				bitmap.Erase(SKColors.Teal);
				bitmap.Encode(file, SKEncodedImageFormat.Jpeg, 90);
			}
			var resizer = Get<IImageResizer>();
			// 20x10 does not keep the 40:30 ratio, so the check below shows both sides end up
			// exactly as asked.
			var source = (StreamImageSource)await resizer.ResizeImage(path, 20, 10);
			using (var stream = await source.Stream(CancellationToken.None))
			using (var codec = SKCodec.Create(stream))
			{
				Assert.Equal((SKEncodedImageFormat.Jpeg, 20, 10), (codec.EncodedFormat, codec.Info.Width, codec.Info.Height));
			}
			// Four bytes that no codec can read; any exception type satisfies ThrowsAnyAsync.
			await Assert.ThrowsAnyAsync<Exception>(() => resizer.ResizeImage(new byte[] { 1, 2, 3, 4 }, 20, 10));
		}

		[Fact]
		public void ZIndexReachesTheContainerAndEveryAncestor()
		{
			var first = new Xamarin.Forms.Button { Text = "first" };
			var second = new Xamarin.Forms.Button { Text = "second" };
			var layout = new StackLayout { Children = { first, second } };
			// The page makes the chain two ancestors deep; only the buttons are rendered and their
			// ancestors get renderers on the way up.
			var page = new ContentPage { Content = layout };
			Platform.CreateRenderer(first);
			Platform.CreateRenderer(second);
			int ZIndexOf(VisualElement element) => Canvas.GetZIndex(Platform.GetRenderer(element).ContainerElement);
			var zindex = Get<IZindex>();
			zindex.MoveToTop(first);
			// MoveToTop puts 1000000 on the view and each ancestor; the sibling stays at 0.
			Assert.Equal((1000000, 0, 1000000, 1000000), (ZIndexOf(first), ZIndexOf(second), ZIndexOf(layout), ZIndexOf(page)));
			zindex.MoveToBack(second);
			// MoveToBack writes int.MinValue up the same chain, overwriting the layout and page
			// but not first.
			Assert.Equal((1000000, int.MinValue, int.MinValue, int.MinValue), (ZIndexOf(first), ZIndexOf(second), ZIndexOf(layout), ZIndexOf(page)));
			zindex.Set(first, 5);
			Assert.Equal((5, 5, 5), (ZIndexOf(first), ZIndexOf(layout), ZIndexOf(page)));
		}

		[Fact]
		public void ButtonGetsTheIconTemplateForAnImageAndTheDefaultOneForText()
		{
			var text = ((ButtonRenderer)Platform.CreateRenderer(new Xamarin.Forms.Button { Text = "OK" })).Control;
			// A text button gets a template with a textblock part and no ContentPresenter; an
			// image-only button, whose content is an Image, gets the opposite.
			Assert.Contains("textblock", text.TemplateParts);
			Assert.DoesNotContain("ContentPresenter", text.TemplateParts);
			var icon = ((ButtonRenderer)Platform.CreateRenderer(new Xamarin.Forms.Button { ImageSource = "icon.png" })).Control;
			Assert.IsType<Windows.UI.Xaml.Controls.Image>(icon.Content);
			Assert.Contains("ContentPresenter", icon.TemplateParts);
			Assert.DoesNotContain("textblock", icon.TemplateParts);
		}

		[Fact]
		public void EntryAndEditorRenderThroughTheirRenderersAndFollowText()
		{
			var entry = new Entry { Text = "entry" };
			var editor = new Editor { Text = "editor" };
			// IsType matches the exact type, so CreateRenderer has to return the borderless
			// renderers, not the base Entry and Editor ones.
			var entryBox = Assert.IsType<UWP.Renderer.DRARIRABorderlessEntryRenderer>(Platform.CreateRenderer(entry)).Control;
			var editorBox = Assert.IsType<UWP.Renderer.DRARIRABorderlessEditorRenderer>(Platform.CreateRenderer(editor)).Control;
			Assert.Equal(("entry", "editor"), (entryBox.Text, editorBox.Text));
			entry.Text = "changed";
			editor.Text = "edited";
			Assert.Equal(("changed", "edited"), (entryBox.Text, editorBox.Text));
		}
	}
}
