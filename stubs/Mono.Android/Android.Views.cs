// Stand-in for Mono.Android (Android.Views): a view keeps what is set on it (colour, padding, layer); the activity's window keeps its flags and status bar colour.
using System;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
	public enum LayerType
	{
		None = 0,
		Software = 1,
		Hardware = 2
	}

	[Flags]
	public enum GravityFlags
	{
		CenterVertical = 16
	}

	[Flags]
	public enum WindowManagerFlags
	{
		DrawsSystemBarBackgrounds = unchecked((int)0x80000000)
	}

	[Flags]
	public enum SoftInput
	{
		AdjustResize = 16
	}

	public class Window : Java.Lang.Object
	{
		public WindowManagerFlags Flags { get; private set; }
		public Color StatusBarColor { get; private set; }

		public void AddFlags(WindowManagerFlags flags)
		{
			Flags |= flags;
		}

		public void SetStatusBarColor(Color color)
		{
			StatusBarColor = color;
		}
	}

	public class View : Java.Lang.Object
	{
		public View(Context context)
		{
			Context = context;
		}

		public Context Context { get; }
		public Android.Content.Res.Resources Resources => Context.Resources;
		public Color BackgroundColor { get; private set; }
		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }
		public LayerType LayerType { get; private set; }

		public void SetBackgroundColor(Color color)
		{
			BackgroundColor = color;
		}

		public void SetPadding(int left, int top, int right, int bottom)
		{
			PaddingLeft = left;
			PaddingTop = top;
			PaddingRight = right;
			PaddingBottom = bottom;
		}

		public void SetLayerType(LayerType layerType, Paint paint)
		{
			// The paint is ignored in this stub; Android uses it when it draws the layer to the
			// screen.
			LayerType = layerType;
		}
	}
}
