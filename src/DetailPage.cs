/*
 * A white content page passed to Helpers.HideBackButtonTitle on creation.
 */
using Xamarin.Forms;

namespace IxraTia
{
	public class DetailPage : ContentPage
	{
		public DetailPage ()
		{
			Helpers.HideBackButtonTitle (this);
			BackgroundColor = Color.White;
		}
	}
}
