/*
 * Builds the second step of a declaration form: date, time, location, description, two injury
 * switches, a third-party switch, and either a type picker or third-party fields. The constructor
 * creates the controls, restores earlier answers from Settings, sets the initial visibility, and
 * only then subscribes the switch handlers. Each switch handler flips a backing bool and writes it
 * to Settings at once. The validate button runs validateForm, which returns the first error
 * message, or saves every field through saveForm and returns null so the next page can be pushed.
 * Tapping the location icon asks a dependency service for a position and reverse-geocodes it into
 * the location entry.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using XLabs.Forms.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace IxraTia
{
	public class DeclarationSecondPage : ContentPage
	{
		/// <summary>
		/// Root of the page's controls; the constructor wraps it in a ScrollView so the long form
		/// can scroll.
		/// </summary>
		private StackLayout stackLayout;

		private StackLayout datePickerLabel;
		private StackLayout timePickerLabel;
		private StackLayout typeLabel;

		private FormLayout nomForm;
		private FormLayout prenomForm;
		private FormLayout immatForm;
		private FormLayout compagnieAssuranceForm;
		private FormLayout policeAssuranceForm;

		private DatePickerLayout datePicker;
		private TimePickerLayout timePicker;
		private PickerLayout typePicker;

		// switchers and grid
		private Grid tiersGrid;
		private Grid blessesGrid;
		private Grid blessesTiersGrid;

		private Switch blessesSwitcher;
		private Switch tiersSwitcher;
		private Switch blessesTiersSwitcher;

		/// <summary>
		/// These bools mirror the switch states. The handlers flip them instead of reading the
		/// event value, so they must already match IsToggled when the handlers are attached.
		/// </summary>
		protected bool blessesSwitcherValue;
		protected bool tiersSwitcherValue;
		protected bool blessesTiersSwitcherValue;

		// types pickers
		List<string> types;
		/// <summary>
		/// Parallel to types: the same index gives the code for the displayed name. saveForm reads
		/// both lists with the picker's SelectedIndex, so their order must stay aligned.
		/// </summary>
		List<string> types_codes;

		private LabelRequiredStackLayout localisationLabelLayout;
		private LabelRequiredStackLayout descriptionLabelLayout;
		private EntryLayout localisationEntryLayout;

		private EditorPaddingStackLayout descriptionEditorLayout;

		public Button validerBouton;

		public Label titleLabel;

		IMyLocation loc;
		Geocoder geoCoder;
		/// <summary>
		/// Set once a position has been handled, so that only the first location event after each
		/// tap fills the entry.
		/// </summary>
		bool locationObtained;

		GeolocalisationIconeLabel localisationIcone;

		public DeclarationSecondPage()
		{
			Helpers.HideBackButtonTitle(this);
			Title = Strings.decla_title;
			titleLabel = AppConstants.SubTitleLabelLayout(Strings.decla_sec_subtitle);

			datePickerLabel = new LabelRequiredStackLayout(Strings.decla_sec_date_label, AppConstants.GreyColor);
			datePicker = new DatePickerLayout();

			timePickerLabel = new LabelStackLayout(Strings.decla_sec_heure_label, AppConstants.GreyColor);
			timePicker = new TimePickerLayout();
			// Defaults to the current time; replaced further down when an hour was saved earlier.
			timePicker.timePicker.Time = DateTime.Now.TimeOfDay;

			localisationLabelLayout = new LabelRequiredStackLayout(Strings.decla_sec_geoloc_label, AppConstants.GreyColor);
			localisationEntryLayout = new EntryLayout(Strings.decla_sec_geoloc_placeHolder);

			localisationIcone = new GeolocalisationIconeLabel();
			localisationIcone.GestureRecognizers.Add(new TapGestureRecognizer((view) => { this.startGeolocation(); }));

			var gridLayout = new GridLayout { 
				Padding = AppConstants.CustomPadding,
				VerticalOptions = LayoutOptions.Start,
				Children = { 
					{ localisationEntryLayout, 0, 0 }, 
					{ localisationIcone, 1, 0 } 
				}
			};

			descriptionLabelLayout = new LabelRequiredStackLayout(Strings.decla_sec_descrip_label, AppConstants.GreyColor);
			var descriptionGridLayout = new GridLayout { 
				Padding = new Thickness(0, 10, 30, 0),
				VerticalOptions = LayoutOptions.Start,
				Children = { 
					{ descriptionLabelLayout, 0, 0 }
				}
			};

			descriptionEditorLayout = new EditorPaddingStackLayout(Strings.decla_sec_descrip_placeHolder);

			LabelLayout blessesSwitcherLabel = new LabelLayout(Strings.decla_sec_blesses_label, Color.Black);
			blessesSwitcher = new SwitcherLayout();
			blessesGrid = new GridLayout();
			blessesGrid.Children.Add(blessesSwitcherLabel, 0, 0);
			blessesGrid.Children.Add(blessesSwitcher, 1, 0);

			LabelLayout tiersSwitcherLabel = new LabelLayout(Strings.decla_sec_tiers_label, Color.Black);
			tiersSwitcher = new SwitcherLayout();
			tiersGrid = new GridLayout();
			tiersGrid.Children.Add(tiersSwitcherLabel, 0, 0);
			tiersGrid.Children.Add(tiersSwitcher, 1, 0);

			// type picker

			typeLabel = new LabelRequiredStackLayout(Strings.decla_sec_types_sinistre_label, AppConstants.GreyColor);

			// Items are added in the order of types, so a picker index is also an index into types
			// and types_codes.
			typePicker = new PickerLayout(Strings.decla_sec_types_sinistre_picker_title);

			// item sources
			types_codes = new List<string>(Strings.decla_sec_types_sinistre_codes);
			types = new List<string>(Strings.decla_sec_types_sinistre);
			foreach (var type in types)
			{
				typePicker.picker.Items.Add(type);
			}

			// tiers form
			nomForm = new FormLayout(Strings.decla_sec_tiers_nom, Strings.vide, true, false);
			prenomForm = new FormLayout(Strings.decla_sec_tiers_prenom, Strings.vide, false, false);
			immatForm = new FormLayout(Strings.decla_sec_tiers_immat, Strings.vide, true, false);

			// Uppercases the plate as it is typed.
			immatForm.entry.TextChanged += ImmatTextChangedEvent;

			compagnieAssuranceForm = new FormLayout(Strings.decla_sec_tiers_campagnie, Strings.vide, false, false);
			policeAssuranceForm = new FormLayout(Strings.decla_sec_tiers_num_police, Strings.vide, false, false);

			// blesses tiers
			LabelLayout blessesTiersSwitcherLabel = new LabelLayout(Strings.decla_sec_blesses_tiers_label, Color.Black);
			blessesTiersSwitcher = new SwitcherLayout();
			blessesTiersGrid = new GridLayout();
			blessesTiersGrid.Children.Add(blessesTiersSwitcherLabel, 0, 0);
			blessesTiersGrid.Children.Add(blessesTiersSwitcher, 1, 0);

			// default visibility value
			nomForm.IsVisible = false;
			prenomForm.IsVisible = false;
			immatForm.IsVisible = false;
			compagnieAssuranceForm.IsVisible = false;
			policeAssuranceForm.IsVisible = false;
			blessesTiersGrid.IsVisible = false;

			// valider button
			Button validerBouton = AppConstants.ValiderButtonLayout(Strings.decla_sec_tiers_bouton);
			validerBouton.Clicked += OnValidateButtonClicked;

			stackLayout = new StackLayout { 
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children = { 
					titleLabel,
					datePickerLabel,
					datePicker,
					timePickerLabel,
					timePicker,
					localisationLabelLayout,
					gridLayout,
					descriptionGridLayout,
					descriptionEditorLayout,
					blessesGrid, 
					tiersGrid, 
					typeLabel,
					typePicker,
					nomForm,
					prenomForm,
					immatForm,
					compagnieAssuranceForm,
					policeAssuranceForm,
					blessesTiersGrid,
					validerBouton
				}
			};

			this.Padding = AppConstants.PagePadding;

			this.Content = new ScrollView { Content = this.stackLayout };

			// load view datas (config)
			tiersSwitcherValue = Settings.IsTiersSettings;
			blessesSwitcherValue = Settings.IsBlessesSettings;
			blessesTiersSwitcherValue = Settings.IsTiersBlesseSettings;

			// Prevents picking a date later than the moment the page was built.
			datePicker.datePicker.MaximumDate = DateTime.Now;

			// saveForm stores the hour as "hh:mm". For example "14:30" goes through
			// Convert.ToDateTime and TimeOfDay, giving 14:30:00.
			if (Settings.HeureSettings != string.Empty)
			{
				timePicker.timePicker.Time = Convert.ToDateTime(Settings.HeureSettings).TimeOfDay;
			}

			localisationEntryLayout.Text = Settings.GeolocSettings;

			if (Settings.DescriptionSettings != string.Empty)
			{
				descriptionEditorLayout.editorStackLayout.editor.Text = Settings.DescriptionSettings;
				descriptionEditorLayout.editorStackLayout.editor.TextColor = Color.Black;
			}

			// Assigned before the Toggled handlers are subscribed, so these restores do not fire
			// the flip handlers. If they fired, they would invert the restored bools.
			blessesSwitcher.IsToggled = blessesSwitcherValue;
			tiersSwitcher.IsToggled = tiersSwitcherValue;

			// IndexOf returns -1 when the saved type is not in the list, for example when nothing
			// was saved, which leaves the picker with no selection.
			typePicker.picker.SelectedIndex = types.IndexOf(Settings.TypeSinistreSettings);

			nomForm.entry.Text = Settings.NomTiersSettings;

			prenomForm.entry.Text = Settings.PrenomTiersSettings;

			immatForm.entry.Text = Settings.ImmatriculationTiersSettings;

			compagnieAssuranceForm.entry.Text = Settings.CampagnieAssuranceSettings;

			policeAssuranceForm.entry.Text = Settings.NumPoliceAssuranceTiersSettings;

			blessesTiersSwitcher.IsToggled = blessesTiersSwitcherValue;
			//end config

			geoCoder = new Geocoder();

			// initial visibility
			initViewTiersFrom();
			initViewPicker();

			blessesSwitcher.Toggled += blessesSwitcher_Toggled;
			tiersSwitcher.Toggled += tiersSwitcher_Toggled;
			blessesTiersSwitcher.Toggled += blessesTiersSwitcher_Toggled;
		}

		// visibility of tiers views
		void initViewTiersFrom()
		{
			nomForm.IsVisible = tiersSwitcherValue;
			prenomForm.IsVisible = tiersSwitcherValue;
			immatForm.IsVisible = tiersSwitcherValue;
			compagnieAssuranceForm.IsVisible = tiersSwitcherValue;
			policeAssuranceForm.IsVisible = tiersSwitcherValue;
			blessesTiersGrid.IsVisible = tiersSwitcherValue;

			// With no third party, the third-party-injured flag is cleared in the field, on the
			// switch and in Settings, so an earlier stored true cannot survive.
			if (!tiersSwitcherValue)
			{
				blessesTiersSwitcherValue = false;
				blessesTiersSwitcher.IsToggled = false;
				Settings.IsTiersBlesseSettings = false;
			}
		}

		// visibility of picker
		void initViewPicker()
		{
			// The type picker and the third-party fields are mutually exclusive: the picker shows
			// only when there is no third party.
			typeLabel.IsVisible = !tiersSwitcherValue;
			typePicker.IsVisible = !tiersSwitcherValue;
		}

		// action tap on tiers swithcer
		void tiersSwitcher_Toggled(object sender, ToggledEventArgs e)
		{
			// Each visibility is inverted rather than set from the value. For example, with the
			// third party off, the picker is shown and the forms are hidden; one toggle hides the
			// picker, shows the forms and stores true.
			typeLabel.IsVisible = !typeLabel.IsVisible;
			typePicker.IsVisible = !typePicker.IsVisible;

			nomForm.IsVisible = !nomForm.IsVisible;
			prenomForm.IsVisible = !prenomForm.IsVisible;
			immatForm.IsVisible = !immatForm.IsVisible;
			compagnieAssuranceForm.IsVisible = !compagnieAssuranceForm.IsVisible;
			policeAssuranceForm.IsVisible = !policeAssuranceForm.IsVisible;
			blessesTiersGrid.IsVisible = !blessesTiersGrid.IsVisible;

			tiersSwitcherValue = !tiersSwitcherValue;
			Settings.IsTiersSettings = tiersSwitcherValue;
		}

		void blessesSwitcher_Toggled(object sender, ToggledEventArgs e)
		{
			// Persisted immediately, before any validation, so the choice survives leaving the
			// page.
			blessesSwitcherValue = !blessesSwitcherValue;
			Settings.IsBlessesSettings = blessesSwitcherValue;
		}

		void blessesTiersSwitcher_Toggled(object sender, ToggledEventArgs e)
		{
			blessesTiersSwitcherValue = !blessesTiersSwitcherValue;
			Settings.IsTiersBlesseSettings = blessesTiersSwitcherValue;
		}

		private void OnValidateButtonClicked(object sender, EventArgs e)
		{
			// validateForm also saves the form on success, so the next page reads the saved
			// values.
			var message = validateForm();

			if (message == null)
			{
				this.Navigation.PushAsync(new DeclarationThirdPage());
			}
			else
			{
				Helpers.showFormKoAlert(this, message);
			}
		}

		private void saveForm()
		{
			// The date is stored in two formats, "dd/MM/yyyy" and "yyyy-MM-dd". Rebuilding it from
			// year, month and day drops any time part.
			Settings.DateSettings = new DateTime(datePicker.datePicker.Date.Year, datePicker.datePicker.Date.Month, datePicker.datePicker.Date.Day).ToString("dd/MM/yyyy");
			// A time of 9:05:07 is stored as "09:05" here and as "09:05:07" in
			// HeureFormatedSettings.
			Settings.HeureSettings = new TimeSpan(timePicker.timePicker.Time.Hours, timePicker.timePicker.Time.Minutes, timePicker.timePicker.Time.Seconds).ToString(@"hh\:mm");
			Settings.DateFormatedSettings = new DateTime(datePicker.datePicker.Date.Year, datePicker.datePicker.Date.Month, datePicker.datePicker.Date.Day).ToString("yyyy-MM-dd");
			Settings.HeureFormatedSettings = new TimeSpan(timePicker.timePicker.Time.Hours, timePicker.timePicker.Time.Minutes, timePicker.timePicker.Time.Seconds).ToString(@"hh\:mm\:ss");

			Settings.GeolocSettings = localisationEntryLayout.Text;
			Settings.DescriptionSettings = descriptionEditorLayout.editorStackLayout.editor.Text;
			Settings.IsBlessesSettings = blessesSwitcherValue;
			Settings.IsTiersSettings = tiersSwitcherValue;
			Settings.IsTiersBlesseSettings = blessesTiersSwitcherValue;
			// Third-party fields are written only when the switch is on; otherwise the type and
			// its code are written only if one is selected. The other branch's earlier Settings
			// values are left as they were.
			if (tiersSwitcher.IsToggled)
			{
				Settings.NomTiersSettings = nomForm.entry.Text;
				Settings.PrenomTiersSettings = prenomForm.entry.Text;
				Settings.ImmatriculationTiersSettings = immatForm.entry.Text;
				Settings.CampagnieAssuranceSettings = compagnieAssuranceForm.entry.Text;
				Settings.NumPoliceAssuranceTiersSettings = policeAssuranceForm.entry.Text;
			}
			else
			{
				if (typePicker.picker.SelectedIndex > -1)
				{
					Settings.TypeSinistreSettings = types.ElementAt(typePicker.picker.SelectedIndex);
					Settings.TypeSinistreCodeSettings = types_codes.ElementAt(typePicker.picker.SelectedIndex);
				}
			}
		}


		/// <summary>
		/// Checks run in a fixed order: location, description, then third-party name and plate or
		/// the incident type, then plate format, then policy number. The first failure returns
		/// champs_vide joined with the field's label or a specific message. Null means every check
		/// passed and the form was saved.
		/// </summary>
		protected string validateForm()
		{

			// Writing the trimmed text raises TextChanged, so the plate is also uppercased before
			// it is checked.
			immatForm.entry.Text = immatForm.entry.Text.Trim ();

			// check if localisation is empty
			if (Helpers.isEmpty(localisationEntryLayout.Text))
			{
				return Strings.champs_vide + Strings.decla_sec_geoloc_label;
			}

			// check if description is empty
			if (Helpers.isEmpty(descriptionEditorLayout.editorStackLayout.editor.Text))
			{
				return Strings.champs_vide + Strings.decla_sec_descrip_label;
			}

			if (tiersSwitcherValue)
			{
				// check if fields are empty
				if (Helpers.isEmpty(nomForm.entry.Text))
				{
					return Strings.champs_vide + nomForm.titre;
				}
				if (Helpers.isEmpty(immatForm.entry.Text))
				{
					return Strings.champs_vide + immatForm.titre;
				}
			}
			else
			{
				// check if type is empty
				if (typePicker.picker.SelectedIndex <= -1)
				{
					return Strings.champs_vide + Strings.decla_sec_types_sinistre_label;
				}
			}

			// verif immatriculation
			if (!Helpers.isEmpty(immatForm.entry.Text) && !Validator.ImmatriculationIsValid(immatForm.entry.Text))
			{
				return Strings.prem_immatriculation_ko;
			}

			if (!Helpers.isEmpty(policeAssuranceForm.entry.Text))
			{
				// Besides the validator, more than 16 characters is rejected; a 17-character
				// number fails even if the validator accepts it.
				if (!Validator.NumPoliceAssuranceIsValid(policeAssuranceForm.entry.Text) || policeAssuranceForm.entry.Text.Length > 16)
				{
					return Strings.prem_assurance_ko;
				}
			}

			// Saving happens only after every check has passed.
			saveForm();

			return null;
		}


		private void startGeolocation()
		{
			// Reset on each tap so the next position event is handled again.
			locationObtained = false;
			// The service is fetched and subscribed only once, so repeated taps reuse it without
			// stacking handlers.
			if (loc == null)
			{
				loc = DependencyService.Get<IMyLocation>();

				loc.locationObtained += (object sender, ILocationEventArgs e) =>
				{
					if (!locationObtained)
					{
						locationObtained = true;
						Position position = new Position(e.lat, e.lng);
						GetAddressesForPosition(position);
						// The icon goes back to grey after the first position; it turns fuchsia
						// when a request starts.
						localisationIcone.TextColor = AppConstants.GreyColor;
					}
				};
			}

			loc.ObtainMyLocation();
			localisationIcone.TextColor = AppConstants.FuchiaColor;
		}

		/// <summary>
		/// Reverse-geocodes the position and keeps only the first address, with newlines replaced
		/// by spaces to fit the one-line entry. An empty result or an exception leaves the entry
		/// unchanged; the exception is only written to the console.
		/// </summary>
		async void GetAddressesForPosition(Position position)
		{
			String currentAdress = String.Empty;

			try
			{
				var possibleAddresses = await geoCoder.GetAddressesForPositionAsync(position);
				if (possibleAddresses.Count() > 0)
				{
					currentAdress = possibleAddresses.First().Replace(Environment.NewLine, " ");
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			// The entry is updated on the main thread, because the await may resume elsewhere.
			Device.BeginInvokeOnMainThread(() =>
			{
				if (currentAdress != String.Empty)
				{
					this.localisationEntryLayout.Text = currentAdress;
				}
			});
		}

		// control of input immat onchange event
		private void ImmatTextChangedEvent(object sender, TextChangedEventArgs e)
		{
			// Every change is uppercased, so the validator and Settings receive an uppercase
			// plate.
			immatForm.entry.Text = immatForm.entry.Text.ToUpper();
		}
	}
}
