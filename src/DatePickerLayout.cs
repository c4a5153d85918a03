/*
 * Wraps one 40-unit-tall MyDatePicker in a padded stack layout, which callers reach through the
 * public datePicker field.
 */
using Xamarin.Forms;

namespace IxraTia
{
	public class DatePickerLayout : StackLayout
	{
		public DatePicker datePicker;

		public DatePickerLayout () : base ()
		{
			Padding = new Thickness (30, 0, 30, 5);
			VerticalOptions = LayoutOptions.Start;
			datePicker = new MyDatePicker ();
			datePicker.HeightRequest = 40;
			this.Children.Add (datePicker);
		}
	}
}
