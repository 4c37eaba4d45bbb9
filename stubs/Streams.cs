// Stand-in for the Windows runtime's Windows.Storage.Streams and for the bridges in
// System.Runtime.InteropServices.WindowsRuntime: random-access streams and buffers over .NET streams
// and arrays.
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace Windows.Storage.Streams
{
	public interface IBuffer
	{
		uint Capacity { get; }
		uint Length { get; set; }
	}

	public enum InputStreamOptions
	{
		None = 0
	}

	public interface IRandomAccessStream : IDisposable
	{
		ulong Size { get; }
		void Seek(ulong position);
		Task<IBuffer> ReadAsync(IBuffer buffer, uint count, InputStreamOptions options);
	}

	public class InMemoryRandomAccessStream : IRandomAccessStream
	{
		internal readonly Stream Stream;

		public InMemoryRandomAccessStream() : this(new MemoryStream())
		{
		}

		internal InMemoryRandomAccessStream(Stream stream)
		{
			Stream = stream;
		}

		public ulong Size => (ulong)Stream.Length;

		public void Seek(ulong position)
		{
			Stream.Position = (long)position;
		}

		/// <summary>
		/// Reads up to count bytes into the buffer's own array and sets its Length to what was read.
		/// </summary>
		public async Task<IBuffer> ReadAsync(IBuffer buffer, uint count, InputStreamOptions options)
		{
			var target = (ArrayBuffer)buffer;
			target.Length = (uint)await Stream.ReadAsync(target.Array, 0, (int)Math.Min(count, target.Capacity));
			return buffer;
		}

		public void Dispose()
		{
			Stream.Dispose();
		}
	}

	sealed class ArrayBuffer : IBuffer
	{
		internal readonly byte[] Array;

		internal ArrayBuffer(byte[] array)
		{
			Array = array;
			Length = (uint)array.Length;
		}

		public uint Capacity => (uint)Array.Length;
		public uint Length { get; set; }
	}
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
	public static class WindowsRuntimeExtensions
	{
		/// <summary>
		/// A buffer over the array itself, not a copy: what is read into it lands in the array.
		/// </summary>
		public static IBuffer AsBuffer(this byte[] source)
		{
			return new ArrayBuffer(source);
		}

		public static IRandomAccessStream AsRandomAccessStream(this Stream stream)
		{
			return new InMemoryRandomAccessStream(stream);
		}
	}
}
