// Does the shared app's part: starts Xamarin.Forms on the UWP platform, then runs the job named on
// the command line through DependencyService or a renderer and prints what comes back.
using System;
using System.IO;
using System.Threading;
using AssetDeskMobilePlus;
using AssetDeskMobilePlus.Interfaces;
using Windows.UI.Xaml.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.UWP;

// Init has to run first: the DependencyService lookups and CreateRenderer calls below find only
// what it has registered.
Forms.Init();
var files = DependencyService.Get<IFileManager>();
var paths = DependencyService.Get<ILocalFileHelper>();
var zindex = DependencyService.Get<IZindex>();
try
{
	// The key is the verb plus the argument count including the verb, so "save notes.txt hi" gives
	// "save/3"; a wrong count or no arguments at all reaches the usage text.
	switch (args.Length > 0 ? args[0] + "/" + args.Length : "")
	{
		case "about/4":
			// GetDeviceInfo copies these into URLOData, CompanyRegisteredFor and
			// NameRegisteredFor, so they are set before it runs.
			App.ODATAURL = args[1];
			App.CURRENTCOMPANY = args[2];
			App.CURRENTCUSTOMER = args[3];
			var about = DependencyService.Get<IDeviceInfo>().GetDeviceInfo();
			// Prints each public property by reflection; a null value prints as nothing after the
			// colon.
			foreach (var property in about.GetType().GetProperties())
			{
				Console.WriteLine(property.Name + ": " + property.GetValue(about));
			}
			break;
		case "save/3":
		case "append/3":
			// The flag is true only for save, which replaces the file, while append adds to it;
			// the whole file is then read back and printed.
			await files.SaveTextAsync(args[1], args[2], args[0] == "save");
			Console.WriteLine(await files.LoadTextAsync(args[1]));
			break;
		case "load/2":
			Console.WriteLine(await files.LoadTextAsync(args[1]));
			break;
		case "exists/2":
			Console.WriteLine(files.FileExists(args[1]));
			break;
		case "open/3":
			files.OpenFile(args[1], args[2]);
			break;
		case "import/2":
			files.ImportDatabase(args[1]);
			Console.WriteLine("database copied to " + args[1]);
			break;
		case "export/2":
			files.ExportDatabase(args[1]);
			Console.WriteLine(args[1] + " copied over the database");
			break;
		case "path/3":
			Console.WriteLine(paths.GetCustomFilePath(args[1], args[2]));
			break;
		case "dbpath/2":
			Console.WriteLine(paths.GetDatabaseFilePath(args[1]));
			break;
		case "filepath/2":
			Console.WriteLine(paths.GetLocalFilePath(args[1]));
			break;
		case "resize/5":
			// The cast and float.Parse both throw on unexpected input, which the catch turns into
			// exit code 1.
			var image = (StreamImageSource)await DependencyService.Get<IImageResizer>().ResizeImage(args[1], float.Parse(args[2]), float.Parse(args[3]));
			using (var resized = await image.Stream(CancellationToken.None))
			using (var output = File.Create(args[4]))
			{
				resized.CopyTo(output);
				Console.WriteLine(args[4] + ": " + output.Length + " bytes");
			}
			break;
		case "button/2":
		case "button/3":
			// --image counts as a flag only with a third argument; "button --image" alone makes a
			// button whose text is "--image".
			var button = args[1] == "--image" && args.Length == 3 ? new Xamarin.Forms.Button { ImageSource = args[2] } : new Xamarin.Forms.Button { Text = args[1] };
			var native = ((ButtonRenderer)Platform.CreateRenderer(button)).Control;
			Console.WriteLine("content: " + native.Content);
			Console.WriteLine("template parts: " + string.Join(", ", native.TemplateParts));
			break;
		case "entry/2":
			Console.WriteLine(((EntryRenderer)Platform.CreateRenderer(new Entry { Text = args[1] })).Control.Text);
			break;
		case "editor/2":
			Console.WriteLine(((EditorRenderer)Platform.CreateRenderer(new Editor { Text = args[1] })).Control.Text);
			break;
		case "zindex/2":
			var first = new Xamarin.Forms.Button { Text = "first" };
			var second = new Xamarin.Forms.Button { Text = "second" };
			var layout = new StackLayout { Children = { first, second } };
			// Only the buttons are rendered; the layout gets its renderer because each button's
			// parent is rendered with it, and Print needs that renderer.
			Platform.CreateRenderer(first);
			Platform.CreateRenderer(second);
			void Print(string call) => Console.WriteLine(call + ": first " + Canvas.GetZIndex(Platform.GetRenderer(first).ContainerElement) + ", second " + Canvas.GetZIndex(Platform.GetRenderer(second).ContainerElement) + ", parent " + Canvas.GetZIndex(Platform.GetRenderer(layout).ContainerElement));
			zindex.MoveToTop(first);
			Print("MoveToTop(first)");
			zindex.MoveToBack(second);
			Print("MoveToBack(second)");
			// A value that int.Parse rejects throws after the first two results are already
			// printed.
			zindex.Set(first, int.Parse(args[1]));
			Print("Set(first, " + args[1] + ")");
			break;
		default:
			Console.Error.WriteLine("usage: about URL COMPANY CUSTOMER | save FILE TEXT | append FILE TEXT | load FILE | exists FILE | open FILE MESSAGE | import PATH | export PATH | path FOLDER FILE | dbpath FILE | filepath FILE | resize IN WIDTH HEIGHT OUT | button TEXT | button --image FILE | entry TEXT | editor TEXT | zindex N");
			// Exit codes: 0 for a finished job, 1 for any exception, 2 for an unknown verb or a
			// wrong argument count.
			return 2;
	}
	return 0;
}
catch (Exception e)
{
	Console.Error.WriteLine(e.Message);
	return 1;
}
