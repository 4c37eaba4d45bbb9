/*
 * Raises or lowers a Forms view by setting the Canvas z-index on its native container and on each
 * of that container's UIElement ancestors.
 */
using AssetDeskMobilePlus.UWP.Platform;
using Windows.UI.Xaml;
using AssetDeskMobilePlus.Interfaces;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Xamarin.Forms;
using System;

[assembly: Dependency(typeof(ZIndex))]
namespace AssetDeskMobilePlus.UWP.Platform
{
	public sealed class ZIndex : IZindex
	{
		public void Set(View view, int zindex)
		{
			var renderer = Xamarin.Forms.Platform.UWP.Platform.GetRenderer(view);
			var target = renderer.ContainerElement;

			SetZindex(target, zindex);
		}

		public void MoveToTop(View view)
		{
			// The value 1000000 is used for the top, and Int32.MinValue is used for the back.
			Set(view, 1000000);
		}

		public void MoveToBack(View view)
		{
			Set(view, Int32.MinValue);
		}

		// Reorder the UI in z-order so that they don't overlay each other
		void SetZindex(UIElement child, int value)
		{
			var parent = VisualTreeHelper.GetParent(child);
			Canvas.SetZIndex(child, value);

			// The recursion climbs until the parent is null or not a UIElement. Every ancestor
			// gets the same value, so each of them moves relative to its own siblings too.
			if (parent is UIElement)
			{
				SetZindex((UIElement)parent, value);
			}
		}
	}
}
