/*
 * Checks navigation from the home page tiles and from the side menu, and what each page does:
 * calling assistance and emergency numbers, opening the guides, following a GPS position on the
 * repairers' map and handling the map page's messages. A second test reads the native Android
 * controls behind the custom renderers. Calls and opened links are observed through the static
 * PhoneService.NumberDialed and Device.UriOpened events, which are unsubscribed in finally so
 * their handlers do not reach later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Color = Android.Graphics.Color;
using Android.Locations;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using IxraTia.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using XLabs.Platform.Services;
using Xunit;

namespace IxraTia.Tests
{
	public class NavigationTests
	{
		static void Back()
		{
			Application.Current.MainPage.SendBackButtonPressed();
		}

		static void Fix(AppHost host, double lat, double lng)
		{
			var location = new Location(LocationManager.GpsProvider) { Latitude = lat, Longitude = lng };
			((LocationManager)host.Activity.GetSystemService(Context.LocationService)).SetTestProviderLocation(LocationManager.GpsProvider, location);
		}

		/// <summary>
		/// The Describe text of every visible view, in screen order.
		/// </summary>
		static List<string> Texts(AppHost host)
		{
			return host.Views.Select(Program.Describe).ToList();
		}

		[Fact]
		public void TheMenuTheHomePageAndItsPagesOpenDialAndShowTheMap()
		{
			var dialed = new List<string>();
			var opened = new List<Uri>();
			Action<string> dial = dialed.Add;
			Action<Uri> open = opened.Add;
			PhoneService.NumberDialed += dial;
			Device.UriOpened += open;
			try
			{
				using (var host = new AppHost().Registered().Launch())
				{
					host.On<HomePage>();
					host.Tap("CONTACTER L'ASSISTANCE");
					// The assistance tile dials the number that Registered saved.
					Assert.Equal(new[] { "0800100200" }, dialed);

					host.Tap("Déclarer un sinistre");
					host.On<DeclarationFirstPage>();
					Back();

					host.On<HomePage>();
					host.Tap("Localiser un réparateur agréé");
					var finder = host.On<ReparateurPage>();
					var map = host.Views.OfType<MyHybridWebView>().Single();
					// The map page comes from the local broker, with webview=1 in its query.
					Assert.Equal(ServicesHelpers.brokerUrl + "reparateurs/?webview=1", map.Uri.ToString());
					Fix(host, 48.8566, 2.3522);
					host.Until(() => map.Scripts.Contains("setGeoloc(48.8566,2.3522);"), "the position on the map");
					// Messages sent as the map page's script would post them: callAgency dials its
					// data, and openUrl opens it.
					map.MessageReceived("{\"action\":\"callAgency\",\"data\":\"0142424242\"}");
					map.MessageReceived("{\"action\":\"openUrl\",\"data\":\"http://www.garage-exemple.fr/\"}");
					Assert.Equal("0142424242", dialed.Last());
					Assert.Equal(new Uri("http://www.garage-exemple.fr/"), opened.Single());
					Back();
					host.On<HomePage>();
					// After the page is left, a new position adds no script, so the map stops
					// following the position.
					Fix(host, 45.75, 4.85);
					Assert.Single(map.Scripts);

					host.Tap("Numéros d'appel d'urgence");
					host.On<NumerosPage>();
					host.Tap("> SAMU  (CallPhone)");
					host.Tap("> POLICE SECOURS  (CallPhone)");
					host.Tap("> POMPIERS  (CallPhone)");
					host.Tap("> POMPIERS  (CallPhone)");
					// Skips the assistance and agency calls; every tap dials, even a repeated one.
					Assert.Equal(new[] { "15", "17", "18", "18" }, dialed.Skip(2));
					Back();

					host.On<HomePage>();
					host.Tap("Que faire en cas de sinistre ?");
					var guides = new[] { "Que faire en cas d'accident de la circulation ?", "Comment remplir le Constat Amiable ?", "Que faire en cas de blessures ?", "Que faire en cas de vol ?" };
					for (var i = 0; i < guides.Length; i++)
					{
						// QueFairePage is fetched again in each round, after Back has returned to
						// it; the first text of the detail page is the guide's title.
						var list = host.On<QueFairePage>().QueFaireList;
						Program.Tap(list.TemplatedItems[i]);
						host.On<QueFaireDetailPage>();
						Assert.Equal(guides[i], Texts(host).First());
						Back();
					}

					var root = (RootPage)Application.Current.MainPage;
					var entries = new Dictionary<string, Type>
					{
						{ "> Déclarer un sinistre", typeof(DeclarationFirstPage) },
						{ "> Trouver un réparateur agréé", typeof(ReparateurPage) },
						{ "> Que faire en cas de sinistre ?", typeof(QueFairePage) },
						{ "> Numéros d'appel d'urgence", typeof(NumerosPage) },
						{ "> Accueil", typeof(HomePage) },
						{ "Mon compte", typeof(MonComptePage) },
						{ "Jean Dupont", typeof(MonComptePage) },
						{ "Vie privée et protection des données personnelles", typeof(ProtectionPage) },
					};
					// Each entry is tapped with the menu open, and the tap must close the menu and
					// show the page type listed; the driver's name opens the account, as Mon
					// compte does.
					foreach (var entry in entries)
					{
						root.IsPresented = true;
						host.Tap(entry.Key);
						Assert.False(root.IsPresented);
						Assert.IsType(entry.Value, host.Page);
					}
					// The privacy page, the last one opened, holds three headings, each followed
					// by one text, for six views in all.
					var privacy = Texts(host);
					Assert.Equal(new[] { "Traitement de vos données", "Géolocalisation", "Vos droits" }, new[] { privacy[0], privacy[2], privacy[4] });
					Assert.Equal(6, privacy.Count);

					root.IsPresented = true;
					// The view described as (Irrecuperable) in the menu also opens the privacy
					// page.
					host.Tap("(Irrecuperable)");
					Assert.False(root.IsPresented);
					Assert.IsType<ProtectionPage>(host.Page);

					// without the setting, the map is the broker's own page, over https
					ServicesHelpers.brokerUrl = null;
					root.IsPresented = true;
					host.Tap("> Trouver un réparateur agréé");
					Assert.Equal("https://reparateurs.broker.example/?webview=1", host.Views.OfType<MyHybridWebView>().Single().Uri.ToString());
				}
			}
			finally
			{
				PhoneService.NumberDialed -= dial;
				Device.UriOpened -= open;
			}
		}

		[Fact]
		public void TheRenderersSetTheirNativeControls()
		{
			using (var host = new AppHost().Registered().Launch())
			{
				host.On<HomePage>();
				host.Tap("Déclarer un sinistre");
				host.On<DeclarationFirstPage>();
				host.Tap("<Etape suivante>");
				// The dialog texts are taken from Strings rather than written as literals;
				// SetResult does not run the looper, and On does that while it waits.
				host.Dialog(Strings.prem_popup_no_email_titre).SetResult(Strings.ok);
				host.On<DeclarationSecondPage>();
				// Takes all logical descendants, not just the visible views, so the renderer of
				// every element on step 2 can be reached.
				var views = Descendants(host.Page).OfType<VisualElement>().ToList();

				// The icon label's native view carries a typeface and draws with a software layer.
				var icon = (TextView)((IconLabelRenderer)Platform.GetRenderer(views.OfType<IconeLabel>().First())).Control;
				Assert.NotNull(icon.Typeface);
				Assert.Equal(LayerType.Software, icon.LayerType);

				var editor = views.OfType<MyEditor>().Single();
				var hint = ((MyEditorRenderer)Platform.GetRenderer(editor)).Control;
				Assert.Equal(Strings.decla_sec_descrip_placeHolder, hint.Hint);
				Assert.Equal(Color.Gray.ToArgb(), hint.CurrentHintTextColor);
				Assert.Equal(Color.Transparent, hint.BackgroundColor);

				var date = (EditText)((ViewRenderer<DatePicker, EditText>)Platform.GetRenderer(views.OfType<MyDatePicker>().Single())).Control;
				// Padding in pixels is 10, 5, 5, 5, and the text size is 16 times the screen
				// density, for example 32 at a density of 2.
				Assert.Equal(new[] { 10, 5, 5, 5 }, new[] { date.PaddingLeft, date.PaddingTop, date.PaddingRight, date.PaddingBottom });
				Assert.Equal(16 * date.Resources.DisplayMetrics.Density, date.TextSize);
				Assert.False(date.IsCursorVisible);
				Assert.Equal(GravityFlags.CenterVertical, date.Gravity);

				// The third party's switch: the element moves the native switch, and the native switch the element (and the page).
				var tiers = views.OfType<ExtendedSwitch>().ElementAt(1);
				var native = ((ExtendedSwitchRenderer)Platform.GetRenderer(tiers)).Control;
				Assert.IsType<SwitchCompat>(native);
				tiers.IsToggled = true;
				Assert.True(native.Checked);
				Assert.Contains(Texts(host), t => t.StartsWith("Nom du conducteur tiers"));
				native.Checked = false;
				Assert.False(tiers.IsToggled);
				Assert.DoesNotContain(Texts(host), t => t.StartsWith("Nom du conducteur tiers"));
			}
		}

		static IEnumerable<Element> Descendants(Element element)
		{
			// Depth first, with each child before its own descendants; null children are skipped.
			return element.LogicalChildren.Where(c => c != null).SelectMany(c => new[] { c }.Concat(Descendants(c)));
		}
	}
}
