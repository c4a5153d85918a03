/*
 * Collects the declarant's identity, contact, insurance and vehicle details as the first step of a
 * declaration, reusing the account form inherited from MonComptePage. The constructor retitles the
 * page and binds the button to OnNextButtonClicked, and OnAppearing refills the fields from
 * Settings each time the page shows. A tap validates the form locally, looks the vehicle up
 * through Services.GetAsyncVehicule and moves on to DeclarationSecondPage unless the lookup
 * reports a rejection.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Newtonsoft.Json;
using XLabs.Ioc;
using XLabs.Platform.Services.Geolocation;
using XLabs.Serialization;

namespace IxraTia
{
	public class DeclarationFirstPage : MonComptePage
	{
		public DeclarationFirstPage ()
		{
            Helpers.HideBackButtonTitle (this);
			Title = Strings.decla_title;

            titleLabel.IsVisible = false;
            subtitleLabel = AppConstants.SubTitleLabelLayout (Strings.prem_subtitle);

			// The inherited button gets this page's handler here in the constructor, so it is
			// attached once per page however often the page appears.
			validerBouton.Text = Strings.decla_prem_button;
			validerBouton.Clicked += OnNextButtonClicked;
		}
			
		protected override void OnAppearing ()
		{
			// Removing a handler that was never attached does nothing, so the removal below can
			// run on every appearance.
			base.OnAppearing ();

            //on dissocie le 2eme comportement du handler
            validerBouton.Clicked -= OnValidateMonCompteButtonClicked;

            // Name, first name and phone are copied as they are; the other fields are only
            // overwritten when a stored value exists.
            nomForm.entry.Text = Settings.NomSettings;
            prenomForm.entry.Text = Settings.PrenomSettings;
            telForm.entry.Text = Settings.TelephoneSettings;
            if (Settings.EmailSettings != null) {
                emailForm.entry.Text = Settings.EmailSettings;
            }
            if (Settings.SocieteSettings != null) {
                societeForm.entry.Text = Settings.SocieteSettings;
            }
            switcher.IsToggled = Settings.CouvertSettings;

            if (Settings.NumPoliceAssuranceSettings != null) {
                numPoliceAssuranceForm.entry.Text = Settings.NumPoliceAssuranceSettings;
            }
            if (Settings.ImmatriculationSettings != null) {
                immatForm.entry.Text = Settings.ImmatriculationSettings;
            }
            immatForm.setFormLayoutRequis ();
	    }

        protected override void OnDisappearing ()
        {
            base.OnDisappearing ();
        }
			

        void switcher_Toggled (object sender, ToggledEventArgs e)
        {
            System.Console.WriteLine (string.Format ("Switch is now {0}", e.Value));
        }

        async void OnNextButtonClicked (object sender, EventArgs e)
        {
            // validateForm returns null when the form passes, otherwise the message to show.
            string val = this.validateForm ();
            if (val != null) {
                Helpers.showFormKoAlert (this, val);
            } else 
                if (Helpers.isEmpty (immatForm.entry.Text)) {
                    Helpers.showFormKoAlert (this,string.Concat(Strings.champs_vide, immatForm.titre));
                } else {
                    // A missing email only asks for confirmation; cancelling stops here before
                    // loading starts.
                    if (Helpers.isEmpty (emailForm.entry.Text)) {
                        var accept = await DisplayAlert (Strings.prem_popup_no_email_titre, Strings.prem_popup_no_email_contenu, Strings.ok, Strings.annuler);
                        //d'emblée on propose juste d'accepter
                        if (!accept) {
                            return;
                        }
                    }

                    this.isLoading();

                    // The lookup reads the stored Settings values, not the entry texts.
                    var response = await Services.GetAsyncVehicule (Settings.TypePoliceAssuranceSettings, Settings.ImmatriculationSettings, Settings.NumPoliceAssuranceSettings);

                    // A null response, or one without getInfoVehiculeMobileResponse, skips every
                    // check and still reaches the navigation below.
                    if (response != null) {

                        // Each rejection shows its alert, clears loading and returns, so the user
                        // stays on this page.
                        if (response.error_code == 403) {
                            this.showKoLoginWebServiceAlert ();
                            this.isNotLoadingAnymore ();
                            return;
                        }

                        if (response.getInfoVehiculeMobileResponse != null) {
                            if (response.getInfoVehiculeMobileResponse.idContrats == null)
                            {
                                this.showKoImmatWebServiceAlert ();
                                this.isNotLoadingAnymore ();
                                return;
                            }

                            if (response.getInfoVehiculeMobileResponse.statut.IsOK) {

                                this.saveResponseWSVehicule (response);

                            } else {
                                this.showKoWebServiceAlert ();
                                this.isNotLoadingAnymore ();
                                return;
                            }
                        }
                    }
                    this.isNotLoadingAnymore ();
                    await Navigation.PushAsync (new DeclarationSecondPage());
                }
        }
	}
}
