/*
 * Sets a view's stacking order to a value, the top or the back.
 */
using Xamarin.Forms;

namespace AssetDeskMobilePlus.Interfaces
{
	public interface IZindex
	{
		void Set(View view, int zindex);
		void MoveToTop(View view);
		void MoveToBack(View view);
	}
}
