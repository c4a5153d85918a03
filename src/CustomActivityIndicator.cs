/*
 * An activity indicator coloured AppConstants.FuchiaColor and hidden until made visible.
 */
using Xamarin.Forms;

namespace IxraTia
{
	public class CustomActivityIndicator : ActivityIndicator
	{
		public CustomActivityIndicator ()
		{
			Color = AppConstants.FuchiaColor;
			IsVisible = false;
		}
	}
}
