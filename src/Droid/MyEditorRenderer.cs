/*
 * Gives each MyEditor a native placeholder: its Placeholder text becomes the EditText hint, drawn
 * in gray, and the field's default background is replaced by a transparent color.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;	
using Android.Views;
using Android.OS;
using Android.App;
using IxraTia;
using IxraTia.Droid;

[assembly: ExportRenderer(typeof(MyEditor), typeof(MyEditorRenderer))]

namespace IxraTia.Droid
{
	public class MyEditorRenderer : EditorRenderer
	{
		public MyEditorRenderer()
		{}

		protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
		{
			base.OnElementChanged(e);

			// Styling runs only when a new element is attached, not when one is removed.
			if (e.NewElement != null)
			{
				var formsEditor = (e.NewElement as MyEditor);
				Control.Hint = formsEditor.Placeholder;
				Control.SetHintTextColor(Android.Graphics.Color.Gray);
				Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
			}
		}
	}
}
