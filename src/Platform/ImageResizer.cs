/*
 * Rescales images by transcoding them with the Windows imaging API. The path overload reads the
 * whole file into memory, and the byte overload decodes it, sets a scale transform and re-encodes
 * it in the source's own format.
 */
using AssetDeskMobilePlus.Interfaces;
using AssetDeskMobilePlus.UWP.Platform;
using System.Threading.Tasks;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Xamarin.Forms;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;

[assembly: Dependency(typeof(ImageResizer))]
namespace AssetDeskMobilePlus.UWP.Platform
{
	public sealed class ImageResizer : IImageResizer
	{
		public async Task<ImageSource> ResizeImage(string FilePath, float Width = 400.0f, float Height = 400.0f)
		{
			byte[] bytearray;
			Stream f = new FileStream(FilePath, FileMode.Open);
			using (MemoryStream m = new MemoryStream())
			{
				f.CopyTo(m);
				bytearray = m.ToArray();
				f.Dispose();
				m.Dispose();
			}
			byte[] resizedbytes = await ResizeImage(bytearray, Width, Height);
			// The factory makes a new MemoryStream over the same bytes on each call, so the image
			// source can be read more than once.
			return ImageSource.FromStream(() => new MemoryStream(resizedbytes));
		}
		public async Task<byte[]> ResizeImage(byte[] imageData, float width, float height)
		{
			byte[] outputImageArray;
			using (Stream stream = new MemoryStream(imageData))
			using (var imageStream = stream.AsRandomAccessStream())
			{
				var decoder = await BitmapDecoder.CreateAsync(imageStream);
				var resizedStream = new InMemoryRandomAccessStream();
				var encoder = await BitmapEncoder.CreateForTranscodingAsync(resizedStream, decoder);
				encoder.BitmapTransform.InterpolationMode = BitmapInterpolationMode.Linear;
				// The size is set exactly and the aspect ratio is not kept, so an 800x400 image
				// becomes 400x400. The float is truncated, so 399.9 becomes 399.
				encoder.BitmapTransform.ScaledHeight = (uint)height;
				encoder.BitmapTransform.ScaledWidth = (uint)width;
				await encoder.FlushAsync();

				// The stream is rewound after the flush so that the read starts at the first
				// encoded byte.
				resizedStream.Seek(0);
				outputImageArray = new byte[resizedStream.Size];
				await resizedStream.ReadAsync(outputImageArray.AsBuffer(), (uint)resizedStream.Size, new InputStreamOptions());
				resizedStream = null;
			}
			return outputImageArray;
		}
	}
}
