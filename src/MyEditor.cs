using Xamarin.Forms;

namespace IxraTia
{
    public class MyEditor : Editor
    {
        public static readonly BindableProperty PlaceholderProprety =
            BindableProperty.Create("Placeholder", typeof(string), typeof(MyEditor), string.Empty);

        public string Placeholder
        {
            get
            {
                return (string)GetValue(PlaceholderProprety);
            }
            set
            {
                SetValue(PlaceholderProprety, value);
            }
        }

        public MyEditor()
        {
            TextChanged += (sender, e) => InvalidateMeasure();
        }

    }
}
