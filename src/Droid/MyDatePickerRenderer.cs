/*
 * Styles each MyDatePicker's native text field after the base renderer creates it: the element's
 * text color, fixed padding, 16 dip text, a hidden cursor and vertical centering. Only the text
 * color comes from the element; every picker gets the same other values.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using IxraTia;
using IxraTia.Droid;

[assembly: ExportRenderer(typeof(MyDatePicker), typeof(MyDatePickerRenderer))]

namespace IxraTia.Droid {
	class MyDatePickerRenderer : DatePickerRenderer
	{
		public MyDatePickerRenderer()
		{
		}

		protected override void OnElementChanged (ElementChangedEventArgs<DatePicker> e)
		{
			base.OnElementChanged(e);

			// The cast relies on the export attribute, which registers this renderer for
			// MyDatePicker.
			var formsDatePicker = (MyDatePicker)Element;

			if (formsDatePicker != null)
			{
				SetTextColor(formsDatePicker);
				SetPadding(formsDatePicker);
				SetTextSize(formsDatePicker);
				SetCursorInvisible(formsDatePicker);

				Control.Gravity = GravityFlags.CenterVertical;
			}
		}

		void SetTextColor (MyDatePicker datePicker)
		{
			Control.SetTextColor(datePicker.TextColor.ToAndroid());
		}

		void SetPadding(MyDatePicker datePicker)
		{
			// SetPadding takes raw pixels, so this padding does not scale with screen density.
			Control.SetPadding(10, 5, 5, 5);
		}

		void SetTextSize(MyDatePicker datePicker)
		{
			Control.SetTextSize(Android.Util.ComplexUnitType.Dip, 16);
		}

		void SetCursorInvisible(MyDatePicker datePicker)
		{
			Control.SetCursorVisible(false);
		}

		int Dp(float pixelValue)
		{
			var dp = (int)(pixelValue / Resources.DisplayMetrics.Density);
			return dp;
		}
	}
}
