/*
 * A declaration step asks whether the user wants a repairer and, when the switch is on, shows a
 * hybrid web view to pick one, then moves on to DeclarationFifthPage. The choice is kept in two
 * places: the saved Settings.ReparateurSettings and the in-memory reparateurSelected. The web
 * view's JavaScript callbacks are registered only once the page has loaded. A pick from the web
 * view saves it and navigates at once. Turning the switch off clears both stores.
 */
using System;
using System.Diagnostics;
using RestSharp;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using IxraTia.Droid;

namespace IxraTia
{
    public class DeclarationFourthPage : ContentGeolocPage
    {
        private Xamarin.Forms.Switch switcher;
        /// <summary>
        /// Null until the web view's data callback delivers a value, even when a saved setting
        /// already exists, so validating right after reopening the page shows the warning alert.
        /// </summary>
        private string reparateurSelected;

        private Grid grid;

        public DeclarationFourthPage()
        {
            Helpers.HideBackButtonTitle (this);
            this.Title = Strings.decla_title;

            Label subtitleLabel = AppConstants.SubTitleLabelLayout (Strings.decla_quat_subtitle);

            LabelLayout switcherLabel = new LabelLayout (Strings.decla_quat_switcher_libelle, AppConstants.GreyColor);
            switcher = new SwitcherLayout ();
            switcher.Toggled += switcher_Toggled;

            grid = new GridLayout ();
            grid.VerticalOptions = LayoutOptions.Start;
            grid.Children.Add (switcherLabel, 0, 0);
            grid.Children.Add (switcher, 1, 0);

            this.webView = new MyHybridWebView { 
				VerticalOptions = LayoutOptions.FillAndExpand, 
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Uri = new Uri(ServicesHelpers.GetEverMapsForDeclarationClient())
			};

            Button validateButton = AppConstants.ValiderButtonLayout ("Etape suivante");
            validateButton.VerticalOptions = LayoutOptions.End;
            validateButton.Clicked += OnValidateButtonClicked;
            StackLayout mainLayout = new StackLayout();
            mainLayout.Children.Add(subtitleLabel);
            mainLayout.Children.Add(grid);
            mainLayout.Children.Add(this.webView);
            mainLayout.Children.Add(validateButton);
            this.Content = mainLayout;

            // Restores the previous choice: a non-empty saved value turns the switch on and shows
            // the web view.
            switcher.IsToggled = Settings.ReparateurSettings != string.Empty ? true : false;
            this.webView.IsVisible = Settings.ReparateurSettings != string.Empty ? true : false;

            // Callbacks and geolocation wait for the web content to finish loading.
            this.webView.LoadFinished += LoadFinished;
        }

        private void registerCallbacks()
        {
            // Earlier registrations are cleared so each completed load ends with one set of these
            // four handlers.
            this.webView.RemoveAllCallbacks ();
            this.webView.RegisterCallback("dataCallback", DataJSCallback);
            this.webView.RegisterCallback("geoloc", GeolocJSCallback);
            this.webView.RegisterCallback("callAgency", CallAgencyCallback);
            this.webView.RegisterCallback("openUrl", OpenUrlCallback);
        }

        private void DataJSCallback(string result)
        {
            reparateurSelected = result;
            // A null result is ignored and the page stays put.
            if (reparateurSelected != null) {
                Settings.ReparateurSettings = reparateurSelected;
                // The push is posted to the main thread, since this callback is invoked from the
                // web view rather than from a UI event.
                Device.BeginInvokeOnMainThread(() =>
                    {
                        this.Navigation.PushAsync(new DeclarationFifthPage());
                    });
            }
        }

        private void LoadFinished(object o, EventArgs e)
        {
            startGeolocation ();
            registerCallbacks ();
        }

        private async void switcher_Toggled(object sender, ToggledEventArgs e)
        {
            this.webView.IsVisible = e.Value;
            // Turning the switch off discards both the saved and the in-memory choice.
            if (!e.Value) {
                Settings.ReparateurSettings = string.Empty;
                reparateurSelected = null;
            }
        }
	
        async void OnValidateButtonClicked(object sender, EventArgs e)
        {
            if (switcher.IsToggled) {
                if (reparateurSelected != null) {
                    Settings.ReparateurSettings = reparateurSelected;
                    await this.Navigation.PushAsync (new DeclarationFifthPage ());
                }
                else {
                    // DisplayAlert returns true for the "ok" button; the "retour" button keeps the
                    // user on this page.
                    var nextQuestion = await this.DisplayAlert (Strings.decla_quat_selection_reparateur_ko_alert_title, Strings.decla_quat_selection_reparateur_ko_alert_desc, Strings.ok, Strings.retour);
                    if (nextQuestion) {
                        await this.Navigation.PushAsync (new DeclarationFifthPage ());
                        // The empty setting is written after the push, so the next page starts
                        // without a repairer.
                        Settings.ReparateurSettings = string.Empty;
                    }
                }
            }
            else {
                await this.Navigation.PushAsync (new DeclarationFifthPage ());
                Settings.ReparateurSettings = string.Empty;
            }

        }
			
    }
}
