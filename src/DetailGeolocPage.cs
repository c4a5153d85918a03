/*
 * Shows the device's position on a page's map in a hybrid web view: once the page's JavaScript
 * calls GeolocJSCallback, each position goes to its setGeoloc function. loc stays null until then,
 * so OnAppearing resumes tracking, and OnDisappearing stops it, only on pages that started it.
 */
using System;
using Xamarin.Forms;

namespace IxraTia
{
	public class DetailGeolocPage : DetailPage
	{
		protected MyHybridWebView webView;
		protected IMyLocation loc;

		protected void startGeolocation ()
		{
			loc = DependencyService.Get<IMyLocation> ();
			// Unsubscribing first keeps a single handler however often this runs.
			loc.locationObtained -= sendLocation;
			loc.locationObtained += sendLocation;
			Device.BeginInvokeOnMainThread (loc.ObtainMyLocation);
		}

		// the map gets positions only while it is shown
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			if (loc != null) {
				startGeolocation ();
			}
		}

		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();
			if (loc != null) {
				loc.locationObtained -= sendLocation;
				loc.StopObtainMyLocation ();
			}
		}

		void sendLocation (object sender, ILocationEventArgs e)
		{
			webView.CallJsFunction ("setGeoloc", e.lat, e.lng);
		}

		protected void GeolocJSCallback (string data)
		{
			startGeolocation ();
		}

		protected void CallAgencyCallback (string numero)
		{
			Helpers.call (numero);
		}

		protected void OpenUrlCallback (string url)
		{
			Device.OpenUri (new Uri (url));
		}
	}
}
