/*
 * A top-aligned bullet paragraph: the text prefixed with "• " in a LabelBigLayout, indented 45 on
 * the left and 30 on the right.
 */
using Xamarin.Forms;

namespace IxraTia
{
	public class ParagraphStackLayout : StackLayout
	{
		public ParagraphStackLayout (string text, Color color)
		{
			Padding = new Thickness (45, 0, 30, 10);
			VerticalOptions = LayoutOptions.Start;
			Children.Add (new LabelBigLayout ("• " + text, color));
		}
	}
}
