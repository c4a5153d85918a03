/*
 * Static UI helpers: dialing through the device phone service resolved by XLabs, clearing a page's
 * back button title, a null-or-empty string test, and two alerts whose titles and button text come
 * from Strings.
 */
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;
using XLabs.Platform.Services;

namespace IxraTia
{
	public static class Helpers
	{
		public static void call(string numero)
		{
			var phoneService = Resolver.Resolve<IDevice>().PhoneService;
			// On a device with no phone service, the call does nothing.
			if (phoneService != null)
				phoneService.DialNumber(numero);
		}

		public static void HideBackButtonTitle(ContentPage page)
		{
			NavigationPage.SetBackButtonTitle(page, string.Empty);
		}

		public static bool isEmpty(string text)
		{
			// Text made only of whitespace counts as non-empty.
			if (text == null || text == string.Empty)
				return true;
			
			return false;
		}

		public static void showFormKoAlert(ContentPage page, string message) {
			page.DisplayAlert(Strings.formulaire_non_valide_alert, message, Strings.ok);
		}

		public static void showConnectionKoAlert(ContentPage page, string message) {
			page.DisplayAlert(Strings.connection_non_valide_alert, message, Strings.ok);
		}
	}
}
