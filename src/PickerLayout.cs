/*
 * Wraps one 40-unit-tall Picker in a padded stack layout, titled by the constructor argument and
 * exposed through the picker field.
 */
using Xamarin.Forms;

namespace IxraTia
{
	public class PickerLayout : StackLayout
	{
		public Picker picker;

		public PickerLayout (string title) : base ()
		{
			Padding = new Thickness (30, 0, 30, 5);
			VerticalOptions = LayoutOptions.Start;
			picker = new Picker ();
			picker.HeightRequest = 40;
			picker.Title = title;
			this.Children.Add (picker);
		}
	}
}
