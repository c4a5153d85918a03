/*
 * Extends Editor with a bindable Placeholder string that defaults to empty, and re-measures the
 * control each time its text changes.
 */
using Xamarin.Forms;

namespace IxraTia
{
    public class MyEditor : Editor
    {
        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create("Placeholder", typeof(string), typeof(MyEditor), string.Empty);

        public string Placeholder
        {
            get
            {
                return (string)GetValue(PlaceholderProperty);
            }
            set
            {
                SetValue(PlaceholderProperty, value);
            }
        }

        public MyEditor()
        {
            // Invalidating the measure on every text change lets the parent layout recompute the
            // editor's size as the text grows or shrinks.
            TextChanged += (sender, e) => InvalidateMeasure();
        }

    }
}
