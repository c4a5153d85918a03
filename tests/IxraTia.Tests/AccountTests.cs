/*
 * Drives the app's pages in an AppHost, started either fresh on the first-connection form or with
 * Registered(), which gives an account already saved. Fields are typed by label and buttons tapped
 * by text. Each dialog is answered in the order it opens, with its expected title and text, and
 * the saved Settings are checked afterwards. An empty Page.OpenDialogs at the end shows that no
 * alert beyond those answered was left open.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Plugin.Settings;
using Xamarin.Forms;
using Xunit;

namespace IxraTia.Tests
{
	// First connection (FormPage) and "Mon compte" (MonComptePage), checked with the web service's replacement.
	public class AccountTests
	{
		/// <summary>
		/// The alerts' expected titles and texts; FormKo and ConnectionKo also fill the theory's
		/// title column, where ConnectionKo selects the unreachable-server case.
		/// </summary>
		const string FormKo = "Le formulaire n'est pas valide";
		const string ConnectionKo = "La connexion au serveur a échoué";
		const string NoEmail = "Adresse email non saisie";
		const string NoEmailText = "Vous ne pourrez pas recevoir une copie de votre déclaration.";

		/// <summary>
		/// Fills the six first-connection fields by label; callers pass an empty email to get the
		/// no-email question before the service is asked.
		/// </summary>
		static void FillFirstConnection(AppHost host, string email, string policy, string plate)
		{
			host.Type("Nom du conducteur", "Dupont");
			host.Type("Prénom du conducteur", "Jean");
			host.Type("Téléphone professionnel", "0612345678");
			host.Type("Adresse email professionnelle", email);
			host.Type("Numéro de police d'assurance", policy);
			host.Type("Immatriculation du véhicule", plate);
		}

		/// <summary>
		/// The cast needs the root to be the MasterDetailPage shown after registration; setting
		/// IsPresented opens its menu so that "Mon compte" can be tapped.
		/// </summary>
		static void OpenMonCompte(AppHost host)
		{
			host.On<HomePage>();
			((MasterDetailPage)Application.Current.MainPage).IsPresented = true;
			host.Tap("Mon compte");
			host.On<MonComptePage>();
		}

		[Fact]
		public void FirstConnectionRegistersTheDriverAndTheNextStartOpensTheHomePage()
		{
			using (var host = new AppHost().Launch())
			{
				host.On<FormPage>();
				FillFirstConnection(host, "jean.dupont@exemple.fr", "10010", "ef-456-gh");
				host.Tap("<Valider mon inscription>");
				host.On<HomePage>();
				Assert.Empty(Page.OpenDialogs);
				Assert.True(Settings.IsFirstConnectedSettings);
				// The typed "10010" is saved left-padded with zeros to 16 digits, and the
				// lower-case plate is saved upper-cased.
				Assert.Equal("0000000000010010", Settings.NumPoliceAssuranceSettings);
				Assert.Equal("EF-456-GH", Settings.ImmatriculationSettings);
				// The vehicle, organisation, contract and assistance values that the service's
				// replacement answers for policy 10010 and plate EF-456-GH.
				Assert.Equal(new[] { "1002", "4", "41", "5101", "70010", "0800100200" }, new[] { Settings.IdVehiculeSettings,
					Settings.CodeTypeVehiculeSettings, Settings.DesignationVehiculeTypeCodeSettings, Settings.IdOrganisationSettings,
					Settings.IdContratSettings, Settings.NumeroAssistanceSettings });

				// a new start reads the settings file again and goes straight to the menu and the home page
				CrossSettings.FilePath = CrossSettings.FilePath;
				host.Launch();
				Assert.IsType<RootPage>(Application.Current.MainPage);
				host.On<HomePage>();
			}
		}

		[Fact]
		public void MonCompteShowsTheSavedValuesAndSavesTheChangedVehicle()
		{
			// Registered() starts with Jean's account saved: policy 10010, plate AB-123-CD and
			// vehicle 1001, as the asserts here and in the theory read back.
			using (var host = new AppHost().Registered().Launch())
			{
				OpenMonCompte(host);
				Assert.Equal("Jean", host.Entry("Prénom du conducteur").Text);
				Assert.Equal("0000000000010010", host.Entry("Numéro de police d'assurance").Text);
				Assert.Equal("AB-123-CD", host.Entry("Immatriculation du véhicule").Text);
				host.Type("Prénom du conducteur", "Jeanne");
				host.Type("Immatriculation du véhicule", "ef-456-gh");
				host.Tap("<VALIDER>");
				// only MonComptePage's handler runs: one question, not FormPage's as well
				Assert.Single(Page.OpenDialogs);
				// The saved account has no email, so validating asks the no-email question; OK
				// goes on to the service.
				host.Answer(NoEmail, NoEmailText, "OK");
				host.On<HomePage>();
				Assert.Empty(Page.OpenDialogs);
				Assert.Equal("Jeanne", Settings.PrenomSettings);
				Assert.Equal("EF-456-GH", Settings.ImmatriculationSettings);
				// Moving to plate EF-456-GH on the same policy gives that vehicle's ids, 1002 and
				// 4, as the first test got them.
				Assert.Equal("1002", Settings.IdVehiculeSettings);
				Assert.Equal("4", Settings.CodeTypeVehiculeSettings);
			}
		}

		[Fact]
		public void FirstConnectionRefusesWhatTheRulesRefuse()
		{
			using (var host = new AppHost().Launch())
			{
				host.On<FormPage>();
				host.Tap("<Valider mon inscription>");
				host.Answer(FormKo, "Veuillez remplir le champ Nom du conducteur", "OK");

				// Here the phone has nine digits and the plate is empty, yet the plate is
				// reported: the empty-field checks run before the format checks.
				FillFirstConnection(host, "", "10010", "");
				host.Type("Téléphone professionnel", "061234567");
				host.Tap("<Valider mon inscription>");
				host.Answer(FormKo, "Veuillez remplir le champ Immatriculation du véhicule", "OK");

				host.Type("Immatriculation du véhicule", "ab-123-cd");
				// The entry upper-cases the plate as it is typed, not only when it is saved.
				Assert.Equal("AB-123-CD", host.Entry("Immatriculation du véhicule").Text);
				host.Tap("<Valider mon inscription>");
				host.Answer(FormKo, "Le numéro de téléphone saisi est invalide", "OK");

				host.Type("Téléphone professionnel", "0612345678");
				host.Type("Adresse email professionnelle", "jean.dupont@");
				host.Tap("<Valider mon inscription>");
				host.Answer(FormKo, "L'adresse email saisie est invalide", "OK");

				host.Type("Adresse email professionnelle", "");
				host.Type("Immatriculation du véhicule", "AB123");
				host.Tap("<Valider mon inscription>");
				host.Answer(FormKo, "L'immatriculation du véhicule saisie est invalide", "OK");
				// The policy typed as 10010 already shows padded to 16 digits.
				Assert.Equal("0000000000010010", host.Entry("Numéro de police d'assurance").Text);

				// cut to its last 16; no email asks first, and Annuler stays without asking the web service
				host.Type("Numéro de police d'assurance", "98760000000000010010");
				host.Type("Immatriculation du véhicule", "AB-123-CD");
				host.Tap("<Valider mon inscription>");
				// The 20 digits lose their first four, 9876.
				Assert.Equal("0000000000010010", host.Entry("Numéro de police d'assurance").Text);
				host.Answer(NoEmail, NoEmailText, "Annuler");
				Assert.Empty(Page.OpenDialogs);
				Assert.IsType<FormPage>(host.Page);
				Assert.False(Settings.IsFirstConnectedSettings);
				// Still empty: after Annuler nothing from the service was saved.
				Assert.Equal(string.Empty, Settings.IdContratSettings);
			}
		}

		/// <summary>
		/// Each refusal runs on both forms: false types it on the first-connection form, true on
		/// Mon compte over a registered account.
		/// </summary>
		[Theory]
		[InlineData(false, "99999", "AB-123-CD", FormKo, "Le couple police d'assurance et immatriculation n'est pas valide")]
		[InlineData(false, "20020", "AB-123-CD", FormKo, "L'immatriculation du véhicule saisie est invalide")]
		[InlineData(false, "40040", "GH-135-JK", FormKo, "Veuillez corriger les données saisies")]
		[InlineData(false, "10010", "AB-123-CD", ConnectionKo, "Veuillez vérifier votre connexion Internet")]
		[InlineData(true, "99999", "AB-123-CD", FormKo, "Le couple police d'assurance et immatriculation n'est pas valide")]
		[InlineData(true, "20020", "AB-123-CD", FormKo, "L'immatriculation du véhicule saisie est invalide")]
		[InlineData(true, "40040", "GH-135-JK", FormKo, "Veuillez corriger les données saisies")]
		[InlineData(true, "10010", "EF-456-GH", ConnectionKo, "Veuillez vérifier votre connexion Internet")]
		public void TheWebServiceRefusalsEachGiveOneAlertAndSaveNoVehicle(bool monCompte, string policy, string plate, string title, string message)
		{
			using (var host = monCompte ? new AppHost().Registered().Launch() : new AppHost().Launch())
			{
				if (title == ConnectionKo)
				{
					// no answer: a closed port on this machine
					var listener = new TcpListener(IPAddress.Loopback, 0);
					// Port 0 gets a free port from the system, which is read from LocalEndpoint
					// before Stop frees it, so nothing answers there.
					listener.Start();
					ServicesHelpers.brokerUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
					listener.Stop();
				}
				var button = monCompte ? "<VALIDER>" : "<Valider mon inscription>";
				if (monCompte)
				{
					OpenMonCompte(host);
					host.Type("Numéro de police d'assurance", policy);
					host.Type("Immatriculation du véhicule", plate);
				}
				else
				{
					host.On<FormPage>();
					FillFirstConnection(host, "", policy, plate);
				}
				host.Tap(button);
				host.Answer(NoEmail, NoEmailText, "OK");
				host.Answer(title, message, "OK");
				Assert.Empty(Page.OpenDialogs);
				// The page stays where it was: its validate button is still among the shown views.
				Assert.Contains(host.Views, v => Program.Describe(v) == button);
				// Mon compte keeps its earlier vehicle 1001 and the first connection still has
				// none, so a refusal saves nothing; the first-connection flag stays as it started.
				Assert.Equal(monCompte ? "1001" : string.Empty, Settings.IdVehiculeSettings);
				Assert.Equal(monCompte, Settings.IsFirstConnectedSettings);
			}
		}
	}
}
