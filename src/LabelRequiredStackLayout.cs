/*
 * A top-aligned stack with the standard padding, holding one LabelRequiredLayout built from the
 * title and colour.
 */
using Xamarin.Forms;

namespace IxraTia
{
	public class LabelRequiredStackLayout : StackLayout
	{
		public LabelRequiredStackLayout (string titre, Color color)
		{
			Padding = AppConstants.CustomPadding;
			VerticalOptions = LayoutOptions.Start;
			Children.Add (new LabelRequiredLayout (titre, color));
		}
	}
}
