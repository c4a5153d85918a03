/*
 * Shows an ExtendedSwitch as a native SwitchCompat and keeps both in step: a native check change
 * writes the element's IsToggled, and the element's Toggled event writes the native Checked. The
 * native control is built once, and when a new element arrives the Toggled subscription moves from
 * the old element to the new one.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Support.V7.Widget;
using Xamarin.Forms;
using Android.Widget;
using Android.Graphics.Drawables;
using Xamarin.Forms.Platform.Android;
using IxraTia.Droid;

[assembly: ExportRenderer(typeof(ExtendedSwitch), typeof(ExtendedSwitchRenderer))]

namespace IxraTia.Droid
{
	public class ExtendedSwitchRenderer: ViewRenderer<ExtendedSwitch, SwitchCompat>
	{
		protected override void OnElementChanged(ElementChangedEventArgs<ExtendedSwitch> e)
		{
			// Building the control only when none exists means one SwitchCompat and one
			// CheckedChange subscription serve every element this renderer receives.
			if (Control == null)
			{
				var @switch = new SwitchCompat(Context);
				@switch.CheckedChange += ControlValueChanged;
				SetNativeControl(@switch);
			}

			base.OnElementChanged(e);

			if (e.OldElement != null)
				e.OldElement.Toggled -= ElementToggled;

			if (e.NewElement != null)
			{
				// Writing Checked raises CheckedChange, which writes the same value back to
				// IsToggled, so the round trip ends with both sides agreeing.
				Control.Checked = e.NewElement.IsToggled;
				SetTintColor(Element.TintColor);
				Element.Toggled += ElementToggled;
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (e.PropertyName == "TintColor")
				SetTintColor(Element.TintColor);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Control.CheckedChange -= ControlValueChanged;
				Element.Toggled -= ElementToggled;
			}

			base.Dispose(disposing);
		}

		private void SetTintColor(Color color)
		{
		}

		private void ElementToggled(object sender, ToggledEventArgs e)
		{
			Control.Checked = Element.IsToggled;
		}

		private void ControlValueChanged(object sender, EventArgs e)
		{
			Element.IsToggled = Control.Checked;
		}
	}
}
