// In Xamarin.Forms' namespace: ExtendedSwitchRenderer's assembly attribute names it through `using Xamarin.Forms;` alone.
namespace Xamarin.Forms
{
	public class ExtendedSwitch : Switch
	{
		public static readonly BindableProperty TintColorProperty =
			BindableProperty.Create ("TintColor", typeof(Color), typeof(ExtendedSwitch), Color.Default);

		public Color TintColor
		{
			get
			{
				return (Color)GetValue (TintColorProperty);
			}
			set
			{
				SetValue (TintColorProperty, value);
			}
		}
	}
}
