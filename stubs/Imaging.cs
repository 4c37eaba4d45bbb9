// Stand-in for the Windows runtime's Windows.Graphics.Imaging: decoding, scaling and encoding are
// handed to SkiaSharp.
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
	/// <summary>
	/// Only Linear is defined here; the Windows runtime enum also has NearestNeighbor, Cubic and
	/// Fant.
	/// </summary>
	public enum BitmapInterpolationMode
	{
		Linear = 1
	}

	public sealed class BitmapTransform
	{
		public BitmapInterpolationMode InterpolationMode { get; set; }
		public uint ScaledWidth { get; set; }
		public uint ScaledHeight { get; set; }
	}

	public sealed class BitmapDecoder
	{
		internal readonly SKBitmap Bitmap;
		internal readonly SKEncodedImageFormat Format;

		BitmapDecoder(SKBitmap bitmap, SKEncodedImageFormat format)
		{
			Bitmap = bitmap;
			Format = format;
		}

		/// <summary>
		/// The stream is cast to InMemoryRandomAccessStream, so any other IRandomAccessStream
		/// throws InvalidCastException here, unlike the Windows runtime, which takes any;
		/// CreateForTranscodingAsync does the same.
		/// </summary>
		public static Task<BitmapDecoder> CreateAsync(IRandomAccessStream stream)
		{
			var source = new MemoryStream();
			((InMemoryRandomAccessStream)stream).Stream.CopyTo(source);
			source.Position = 0;
			using (var codec = SKCodec.Create(source))
			{
				var bitmap = codec == null ? null : SKBitmap.Decode(codec);
				if (bitmap == null)
				{
					throw new InvalidDataException("No imaging component can decode this stream.");
				}
				return Task.FromResult(new BitmapDecoder(bitmap, codec.EncodedFormat));
			}
		}
	}

	public sealed class BitmapEncoder
	{
		readonly InMemoryRandomAccessStream target;
		readonly BitmapDecoder decoder;

		BitmapEncoder(InMemoryRandomAccessStream target, BitmapDecoder decoder)
		{
			this.target = target;
			this.decoder = decoder;
		}

		public BitmapTransform BitmapTransform { get; } = new BitmapTransform();

		public static Task<BitmapEncoder> CreateForTranscodingAsync(IRandomAccessStream stream, BitmapDecoder bitmapDecoder)
		{
			return Task.FromResult(new BitmapEncoder((InMemoryRandomAccessStream)stream, bitmapDecoder));
		}

		/// <summary>
		/// Writes the decoded image, scaled to ScaledWidth x ScaledHeight (0 keeps that side), in the
		/// decoder's format.
		/// </summary>
		public Task FlushAsync()
		{
			var source = decoder.Bitmap;
			var size = new SKImageInfo(BitmapTransform.ScaledWidth == 0 ? source.Width : (int)BitmapTransform.ScaledWidth, BitmapTransform.ScaledHeight == 0 ? source.Height : (int)BitmapTransform.ScaledHeight);
			var sampling = new SKSamplingOptions(BitmapTransform.InterpolationMode == BitmapInterpolationMode.Linear ? SKFilterMode.Linear : SKFilterMode.Nearest);
			using (var scaled = source.Resize(size, sampling))
			{
				if (!scaled.Encode(target.Stream, decoder.Format, 90))
				{
					throw new InvalidDataException("No imaging component can encode " + decoder.Format + ".");
				}
			}
			return Task.CompletedTask;
		}
	}
}
