/*
 * Registers this renderer for every Xamarin.Forms Entry on UWP; the property-change override runs
 * the base handler, then returns when no native control exists, adding nothing after.
 */
using System.ComponentModel;
using AssetDeskMobilePlus.UWP.Renderer;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Xamarin.Forms.Platform.UWP;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Entry), typeof(DRARIRABorderlessEntryRenderer))]
namespace AssetDeskMobilePlus.UWP.Renderer;

public sealed class DRARIRABorderlessEntryRenderer : EntryRenderer
{
	protected sealed override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		base.OnElementPropertyChanged(sender, e);
		if (Control == null)
		{
			return; 
		}

	}
}
