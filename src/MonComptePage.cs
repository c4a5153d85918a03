using System;
using Xamarin.Forms;

namespace IxraTia
{
	public class MonComptePage : FormPage
	{
		public MonComptePage ()
		{
			Helpers.HideBackButtonTitle (this);
			Title = Strings.compte_title;

			titleLabel.IsVisible = false;
			subtitleLabel.Text = Strings.compte_subtitle;
			validerBouton.Text = Strings.compte_boutton;

			validerBouton.Clicked -= OnValidateButtonClicked;
			validerBouton.Clicked += OnValidateMonCompteButtonClicked;

			nomForm.entry.Text = Settings.NomSettings;
			prenomForm.entry.Text = Settings.PrenomSettings;
			telForm.entry.Text = Settings.TelephoneSettings;
			emailForm.entry.Text = Settings.EmailSettings;
			societeForm.entry.Text = Settings.SocieteSettings;
			switcher.IsToggled = Settings.CouvertSettings;
			numPoliceAssuranceForm.entry.Text = Settings.NumPoliceAssuranceSettings;
			immatForm.entry.Text = Settings.ImmatriculationSettings;
		}

		protected async void OnValidateMonCompteButtonClicked (object sender, EventArgs e)
		{
			var errorMessagesValidateForm = validateForm ();
			if (errorMessagesValidateForm != null)
			{
				Helpers.showFormKoAlert (this, errorMessagesValidateForm);
				return;
			}
			if (Helpers.isEmpty (emailForm.entry.Text) && !await DisplayAlert (Strings.prem_popup_no_email_titre, Strings.prem_popup_no_email_contenu, Strings.ok, Strings.annuler))
			{
				return;
			}
			isLoading ();
			var vehicule = await Services.GetAsyncVehicule (Settings.TypePoliceAssuranceSettings, Settings.ImmatriculationSettings, Settings.NumPoliceAssuranceSettings);
			isNotLoadingAnymore ();
			if (vehicule == null)
			{
				showKoConnectionWebServiceAlert ();
				return;
			}
			if (vehicule.error_code == 403)
			{
				showKoLoginWebServiceAlert ();
				return;
			}
			if (vehicule.getInfoVehiculeMobileResponse != null)
			{
				if (vehicule.getInfoVehiculeMobileResponse.idContrats == null)
				{
					showKoImmatWebServiceAlert ();
					return;
				}
				if (!vehicule.getInfoVehiculeMobileResponse.statut.IsOK)
				{
					showKoWebServiceAlert ();
					return;
				}
				saveResponseWSVehicule (vehicule);
			}
			Application.Current.MainPage = new RootPage ();
		}
	}
}
