/*
 * Scales an image, from a file path or from bytes, to a given width and height.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AssetDeskMobilePlus.Interfaces
{
	public interface IImageResizer
	{
		Task<ImageSource> ResizeImage(string FilePath, float Width = 400.0f, float Height = 400.0f);
		Task<byte[]> ResizeImage(byte[] imageData, float width, float height);
	}
}
