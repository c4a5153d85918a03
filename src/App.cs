/*
 * Shows RootPage when the IsFirstConnected setting is true, otherwise the FormPage form.
 */
using Xamarin.Forms;

namespace IxraTia
{
	public class App : Application
	{
		public App ()
		{
			if (Settings.IsFirstConnectedSettings)
			{
				MainPage = new RootPage ();
			}
			else
			{
				MainPage = new FormPage ();
			}
		}
	}
}
