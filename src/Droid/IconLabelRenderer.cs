/*
 * Draws each IconeLabel in the FontAwesome font loaded from the app assets, so its text shows as
 * icon glyphs, and renders the label in a software layer instead of with hardware acceleration.
 */
using Xamarin.Forms;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Xamarin.Forms.Platform.Android;
using Android.Widget;
using IxraTia;
using IxraTia.Droid;

[assembly: ExportRenderer(typeof(IconeLabel), typeof(IconLabelRenderer))]

namespace IxraTia.Droid
{
	public class IconLabelRenderer : LabelRenderer
	{
		protected override void OnElementChanged (Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Label> e)
		{
			base.OnElementChanged (e);

			var label = Control;
			Typeface font = Typeface.CreateFromAsset(Forms.Context.Assets, "FontAwesome.ttf");
			label.Typeface = font;

			label.SetLayerType(LayerType.Software, null);
		}
	}
}
