/*
 * Wraps one 40-unit-tall TimePicker in a padded stack layout, exposed through the public
 * timePicker field.
 */
using Xamarin.Forms;

namespace IxraTia
{
	public class TimePickerLayout : StackLayout
	{
		public TimePicker timePicker;

		public TimePickerLayout () : base ()
		{
			Padding = new Thickness (30, 0, 30, 5);
			VerticalOptions = LayoutOptions.Start;
			timePicker = new TimePicker ();
			timePicker.HeightRequest = 40;
			this.Children.Add (timePicker);
		}
	}
}
