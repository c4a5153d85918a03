/*
 * Image cell whose text is white, for the menu's black background.
 */
using Xamarin.Forms;

namespace IxraTia
{
	public class CustomImageCell : ImageCell
	{	
		public CustomImageCell() : base()
		{
			TextColor = Color.White;
		}
	}
}
