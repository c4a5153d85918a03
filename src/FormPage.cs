/*
 * Builds a scrolling registration form that collects the user's identity, phone, optional email
 * and company, a coverage switch, an insurance policy number and a registration plate, then asks a
 * vehicle web service whether the policy and plate match. Pressing the validate button runs
 * validateForm, which trims, checks and normalises the entries and, on success, writes them to
 * Settings through saveForm. OnValidateButtonClicked then calls Services.GetAsyncVehicule with
 * values read back from Settings, so validation must finish before the call. Each failure branch
 * shows an alert and restores the button through isNotLoadingAnymore. When the flow reaches the
 * end, the app's main page is replaced by RootPage.
 */
using System;
using Xamarin.Forms;
using System.Diagnostics;

namespace IxraTia
{
	public class FormPage : ContentPage
	{
		protected StackLayout stackLayout;
		/// <summary>
		/// Each FormLayout exposes an entry whose Text is read and rewritten here and a titre used
		/// to build the empty-field messages.
		/// </summary>
		protected FormLayout nomForm, prenomForm, telForm,emailForm, societeForm, immatForm, numPoliceAssuranceForm;
		protected Label titleLabel, subtitleLabel;
		protected Xamarin.Forms.Switch switcher;
		protected Button validerBouton;
		/// <summary>
		/// Flipped once per Toggled event and never read back from the switch; validateForm relies
		/// on this flag, while saveForm reads switcher.IsToggled directly.
		/// </summary>
		protected bool switcherValue;
		protected ActivityIndicator activityIndicator;
		/// <summary>
		/// Holds the most recent web-service response so its fields can be copied into Settings.
		/// </summary>
		private VehiculeModel vehicule;

		public FormPage()
		{
			BackgroundColor = Color.White;

			titleLabel = AppConstants.TabLabelLayout (Strings.prem_title);

			subtitleLabel = AppConstants.SubTitleLabelLayout (Strings.prem_subtitle);

			nomForm=new FormLayout(Strings.prem_nom_label,Strings.vide,true,false);
			prenomForm=new FormLayout(Strings.prem_prenom_label,Strings.vide,true,false);
			telForm=new FormLayout(Strings.prem_tel_label,Strings.vide,true,true);
			emailForm=new FormLayout(Strings.prem_email_label,Strings.vide,false,false);
			societeForm=new FormLayout(Strings.prem_societe_label,Strings.vide,false,false);

			LabelLayout labelCouverture = new LabelLayout (Strings.prem_couverture_label,Color.Gray);

			switcher=new SwitcherLayout();
			switcher.Toggled += switcher_Toggled;
			Label icon0=AppConstants.iButton();
			TapGestureRecognizer geste0 = new TapGestureRecognizer();
			geste0.Tapped+=(s,e)=> {
				OniButton1Clicked();
			};
			icon0.GestureRecognizers.Add(geste0);

			Grid numRow = new GridLayout ();
			numRow.HorizontalOptions = LayoutOptions.FillAndExpand;
			// Star widths 37:5:10 split the row into 52 parts, so the coverage label gets 37/52
			// (about 71%), the info icon 5/52 and the switch 10/52.
			numRow.ColumnDefinitions = new ColumnDefinitionCollection {
				new ColumnDefinition { Width = new GridLength (37, GridUnitType.Star) },
				new ColumnDefinition { Width = new GridLength (5, GridUnitType.Star) },
				new ColumnDefinition { Width = new GridLength (10, GridUnitType.Star) },

			};
			numRow.Children.Add (labelCouverture, 0, 0);
			numRow.Children.Add (icon0, 1, 0);
			numRow.Children.Add (switcher, 2, 0);

			numPoliceAssuranceForm=new FormLayout(Strings.prem_assurance_label,Strings.prem_assurance_placeholder,true,false);

			immatForm=new FormLayout(Strings.prem_immatriculation_label,Strings.prem_imat_placeholder,true,false);
			// Keeps the plate upper-case while it is typed, so the validator and the stored value
			// both see upper-case text.
			immatForm.entry.TextChanged += ImmatTextChangedEvent;
			validerBouton = AppConstants.ValiderButtonLayout (Strings.prem_valider_boutton);
			validerBouton.Clicked += OnValidateButtonClicked;

			activityIndicator= new CustomActivityIndicator ();

			// Children appear top to bottom in this order, so the activity indicator sits below
			// the validate button it replaces while loading.
			stackLayout = new StackLayout
			{ 
				VerticalOptions=LayoutOptions.FillAndExpand,
				Children = { 
					titleLabel, 
					subtitleLabel,
					nomForm, 
					prenomForm, 
					telForm, 
					emailForm,  
					societeForm,
					numRow,
					numPoliceAssuranceForm,
					immatForm,
					validerBouton,
					activityIndicator
				}
			};
			Padding = AppConstants.PagePadding;

			Content = new ScrollView { 
				Content = stackLayout
			};
		}
		/// <summary>
		/// Writing Text raises TextChanged again, but that second pass finds the text already
		/// upper-case, and the unchanged value raises no further event.
		/// </summary>
		private void ImmatTextChangedEvent (object sender, TextChangedEventArgs e){
			immatForm.entry.Text = immatForm.entry.Text.ToUpper ();
		}
		/// <summary>
		/// The flag is inverted rather than set from e.Value, so it mirrors the switch only if it
		/// starts false and every toggle raises this event.
		/// </summary>
		void switcher_Toggled(object sender, ToggledEventArgs e)
		{
			switcherValue=!switcherValue;				
		}


		/// <summary>
		/// On failure, validateForm returns the first error message and only that message is shown;
		/// null means every check passed and the form is already saved.
		/// </summary>
		protected async void OnValidateButtonClicked(object sender, EventArgs e)
		{
			var errorMessagesValidateForm=validateForm();
			if (errorMessagesValidateForm == null) {
				// An empty email asks for confirmation first; choosing cancel returns before any
				// loading state or network call.
				if (Helpers.isEmpty (emailForm.entry.Text)) {
					bool result = await DisplayAlert (Strings.prem_popup_no_email_titre, Strings.prem_popup_no_email_contenu, Strings.ok, Strings.annuler);
					if (result == false) {
						return;
					}
				}
				isLoading ();
				// These arguments come from Settings written by saveForm during validateForm, not
				// from the entries themselves.
				vehicule = await Services.GetAsyncVehicule (Settings.TypePoliceAssuranceSettings, Settings.ImmatriculationSettings, Settings.NumPoliceAssuranceSettings);
				if (vehicule != null) {
					// A 403 error code is reported as a mismatched policy and plate pair.
					if (vehicule.error_code == 403) {
						showKoLoginWebServiceAlert ();
						isNotLoadingAnymore ();
						return;
					}
					if (vehicule.getInfoVehiculeMobileResponse != null) {
						// A response that carries no contract ids is reported as an invalid plate.
						if (vehicule.getInfoVehiculeMobileResponse.idContrats == null) {
							showKoImmatWebServiceAlert ();
							isNotLoadingAnymore ();
							return;
						}
						// Only an OK status marks the user as connected and stores the vehicle
						// data; any other status shows the generic correction alert.
						if (vehicule.getInfoVehiculeMobileResponse.statut.IsOK) {
							Settings.IsFirstConnectedSettings = true;
							saveResponseWSVehicule (vehicule);
						} else {
							showKoWebServiceAlert ();
							isNotLoadingAnymore ();
							return;
						}
					}
				} else {
					// A null response is treated as a connection problem.
					showKoConnectionWebServiceAlert ();
					isNotLoadingAnymore ();
					return;
				}
				// Also reached when getInfoVehiculeMobileResponse is null, in which case nothing
				// from the response is stored before navigation.
				isNotLoadingAnymore ();
				Application.Current.MainPage = new RootPage ();
			} else { 
				Helpers.showFormKoAlert (this, errorMessagesValidateForm);
			}
		}


		void OniButtonClicked () {
			DisplayAlert (Strings.prem_popup_police_mission_titre, Strings.prem_popup_police_mission_contenu, Strings.ok);
		}
		/// <summary>
		/// The alert is not awaited, so the tap handler returns while the popup is still open.
		/// </summary>
		void OniButton1Clicked () {
			DisplayAlert (Strings.prem_popup_couverture_titre, Strings.prem_popup_couverture_contenu, Strings.ok);
		}
		/// <summary>
		/// Trims the email, policy number and plate first, so the checks and the saved values never
		/// see surrounding spaces.
		/// </summary>
		protected string validateForm(){
			if (!Helpers.isEmpty (emailForm.entry.Text)) {
				emailForm.entry.Text = emailForm.entry.Text.Trim ();
			}

			if (!Helpers.isEmpty (numPoliceAssuranceForm.entry.Text)) {
				numPoliceAssuranceForm.entry.Text = numPoliceAssuranceForm.entry.Text.Trim ();
			}

			if (!Helpers.isEmpty (immatForm.entry.Text)) {
				immatForm.entry.Text = immatForm.entry.Text.Trim ();
			}


			// Required fields are checked in on-screen order and the first empty one ends
			// validation.
			if (Helpers.isEmpty (nomForm.entry.Text) ) {
				return Strings.champs_vide + nomForm.titre;
			}
			if (Helpers.isEmpty (prenomForm.entry.Text) ) {
				return Strings.champs_vide + prenomForm.titre;
			}
			if (Helpers.isEmpty (telForm.entry.Text)) {
				return Strings.champs_vide + telForm.titre;
			}
			if (Helpers.isEmpty (numPoliceAssuranceForm.entry.Text)) {
				return Strings.champs_vide + Strings.prem_assurance_label;
			}
			// The plate is required only while switcherValue is false.
			if (!switcherValue && Helpers.isEmpty (immatForm.entry.Text)) {
				return Strings.champs_vide + immatForm.titre;
			}
			int result;
			// The phone must parse as an int and be exactly 10 characters, so "0612345678" passes
			// while "+33612345678" or "06 12 34 56 78" fail.
			if (!int.TryParse (telForm.entry.Text, out result) || telForm.entry.Text.Length != 10) {
				return Strings.prem_tel_ko;
			}
			if (!Helpers.isEmpty (emailForm.entry.Text) && !Validator.EmailIsValid (emailForm.entry.Text)) {
				return Strings.prem_email_ko;
			}
			if (!Helpers.isEmpty (numPoliceAssuranceForm.entry.Text)) {

				// The policy number is brought to exactly 16 characters before the validator runs.
				if (numPoliceAssuranceForm.entry.Text.Length < 16) {
					addZerosToPoliceAssurance ();
				} else if (numPoliceAssuranceForm.entry.Text.Length > 16) {
					deleteFirstChars ();
				}
				if (!Validator.NumPoliceAssuranceIsValid (numPoliceAssuranceForm.entry.Text)) {
					return Strings.prem_assurance_ko;
				}

			}
			if (!Helpers.isEmpty (immatForm.entry.Text) && !Validator.ImmatriculationIsValid (immatForm.entry.Text)) {
				return Strings.prem_immatriculation_ko;
			}
			// Reached only when every check passed; the form is persisted as a side effect of
			// validation.
			saveForm ();

			return null;
		}


		/// <summary>
		/// Prepends zeros until the length reaches 16, so "12345" (5 characters) gains 11 zeros and
		/// becomes "0000000000012345".
		/// </summary>
		protected void addZerosToPoliceAssurance () {
			var policeAssuranceFormattee = numPoliceAssuranceForm.entry.Text;
			do {
				policeAssuranceFormattee = "0" + policeAssuranceFormattee;
			} while (policeAssuranceFormattee.Length < 16);
			numPoliceAssuranceForm.entry.Text = policeAssuranceFormattee;		
		}

		/// <summary>
		/// Keeps the last 16 characters: an 18-character entry loses its first 2.
		/// </summary>
		protected void deleteFirstChars () {
			var policeAssuranceFormattee = numPoliceAssuranceForm.entry.Text; 
			var nbCaracteresInitial = numPoliceAssuranceForm.entry.Text.Length;   
			numPoliceAssuranceForm.entry.Text = policeAssuranceFormattee.Substring (nbCaracteresInitial - 16);
		}

		private void saveForm(){			
			Settings.NomSettings=nomForm.entry.Text;
			Settings.PrenomSettings=prenomForm.entry.Text;
			Settings.TelephoneSettings=telForm.entry.Text;
			// A null email or company leaves the previously stored value in place.
			if ((emailForm.entry.Text)!= null){
				Settings.EmailSettings=emailForm.entry.Text;
			}	 
			if ((societeForm.entry.Text)!= null){
				Settings.SocieteSettings=societeForm.entry.Text;
			}
			Settings.CouvertSettings=switcher.IsToggled;

			// The switch state chooses between the mission and fleet policy types sent to the web
			// service.
			if (switcher.IsToggled) {
				Settings.TypePoliceAssuranceSettings = Statics.type_police_mission;
			} else {
				Settings.TypePoliceAssuranceSettings = Statics.type_police_flotte;
			} 

			// A null policy number is stored as an empty string rather than left as before.
			if (numPoliceAssuranceForm.entry.Text != null) {
				Settings.NumPoliceAssuranceSettings = numPoliceAssuranceForm.entry.Text;
			} else {
				Settings.NumPoliceAssuranceSettings = string.Empty;
			} 
			if (immatForm.entry.Text != null) { 
				Settings.ImmatriculationSettings = immatForm.entry.Text;
			}
		}

		/// <summary>
		/// Zero identifiers or codes leave the previous stored values untouched, while commentaire,
		/// IdOrganisation and idContrats are always overwritten.
		/// </summary>
		protected void saveResponseWSVehicule(VehiculeModel vehicule){
			if (vehicule.getInfoVehiculeMobileResponse.IdVehicule != 0) { 
				Settings.IdVehiculeSettings = vehicule.getInfoVehiculeMobileResponse.IdVehicule.ToString (); 
			}
			if (vehicule.getInfoVehiculeMobileResponse.code != 0) {
				Settings.CodeTypeVehiculeSettings = vehicule.getInfoVehiculeMobileResponse.code.ToString (); 
			}
			Settings.NumeroAssistanceSettings = vehicule.getInfoVehiculeMobileResponse.commentaire; 
			if (vehicule.getInfoVehiculeMobileResponse.designationVehiculeTypeCode != 0) {
				Settings.DesignationVehiculeTypeCodeSettings = vehicule.getInfoVehiculeMobileResponse.designationVehiculeTypeCode.ToString (); 
			}
			Settings.IdOrganisationSettings = vehicule.getInfoVehiculeMobileResponse.IdOrganisation; 

			Settings.IdContratSettings = vehicule.getInfoVehiculeMobileResponse.idContrats;
		}

		/// <summary>
		/// Paired with isNotLoadingAnymore; it hides the button so it cannot be pressed again
		/// during the request.
		/// </summary>
		protected void isLoading () {
			validerBouton.IsVisible = false;
			activityIndicator.IsVisible = true;
			activityIndicator.IsRunning = true;
		}

		/// <summary>
		/// Called on every exit after isLoading, so the button reappears whether the request
		/// succeeds or fails.
		/// </summary>
		protected void isNotLoadingAnymore (){
			validerBouton.IsVisible = true;
			activityIndicator.IsRunning = false;
			activityIndicator.IsVisible = false;
		}

		protected void showKoImmatWebServiceAlert () {
			Helpers.showFormKoAlert(this, "L'immatriculation du véhicule saisie est invalide");
		}

		protected void showKoWebServiceAlert(){
			Helpers.showFormKoAlert (this, "Veuillez corriger les données saisies");
		}

		protected void showKoLoginWebServiceAlert(){
			Helpers.showFormKoAlert(this, "Le couple police d'assurance et immatriculation n'est pas valide");
		}

		/// <summary>
		/// Uses the connection alert helper instead of the form alert used by the other failure
		/// messages.
		/// </summary>
		protected void showKoConnectionWebServiceAlert () {
			Helpers.showConnectionKoAlert(this, "Veuillez vérifier votre connexion Internet");				
		}

	}
}
