/*
 * Builds the claim form's last, read-only step from the values the earlier steps left in Settings,
 * as title/value rows under two headings, and then sends the declaration. A successful post stores
 * the returned id, uploads the photos, clears the declaration from Settings and pushes
 * DeclarationEndPage. A failed post flags the declaration as still to send, brings the button back
 * and shows one alert. Rows are read once in the constructor, so later changes to Settings don't
 * show on this page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace IxraTia
{
	public class DeclarationFifthPage : ContentPage
	{
		private StackLayout stackLayout;
		private Button validerBouton;
		private ActivityIndicator activityIndicator;
		/// <summary>
		/// Filled once in the constructor; the photo count row and the upload both use this same
		/// list.
		/// </summary>
		private List<string> photos;

		public DeclarationFifthPage ()
		{
			Helpers.HideBackButtonTitle (this);
			Title = Strings.decla_title;

			// Keeps the non-empty photo slots of the four, in slot order: with slots 1 and 3 set,
			// the list holds two paths.
			photos = new List<string> { Settings.Photo1Settings, Settings.Photo2Settings, Settings.Photo3Settings, Settings.Photo4Settings }
				.Where (photo => !Helpers.isEmpty (photo)).ToList ();

			stackLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
			stackLayout.Children.Add (AppConstants.SubTitleLabelLayout (Strings.decla_cinq_subtitle));

			stackLayout.Children.Add (new LabelBigStackLayout (Strings.decla_cinq_informations_assure_label, AppConstants.FuchiaColor));
			addInfo (Strings.prem_nom_label, Settings.NomSettings);
			addInfo (Strings.prem_prenom_label, Settings.PrenomSettings);
			addInfo (Strings.prem_tel_label, Settings.TelephoneSettings);
			addInfo (Strings.prem_email_label, Settings.EmailSettings);
			addInfo (Strings.prem_societe_label, Settings.SocieteSettings);
			// ouiNon never gives an empty string, so yes/no rows always show, while empty text
			// settings are dropped by addInfo.
			addInfo (Strings.prem_couverture_label, ouiNon (Settings.CouvertSettings));
			addInfo (Strings.prem_assurance_label, Settings.NumPoliceAssuranceSettings);
			addInfo (Strings.prem_immatriculation_label, Settings.ImmatriculationSettings);

			stackLayout.Children.Add (new LabelBigStackLayout (Strings.decla_cinq_informations_sinistre_label, AppConstants.FuchiaColor));
			addInfo (Strings.decla_sec_date_label, Settings.DateSettings);
			addInfo (Strings.decla_sec_heure_label, Settings.HeureSettings);
			addInfo (Strings.decla_sec_geoloc_label, Settings.GeolocSettings);
			addInfo (Strings.decla_sec_descrip_label, Settings.DescriptionSettings);
			addInfo (Strings.decla_sec_blesses_label, ouiNon (Settings.IsBlessesSettings));
			addInfo (Strings.decla_sec_tiers_label, ouiNon (Settings.IsTiersSettings));
			// With a third party, its six rows replace the claim type row; without one, only the
			// type row shows.
			if (Settings.IsTiersSettings)
			{
				addInfo (Strings.decla_sec_tiers_nom, Settings.NomTiersSettings);
				addInfo (Strings.decla_sec_tiers_prenom, Settings.PrenomTiersSettings);
				addInfo (Strings.decla_sec_tiers_immat, Settings.ImmatriculationTiersSettings);
				addInfo (Strings.decla_sec_tiers_campagnie, Settings.CampagnieAssuranceSettings);
				addInfo (Strings.decla_sec_tiers_num_police, Settings.NumPoliceAssuranceTiersSettings);
				addInfo (Strings.decla_sec_blesses_tiers_label, ouiNon (Settings.IsTiersBlesseSettings));
			}
			else
			{
				addInfo (Strings.decla_sec_types_sinistre_label, Settings.TypeSinistreSettings);
			}
			addInfo ("Catégorie du véhicule", Settings.TypeVehiculeSettings);

			// One row covers the nine impact flags, named in fixed order and joined by ", ". Front
			// and rear-right set gives "Avant, Arrière Droit"; with none set the string is empty
			// and addInfo skips the row.
			var impacts = new List<string> ();
			if (Settings.AvantImpactSettings) { impacts.Add ("Avant"); }
			if (Settings.AvantDroitImpactSettings) { impacts.Add ("Avant Droit"); }
			if (Settings.AvantGaucheImpactSettings) { impacts.Add ("Avant Gauche"); }
			if (Settings.CoteDroitImpactSettings) { impacts.Add ("Coté Droit"); }
			if (Settings.CoteGaucheImpactSettings) { impacts.Add ("Coté Gauche"); }
			if (Settings.ArriereDroitImpactSettings) { impacts.Add ("Arrière Droit"); }
			if (Settings.ArriereGaucheImpactSettings) { impacts.Add ("Arrière Gauche"); }
			if (Settings.ArriereImpactSettings) { impacts.Add ("Arrière"); }
			if (Settings.IrrecuperableImpactSettings) { impacts.Add ("Irrécupérable"); }
			addInfo (Strings.decla_trois_impact_label, string.Join (", ", impacts));
			addInfo (Strings.decla_trois_photos_label, photos.Count.ToString ());
			addInfo (Strings.decla_trois_commentaires_label, Settings.CommentairesSettings);

			validerBouton = AppConstants.ValiderButtonLayout ("Envoyer ma déclaration");
			validerBouton.Clicked += OnValidateButtonClicked;
			stackLayout.Children.Add (validerBouton);

			activityIndicator = new CustomActivityIndicator ();
			stackLayout.Children.Add (activityIndicator);

			Padding = AppConstants.PagePadding;
			Content = new ScrollView { Content = stackLayout };
		}

		/// <summary>
		/// Appends a row only when Helpers.isEmpty says the value is non-empty, so rows follow call
		/// order and all land above the button added after them.
		/// </summary>
		void addInfo (string titre, string valeur)
		{
			if (!Helpers.isEmpty (valeur))
			{
				stackLayout.Children.Add (new DoubleLabelStackLayout (titre, valeur));
			}
		}

		static string ouiNon (bool valeur)
		{
			return valeur ? "Oui" : "Non";
		}

		async void OnValidateButtonClicked (object sender, EventArgs e)
		{
			// With the button hidden, a second tap can't start another post while this one awaits.
			validerBouton.IsVisible = false;
			activityIndicator.IsVisible = true;
			activityIndicator.IsRunning = true;

			var response = await Services.PostAsyncDeclaration ();
			// Success needs both the response and its declarationSinistreResponse; anything else
			// falls to the failure path below.
			if (response != null && response.declarationSinistreResponse != null)
			{
				Settings.IdDeclarationSinistreSettings = response.declarationSinistreResponse.idDeclarationSinistre;
				// The id is stored before the photos are posted; with no photo, no upload call is
				// made.
				if (photos.Count > 0)
				{
					await Services.PostAsyncDeclarationPj (photos);
				}
				Settings.DeleteDeclarationSettings ();
				await Navigation.PushAsync (new DeclarationEndPage ());
				return;
			}

			Settings.DeclarationToSendSettings = true;
			validerBouton.IsVisible = true;
			activityIndicator.IsRunning = false;
			activityIndicator.IsVisible = false;
			// A null response reads as a connection failure; a response without
			// declarationSinistreResponse reads as data the service refused.
			if (response == null)
			{
				Helpers.showConnectionKoAlert (this, "Veuillez vérifier votre connexion Internet");
			}
			else
			{
				Helpers.showFormKoAlert (this, "Veuillez corriger les données saisies");
			}
		}
	}
}
