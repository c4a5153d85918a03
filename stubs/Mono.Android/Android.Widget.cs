// Stand-in for Mono.Android (Android.Widget, Android.Text): text views keep what the renderers set; a compound button tells when it is checked or unchecked.
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		public TextView(Context context) : base(context)
		{
		}

		public string Text { get; set; }
		public string Hint { get; set; }
		public Typeface Typeface { get; set; }
		public GravityFlags Gravity { get; set; }
		public int CurrentTextColor { get; private set; }
		public int CurrentHintTextColor { get; private set; }
		public float TextSize { get; private set; }
		public bool IsCursorVisible { get; private set; } = true;

		public void SetTextColor(Color color)
		{
			CurrentTextColor = color.ToArgb();
		}

		public void SetHintTextColor(Color color)
		{
			CurrentHintTextColor = color.ToArgb();
		}

		public void SetTextSize(ComplexUnitType unit, float size)
		{
			// Every unit but Px is scaled by Density here; Android uses ScaledDensity for Sp and
			// the screen's dpi for Pt, In and Mm.
			TextSize = unit == ComplexUnitType.Px ? size : size * Resources.DisplayMetrics.Density;
		}

		public void SetCursorVisible(bool visible)
		{
			IsCursorVisible = visible;
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context)
		{
		}
	}

	public abstract class CompoundButton : TextView
	{
		bool isChecked;

		protected CompoundButton(Context context) : base(context)
		{
		}

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public bool Checked
		{
			get => isChecked;
			set
			{
				if (value == isChecked)
					return;
				isChecked = value;
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
			}
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked)
			{
				IsChecked = isChecked;
			}

			public bool IsChecked { get; }
		}
	}
}

// Only there so that `using Android.Text;` compiles.
namespace Android.Text
{
	public enum InputTypes
	{
	}
}
