/*
 * Drives a claim through its first three steps as a driver would, through AppHost: step 1 checks
 * the vehicle with the local web service, step 2 validates place, description, type and third
 * party, and step 3 takes photos and impact points on VehiculePage. Each test registers the
 * driver, may preload claim values in Settings before Launch, and then checks both what the
 * screens show and what the steps saved to Settings.
 */
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Locations;
using IxraTia.Droid;
using Xamarin.Forms;
using Xunit;

namespace IxraTia.Tests
{
	public class ClaimTests
	{
		/// <summary>
		/// Title shared by the validation alerts of steps 2 and 3; the message names the first
		/// field that is still missing or wrong.
		/// </summary>
		const string Invalid = "Le formulaire n'est pas valide";
		/// <summary>
		/// The address the first test expects in the place field after a GPS position at 48.8584,
		/// 2.2945; the other tests preset it so that step 2 passes.
		/// </summary>
		const string Eiffel = "5 Avenue Anatole France 75007 Paris";

		// From the home tile through step 1 (the web service checks the vehicle) to step 2; step 1's button opens one alert only.
		static DeclarationSecondPage ToStepTwo(AppHost host)
		{
			host.On<HomePage>();
			host.Tap("Déclarer un sinistre");
			host.On<DeclarationFirstPage>();
			host.Tap("<Etape suivante>");
			// Waiting for an alert before Assert.Single means the check counts the dialogs once
			// something has opened, and does not pass on none.
			host.Until(() => Page.OpenDialogs.Any(), "the email alert");
			Assert.Single(Page.OpenDialogs);
			host.Answer("Adresse email non saisie", "Vous ne pourrez pas recevoir une copie de votre déclaration.", "OK");
			return host.On<DeclarationSecondPage>();
		}

		/// <summary>
		/// The place field has no form title, so it is found by its placeholder.
		/// </summary>
		static Entry Place(AppHost host)
		{
			return host.Views.OfType<Entry>().First(e => e.Placeholder == "Numéro, voie, code postal, ville");
		}

		static Editor Editor(AppHost host)
		{
			// Returns the first MyEditor shown; step 2's description and step 3's comments are
			// each reached this way on their own page.
			return host.Views.OfType<MyEditor>().First();
		}

		static Label[] Rounds(AppHost host)
		{
			// Impact markers are the labels showing the empty or the full round glyph, with
			// RondPlein marking a selected point; the array follows the order of the visible
			// views.
			return host.Views.OfType<Label>().Where(l => l.Text == IconeLabel.RondVide || l.Text == IconeLabel.RondPlein).ToArray();
		}

		static void Photo(AppHost host, string choice, int shown)
		{
			// The photo button opens a chooser with neither title nor message, hence the null
			// arguments; the wait ends when exactly the given number of photos is displayed.
			host.Tap("[ ]");
			host.Answer(null, null, choice);
			host.Until(() => host.Views.Count(v => Program.Describe(v) == "(Photo)") == shown, "photo " + shown);
		}

		[Fact]
		public void ADriverFillsStepsOneToThreeWithTheGpsPlacePhotosAndImpactPoints()
		{
			using (var host = new AppHost().Registered().Launch())
			{
				host.On<HomePage>();
				host.Tap("Déclarer un sinistre");
				host.On<DeclarationFirstPage>();
				host.Type("Immatriculation du véhicule", "ef-456-gh");
				host.Tap("<Etape suivante>");
				host.Until(() => Page.OpenDialogs.Any(), "the email alert");
				Assert.Single(Page.OpenDialogs);
				host.Answer("Adresse email non saisie", "Vous ne pourrez pas recevoir une copie de votre déclaration.", "OK");
				host.On<DeclarationSecondPage>();
				// The lowercase plate is stored upper-cased, and the vehicle type code, 1 after
				// Registered, is 4 once step 1 has checked the new plate.
				Assert.Equal("EF-456-GH", Settings.ImmatriculationSettings);
				Assert.Equal("4", Settings.CodeTypeVehiculeSettings);

				host.Tap("(Geolocalisation)");
				var gps = (LocationManager)host.Activity.GetSystemService(Context.LocationService);
				// A test provider position; the place field fills in later, so the test waits for
				// its text.
				gps.SetTestProviderLocation(LocationManager.GpsProvider, new Location(LocationManager.GpsProvider) { Latitude = 48.8584, Longitude = 2.2945 });
				host.Until(() => Place(host).Text == Eiffel, "the address of the fix");
				Editor(host).Text = "Choc arrière au feu rouge";
				// Index 6 of the claim type picker; the closing assertions expect the type to be
				// saved as Vandalisme.
				host.Views.OfType<Picker>().Single().SelectedIndex = 6;
				host.Tap("<Etape suivante>");

				var third = host.On<DeclarationThirdPage>();
				var category = host.Views.OfType<Picker>().Single();
				// Step 3 opens with a category already chosen, here Camion for the vehicle checked
				// on step 1.
				Assert.Equal("Camion", category.Items[category.SelectedIndex]);
				Photo(host, "Prendre une photo", 1);
				var gallery = Directory.CreateDirectory(Path.Combine(host.Folder, "Gallery")).FullName;
				// The camera must have written exactly one jpg under Pictures, or Single throws;
				// the copy in Gallery gives the library choice a file to pick.
				File.Copy(Directory.GetFiles(Path.Combine(host.Folder, "Pictures"), "*.jpg", SearchOption.AllDirectories).Single(), Path.Combine(gallery, "accident.jpg"));
				Photo(host, "Ouvrir la photothèque", 2);
				Editor(host).Text = "Pare-choc arrière enfoncé";

				host.Tap("RENSEIGNEZ VOS");
				host.On<VehiculePage>();
				// The first and fourth markers; the closing assertions expect front and rear
				// saved, and irrecoverable not.
				Program.Tap(Rounds(host)[0]);
				Program.Tap(Rounds(host)[3]);
				host.Tap("<Valider ces points d'impact>");
				// Validating returns to the very same step 3 instance, so the photos, comments and
				// category set earlier are still there.
				Assert.Same(third, host.On<DeclarationThirdPage>());
				Assert.Equal("Camion", category.Items[category.SelectedIndex]);
				host.Tap("<Etape suivante>");
				host.On<DeclarationFourthPage>();

				Assert.Equal(Eiffel, Settings.GeolocSettings);
				Assert.Equal("Vandalisme", Settings.TypeSinistreSettings);
				Assert.True(Settings.AvantImpactSettings && Settings.ArriereImpactSettings && !Settings.IrrecuperableImpactSettings);
				// The camera photo keeps its own file name, while the library pick is stored under
				// its gallery path.
				Assert.EndsWith("test.jpg", Settings.Photo1Settings);
				Assert.Equal(Path.Combine(gallery, "accident.jpg"), Settings.Photo2Settings);
				Assert.Equal("Pare-choc arrière enfoncé", Settings.CommentairesSettings);
			}
		}

		[Fact]
		public void StepTwoAsksForTheMissingOrInvalidFieldsThenSavesTheClaimAndShowsItAgain()
		{
			using (var host = new AppHost().Registered())
			{
				// kept from a claim whose third party was switched off again
				Settings.IsTiersBlesseSettings = true;
				ToStepTwo(host.Launch());
				// The second switch on step 2 shows the third party's fields.
				var tiers = host.Views.OfType<Switch>().ElementAt(1);
				// Each change is followed by a tap on next, which must show the alert for the
				// first field still missing or invalid; once the third party is on, the claim type
				// alert gives way to the third party's fields.
				var walk = new (Action Change, string Message)[]
				{
					(() => { }, "Veuillez remplir le champ Lieu du sinistre"),
					(() => Place(host).Text = "Place Bellecour 69002 Lyon", "Veuillez remplir le champ Description détaillée du sinistre"),
					(() => Editor(host).Text = "Vitre brisée", "Veuillez remplir le champ Type de sinistre"),
					(() => tiers.IsToggled = true, "Veuillez remplir le champ Nom du conducteur tiers"),
					(() => host.Type("Nom du conducteur tiers", "Martin"), "Veuillez remplir le champ Immatriculation du véhicule tiers"),
					(() => host.Type("Immatriculation du véhicule tiers", " xy-12 "), "L'immatriculation du véhicule saisie est invalide"),
					(() => { host.Type("Immatriculation du véhicule tiers", "xy-321-ab"); host.Type("Numéro de police d'assurance du tiers", "AZ-12"); }, "Le numero de la police d'assurance saisie est invalide"),
					(() => host.Type("Numéro de police d'assurance du tiers", "12345678901234567"), "Le numero de la police d'assurance saisie est invalide"),
				};
				foreach (var step in walk)
				{
					step.Change();
					host.Tap("<Etape suivante>");
					host.Answer(Invalid, step.Message, "OK");
				}
				var injured = host.Views.OfType<Switch>().Last();
				// The injured switch starts off even though the setting was preloaded as true, so
				// the page does not start from that kept value.
				Assert.False(injured.IsToggled);
				injured.IsToggled = true;
				Assert.True(Settings.IsTiersBlesseSettings);
				// The accepted plate is upper-cased in the entry itself.
				Assert.Equal("XY-321-AB", host.Entry("Immatriculation du véhicule tiers").Text);
				// No picker is shown while the third party is on, which is why the claim type was
				// no longer asked for.
				Assert.DoesNotContain(host.Views, v => v is Picker);

				host.Type("Numéro de police d'assurance du tiers", "AZ123456");
				// A date three days ahead is not kept: the saved date is today's, written as
				// dd/MM/yyyy.
				host.Views.OfType<DatePicker>().Single().Date = DateTime.Today.AddDays(3);
				host.Tap("<Etape suivante>");
				host.On<DeclarationThirdPage>();
				Assert.Equal(DateTime.Today.ToString("dd/MM/yyyy"), Settings.DateSettings);
				Assert.True(Settings.IsTiersSettings);

				Application.Current.MainPage.SendBackButtonPressed();
				host.On<DeclarationSecondPage>();
				Application.Current.MainPage.SendBackButtonPressed();
				host.On<DeclarationFirstPage>();
				host.Tap("<Etape suivante>");
				host.Answer("Adresse email non saisie", "Vous ne pourrez pas recevoir une copie de votre déclaration.", "OK");
				// Going back to step 1 and forward again rebuilds step 2; waiting for more than
				// one entry lets the rebuilt form finish before it is read.
				host.Until(() => host.Page is DeclarationSecondPage && host.Views.Count(v => v is Entry) > 1, "step 2 built again");
				Assert.Equal("Place Bellecour 69002 Lyon", Place(host).Text);
				Assert.Equal("Vitre brisée", Editor(host).Text);
				// The entries after the place field, in screen order; the two empty ones were
				// never filled in this test.
				Assert.Equal(new[] { "Martin", "", "XY-321-AB", "", "AZ123456" }, host.Views.OfType<Entry>().Skip(1).Select(e => e.Text));
			}
		}

		[Fact]
		public void StepThreeWantsImpactPointsThatAreThreeAtMostOrIrrecoverableAlone()
		{
			using (var host = new AppHost().Registered())
			{
				// Step 2 values are preset so that its first next goes straight on to step 3.
				Settings.GeolocSettings = Eiffel;
				Settings.DescriptionSettings = "Vol de pièces";
				Settings.TypeSinistreSettings = "Vol";
				ToStepTwo(host.Launch());
				host.Tap("<Etape suivante>");
				host.On<DeclarationThirdPage>();
				host.Tap("<Etape suivante>");
				// With no impact point chosen, step 3 refuses to go on.
				host.Answer(Invalid, "Veuillez selectionner les points d'impact", "OK");
				Editor(host).Text = new string('a', 620);
				// The comments are capped: of the 620 characters typed, 500 are kept.
				Assert.Equal(500, Editor(host).Text.Length);
				var category = host.Views.OfType<Picker>().Single();
				// With no category, the impact button only explains that one is needed.
				category.SelectedIndex = -1;
				host.Tap("RENSEIGNEZ VOS");
				host.Answer("Points d'impact", "Veuillez selectionner un type de vehicule avant de saisir les points d'impact", "OK");
				category.SelectedIndex = 0;
				host.Tap("RENSEIGNEZ VOS");
				host.On<VehiculePage>();

				var rounds = Rounds(host);
				// Nine markers: the first four are used to test the limit of three, and the ninth
				// is the irrecoverable one.
				Assert.Equal(9, rounds.Length);
				foreach (var round in rounds.Take(4))
					Program.Tap(round);
				// The fourth tap is refused with an alert, which leaves the first three full and
				// the fourth empty.
				host.Answer("Points d'impact", "Pas plus de trois selections possibles", "OK");
				Assert.Equal(new[] { true, true, true, false }, rounds.Take(4).Select(r => r.Text == IconeLabel.RondPlein));
				// Freeing the first point lets the fourth be taken, so the limit counts selected
				// points, not taps.
				Program.Tap(rounds[0]);
				Program.Tap(rounds[3]);
				Assert.Equal(new[] { false, true, true, true }, rounds.Take(4).Select(r => r.Text == IconeLabel.RondPlein));

				// Choosing irrecoverable hides the other eight markers and shows the crossed car
				// image; choosing it again brings back all nine, empty, and removes the image.
				Program.Tap(rounds[8]);
				Assert.Equal(new[] { rounds[8] }, Rounds(host));
				Assert.Contains(host.Views, v => Program.Describe(v) == "[image] croixvoiture.png");
				Program.Tap(rounds[8]);
				Assert.Equal(9, Rounds(host).Count(r => r.Text == IconeLabel.RondVide));
				Assert.DoesNotContain(host.Views, v => v is Image);
				// With the first point selected, choosing irrecoverable clears it, so the saved
				// result is irrecoverable alone, without front.
				Program.Tap(rounds[0]);
				Program.Tap(rounds[8]);
				host.Tap("<Valider ces points d'impact>");
				host.On<DeclarationThirdPage>();
				Assert.True(Settings.IrrecuperableImpactSettings);
				Assert.False(Settings.AvantImpactSettings);
				host.Tap("<Etape suivante>");
				host.On<DeclarationFourthPage>();
			}
		}
	}
}
