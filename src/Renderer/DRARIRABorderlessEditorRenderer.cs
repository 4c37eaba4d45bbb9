/*
 * Registers this renderer for every Xamarin.Forms Editor on UWP; its property-change override only
 * forwards to the base, so editors behave as the stock EditorRenderer.
 */
using System.ComponentModel;
using AssetDeskMobilePlus.UWP.Renderer;
using Xamarin.Forms.Platform.UWP;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Editor), typeof(DRARIRABorderlessEditorRenderer))]
namespace AssetDeskMobilePlus.UWP.Renderer;

public sealed class DRARIRABorderlessEditorRenderer : EditorRenderer
{
	protected sealed override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		base.OnElementPropertyChanged(sender, e);
	}
}
