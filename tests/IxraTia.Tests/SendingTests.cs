/*
 * Tests the end of a claim: the repairer step with its map, the summary, sending, and the path
 * where sending fails. SavedClaim writes a claim to Settings as if steps 1 to 3 were done,
 * ToFourthPage walks those steps again on the saved values, and what the local broker received is
 * read back from BrokerData as JSON and images. After a send, the tests check which Settings
 * values the app cleared; after a failed send, they check that the claim is kept and offered again
 * on the next launch.
 */
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Locations;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using Xamarin.Forms;
using XLabs.Forms.Controls;
using XLabs.Platform.Services;
using Xunit;

namespace IxraTia.Tests
{
	// Steps 4 and 5 of a claim, the end page, and a claim kept when sending got no answer.
	public class SendingTests
	{
		// A claim left by steps 1 to 3 and kept unsent: the home page offers to continue it.
		static AppHost SavedClaim(AppHost host, bool irrecuperable)
		{
			// The irrecuperable flag switches between two claims: rear and front right impacts
			// with injured people and a third party, or the irrecoverable point alone with
			// neither.
			host.Registered();
			Settings.EmailSettings = "jean.dupont@exemple.fr";
			Settings.GeolocSettings = "5 Avenue Anatole France 75007 Paris";
			Settings.DescriptionSettings = "Accroché en reculant";
			Settings.IsBlessesSettings = !irrecuperable;
			Settings.IsTiersSettings = !irrecuperable;
			Settings.NomTiersSettings = "Martin";
			Settings.ImmatriculationTiersSettings = "XY-555-ZZ";
			Settings.TypeSinistreSettings = "Incendie";
			Settings.ArriereImpactSettings = !irrecuperable;
			Settings.AvantDroitImpactSettings = !irrecuperable;
			Settings.IrrecuperableImpactSettings = irrecuperable;
			// A claim still to send makes the home page ask whether to continue it.
			Settings.DeclarationToSendSettings = true;
			return host;
		}

		// "Continuer" (or the home tile) opens step 1; each step's "Etape suivante" then goes on with its saved values.
		static DeclarationFourthPage ToFourthPage(AppHost host)
		{
			host.On<HomePage>();
			if (Settings.DeclarationToSendSettings)
				host.Answer("Déclaration sauvegardée", "Souhaitez-vous continuer votre déclaration?", "Continuer");
			else
				host.Tap("Déclarer un sinistre");
			host.On<DeclarationFirstPage>();
			host.Tap("<Etape suivante>");
			host.On<DeclarationSecondPage>();
			// The place preset by SavedClaim shows as the first entry of step 2.
			Assert.Equal("5 Avenue Anatole France 75007 Paris", host.Views.OfType<Entry>().First().Text);
			host.Tap("<Etape suivante>");
			host.On<DeclarationThirdPage>();
			host.Tap("<Etape suivante>");
			return host.On<DeclarationFourthPage>();
		}

		static string Photo(string path, int width, int height)
		{
			// Writes a blank JPEG of the given size with SkiaSharp at quality 90, after creating
			// its folder.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (var bitmap = new SKBitmap(width, height))
			using (var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90))
				File.WriteAllBytes(path, data.ToArray());
			return path;
		}

		static JObject Received(AppHost host, int id)
		{
			// The broker keeps each received claim under sinistre- followed by its id; the tests
			// expect the first claim sent to a fresh broker to have id 1.
			return JObject.Parse(File.ReadAllText(Path.Combine(host.BrokerData, "sinistre-" + id, "declaration.json")));
		}

		[Fact]
		public void TheRepairerStepShowsTheMapAndSavesTheRepairerChosenThere()
		{
			using (var host = SavedClaim(new AppHost(), false).Launch())
			{
				ToFourthPage(host);
				// With the switch off there is no map, and next goes on to step 5 without asking.
				Assert.DoesNotContain(host.Views, v => v is HybridWebView);
				host.Tap("<Etape suivante>");
				host.On<DeclarationFifthPage>();
				Application.Current.MainPage.SendBackButtonPressed();

				host.On<DeclarationFourthPage>();
				// Switching the repairer choice on shows the map in claim mode.
				host.Views.OfType<Switch>().Single().IsToggled = true;
				var map = host.Views.OfType<HybridWebView>().Single();
				Assert.EndsWith("/reparateurs/?webview=1&mode=sinistre", map.Uri.ToString());
				((LocationManager)host.Activity.GetSystemService(Context.LocationService)).SetTestProviderLocation(LocationManager.GpsProvider, new Location(LocationManager.GpsProvider) { Latitude = 48.8584, Longitude = 2.2945 });
				host.Until(() => map.Scripts.Contains("setGeoloc(48.8584,2.2945);"), "the position sent to the map");

				string dialed = null;
				Uri opened = null;
				Action<string> onDial = n => dialed = n;
				Action<Uri> onOpen = u => opened = u;
				PhoneService.NumberDialed += onDial;
				Device.UriOpened += onOpen;
				try
				{
					map.MessageReceived("{\"action\":\"callAgency\",\"data\":\"0142424242\"}");
					map.MessageReceived("{\"action\":\"openUrl\",\"data\":\"http://garage.example.fr/\"}");
				}
				finally
				{
					PhoneService.NumberDialed -= onDial;
					Device.UriOpened -= onOpen;
				}
				Assert.Equal("0142424242", dialed);
				Assert.Equal("http://garage.example.fr/", opened.ToString());

				host.Tap("<Etape suivante>");
				// With the map on but no repairer chosen, Retour stays on step 4, and OK goes on
				// with an empty repairer.
				host.Answer("Sélection du réparateur", "Vous n'avez sélectionné aucun réparateur. Souhaitez-vous passer à l'étape suivante ?", "Retour");
				Assert.IsType<DeclarationFourthPage>(host.Page);
				host.Tap("<Etape suivante>");
				host.Answer("Sélection du réparateur", "Vous n'avez sélectionné aucun réparateur. Souhaitez-vous passer à l'étape suivante ?", "OK");
				host.On<DeclarationFifthPage>();
				Assert.Equal(string.Empty, Settings.ReparateurSettings);
				Application.Current.MainPage.SendBackButtonPressed();

				host.On<DeclarationFourthPage>();
				// A dataCallback from the map stores its data as the repairer and moves to step 5
				// without a tap.
				map.MessageReceived("{\"action\":\"dataCallback\",\"data\":\"42\"}");
				host.On<DeclarationFifthPage>();
				Assert.Equal("42", Settings.ReparateurSettings);
			}
		}

		[Fact]
		public void SendingPostsTheClaimThenItsPhotosResizedAndClearsIt()
		{
			using (var host = SavedClaim(new AppHost(), false))
			{
				// A landscape photo and a portrait one, which the broker receives at a quarter of
				// their size with the orientation kept: 1600 by 1200 becomes 400 by 300.
				var taken = Photo(Path.Combine(host.Folder, "Pictures", "Sample", "test.jpg"), 1600, 1200);
				var picked = Photo(Path.Combine(host.Folder, "Gallery", "vacances.jpg"), 1200, 1600);
				Settings.Photo1Settings = taken;
				Settings.Photo2Settings = picked;
				host.Launch();
				ToFourthPage(host);
				host.Views.OfType<Switch>().Single().IsToggled = true;
				host.Views.OfType<HybridWebView>().Single().MessageReceived("{\"action\":\"dataCallback\",\"data\":\"42\"}");
				host.On<DeclarationFifthPage>();
				// The summary lists the saved impacts as front right, then rear.
				Assert.Contains(host.Views, v => Program.Describe(v) == "Avant Droit, Arrière");

				host.Tap("<Envoyer ma déclaration>");
				host.On<DeclarationEndPage>();
				var body = Received(host, 1);
				// Two shocks, in the same order as on the summary, with the codes the app puts in
				// the body.
				Assert.Equal("[{\"CodeLocalisationChoc\":\"AVD\",\"CodeImpact\":\"PRC\"},{\"CodeLocalisationChoc\":\"AR\",\"CodeImpact\":\"SCD\"}]",
					body["InfoDommages"]["ListeChocs"]["Choc"].ToString(Newtonsoft.Json.Formatting.None));
				Assert.Equal("N", (string)body["InfoDommages"]["VehiculeAssureImmobilise"]);
				Assert.Equal("O", (string)body["InfoSinistre"]["PresenceTiers"]);
				Assert.Equal("Existence Blessés", (string)body["InfoBlesses"]["Commentaires"]);
				Assert.Equal("42", (string)body["InfoReparateur"]["IdReparateur"]);
				foreach (var (name, width, height) in new[] { ("file0-tesimt.jpg", 400, 300), ("file1-vacanceims.jpg", 300, 400) })
				{
					var size = SKBitmap.DecodeBounds(Path.Combine(host.BrokerData, "sinistre-1", name));
					Assert.Equal((width, height), (size.Width, size.Height));
				}
				// Sending clears the photos, the repairer and the pending flag, so afterwards the
				// home page asks nothing.
				Assert.Equal(string.Empty, Settings.Photo1Settings);
				Assert.Equal(string.Empty, Settings.ReparateurSettings);
				Assert.False(Settings.DeclarationToSendSettings);

				host.Tap("<Revenir à la page d'accueil>");
				host.On<HomePage>();
				Assert.Empty(Page.OpenDialogs);
			}
		}

		[Fact]
		public void AnIrrecoverableVehicleIsSentAsOneImpactAndTheEndPageBackGoesHome()
		{
			using (var host = SavedClaim(new AppHost(), true).Launch())
			{
				ToFourthPage(host);
				host.Tap("<Etape suivante>");
				host.On<DeclarationFifthPage>();
				host.Tap("<Envoyer ma déclaration>");
				host.On<DeclarationEndPage>();
				var body = Received(host, 1);
				// An irrecoverable vehicle is sent as one shock and marked immobilised, and
				// PresenceTiers is N because there is no third party; no repairer was chosen, so
				// InfoReparateur is absent.
				Assert.Equal("[{\"CodeLocalisationChoc\":\"I\",\"CodeImpact\":\"PRC\"}]", body["InfoDommages"]["ListeChocs"]["Choc"].ToString(Newtonsoft.Json.Formatting.None));
				Assert.Equal("O", (string)body["InfoDommages"]["VehiculeAssureImmobilise"]);
				Assert.Equal("N", (string)body["InfoSinistre"]["PresenceTiers"]);
				Assert.Equal("72A", (string)body["InfoSinistre"]["CodeNatureSinistre"]);
				Assert.Null(body["InfoReparateur"]);

				// Back on the end page is handled and leads home, not to step 5.
				Assert.True(Application.Current.MainPage.SendBackButtonPressed());
				host.On<HomePage>();
			}
		}

		[Fact]
		public void AClaimSentWithoutAnswerIsKeptThenContinuedOrDeleted()
		{
			using (var host = SavedClaim(new AppHost(), false))
			{
				// Cleared so that ToFourthPage starts from the home tile; the failed send sets it
				// again.
				Settings.DeclarationToSendSettings = false;
				ToFourthPage(host.Launch());
				host.Tap("<Etape suivante>");
				host.On<DeclarationFifthPage>();
				// An address where the test expects no broker to answer, so the send fails.
				ServicesHelpers.brokerUrl = "http://127.0.0.1:9/";
				host.Tap("<Envoyer ma déclaration>");
				host.Answer("La connexion au serveur a échoué", "Veuillez vérifier votre connexion Internet", "OK");
				Assert.IsType<DeclarationFifthPage>(host.Page);
				Assert.Contains(host.Views, v => Program.Describe(v) == "<Envoyer ma déclaration>");
				Assert.True(Settings.DeclarationToSendSettings);
				// Nothing reached the broker, and the claim is still marked to send.
				Assert.False(Directory.Exists(Path.Combine(host.BrokerData, "sinistre-1")));

				// A second launch over the same settings file, as after a restart of the app.
				host.Launch();
				host.On<HomePage>();
				// Supprimer clears the claim's values but keeps the driver's registration.
				host.Answer("Déclaration sauvegardée", "Souhaitez-vous continuer votre déclaration?", "Supprimer");
				Assert.False(Settings.DeclarationToSendSettings);
				Assert.Equal(string.Empty, Settings.GeolocSettings);
				Assert.False(Settings.ArriereImpactSettings);
				Assert.Equal("Dupont", Settings.NomSettings);

				host.Launch();
				host.On<HomePage>();
				// Runs the posted work once, so a continue dialog would already be open before the
				// check that none is.
				host.Until(() => true);
				Assert.Empty(Page.OpenDialogs);
			}
		}
	}
}
