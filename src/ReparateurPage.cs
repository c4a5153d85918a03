/*
 * Shows a hybrid web view of a maps page and, after each finished load, starts geolocation and
 * registers the named JavaScript callbacks; when the page disappears it detaches from load events
 * and stops location tracking.
 */
using System;
using Xamarin.Forms;

namespace IxraTia
{
    public class ReparateurPage : DetailGeolocPage
    {
        public ReparateurPage () :base()
        {
            Title = "Trouver un réparateur agréé";
            webView = new MyHybridWebView {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Uri = new Uri(ServicesHelpers.GetEverMapsClient ())
            };

            var layout = new StackLayout ();
            layout.Children.Add (webView);
            Content = layout;
        }

        protected override void OnAppearing ()
        {
            base.OnAppearing ();
            // Subscribing here and unsubscribing in OnDisappearing keeps only one handler attached
            // while the page is visible, so repeated appearances don't stack handlers.
            webView.LoadFinished += LoadFinished;
        }

        private void LoadFinished(object o, EventArgs e) {

            startGeolocation ();
            registerCallbacks ();
        }

        protected override void OnDisappearing ()
        {
            base.OnDisappearing ();
            webView.LoadFinished -= LoadFinished;
            // loc may still be null if no load ever finished.
            if (loc != null) {
                loc.StopObtainMyLocation ();
                loc = null;
            }
        }

        void registerCallbacks () {
            // Runs on every finished load, so existing callbacks are cleared before the three
            // names are registered again.
            webView.RemoveAllCallbacks ();
            webView.RegisterCallback ("geoloc", GeolocJSCallback);
            webView.RegisterCallback ("callAgency", CallAgencyCallback);
            webView.RegisterCallback ("openUrl", OpenUrlCallback);
        }
    }
}
