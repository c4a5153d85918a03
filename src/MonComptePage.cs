/*
 * Turns the first-connection form into an account page. It hides the title, relabels the subtitle
 * and button, prefills the fields from Settings, and swaps the button's handler.
 */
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

			// If the base form attached OnValidateButtonClicked, keeping it would run it twice per
			// click, once directly and once through this handler.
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

		// The same checks and web service call as the first connection, which then opens the menu with the home page.
		protected void OnValidateMonCompteButtonClicked (object sender, EventArgs e)
		{
			OnValidateButtonClicked (sender, e);
		}
	}
}
