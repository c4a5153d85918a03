// The host's part (what Android and the user do): launches MainActivity as Android does (OnCreate), then prints the shown page
// (its title, then its visible views numbered, with their text or state) each time it changes, and each open dialog, and reads
// commands: tap N, type N TEXT, toggle N, pick N ITEM, date N DD/MM/YYYY, time N HH:MM, answer BUTTON, back, menu, gps LAT LNG,
// page ACTION DATA, quit.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.Content;
using Android.Locations;
using Android.OS;
using IxraTia;
using IxraTia.Droid;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Settings;
using Xamarin.Forms;
using XLabs.Forms.Controls;
using XLabs.Platform.Services;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("IxraTia.Tests")]

/// <summary>
/// The main thread alternates Settle, Render and one Run per input line, while a second thread only
/// reads lines.
/// </summary>
static class Program
{
	static MainActivity activity;
	/// <summary>
	/// Numbered views of the last Render. Command numbers index this list from 1, so Render
	/// replaces it on every pass.
	/// </summary>
	static List<Element> shown = new List<Element>();
	/// <summary>
	/// Maps each public static string value of IconeLabel to its field name, so a label showing an
	/// icon prints as (Name). GroupBy keeps the first name when two fields share a value, which
	/// ToDictionary alone would reject.
	/// </summary>
	static readonly Dictionary<string, string> icons = typeof(IconeLabel).GetFields(BindingFlags.Public | BindingFlags.Static)
		.GroupBy(f => (string)f.GetValue(null)).ToDictionary(g => g.Key, g => g.First().Name);

	static int Main()
	{
		var home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".ixratia");
		Directory.CreateDirectory(home);
		// IXRATIA_SETTINGS, like IXRATIA_GALLERY below, overrides the default file under
		// ~/.ixratia.
		CrossSettings.FilePath = Environment.GetEnvironmentVariable("IXRATIA_SETTINGS") ?? Path.Combine(home, "settings.json");
		CrossMedia.PicturesFolder = Path.Combine(home, "Pictures");
		CrossMedia.GalleryFolder = Environment.GetEnvironmentVariable("IXRATIA_GALLERY") ?? Path.Combine(home, "Gallery");
		// This is null when the variable is unset; the next line then shows the REST client's base
		// URL instead.
		ServicesHelpers.brokerUrl = Environment.GetEnvironmentVariable("IXRATIA_BROKER_URL");
		Console.WriteLine("Réglages : " + CrossSettings.FilePath + " ; galerie : " + CrossMedia.GalleryFolder + " ; service : " + (ServicesHelpers.brokerUrl ?? ServicesHelpers.GetRestClient().BaseUrl.ToString()));
		Device.UriOpened += uri => Console.WriteLine("[navigateur] " + uri);
		PhoneService.NumberDialed += number => Console.WriteLine("[téléphone] appel du " + number);

		// The main looper is prepared before the activity is made, so work posted during OnCreate
		// has a queue for Settle to run.
		Looper.PrepareMainLooper();
		activity = new MainActivity();
		activity.PerformCreate(null);

		var lines = new BlockingCollection<string>();
		// ReadLine blocks on its own background thread so the main thread keeps running posted
		// work. CompleteAdding at end of input is what lets the loop finish.
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		var last = "";
		while (true)
		{
			Settle();
			var screen = Render();
			if (screen != last)
				Console.Write(last = screen);
			string line;
			// Waits at most 50 ms, so even without input the loop still settles and reprints late
			// replies.
			if (!lines.TryTake(out line, 50))
			{
				// True only after input has ended and every queued line has been taken, so piped
				// commands all run before the exit.
				if (lines.IsCompleted)
					return 0;
				continue;
			}
			Console.WriteLine("> " + line);
			// A bad command prints ?? and its message and the loop goes on; a
			// TargetInvocationException is let through and ends Main.
			try
			{
				if (!Run(line.Trim()))
					return 0;
			}
			catch (Exception e) when (!(e is TargetInvocationException))
			{
				Console.WriteLine("?? " + e.Message);
			}
		}
	}

	// Runs what the app posted to the main thread until it has been quiet for a while (its web requests answer meanwhile).
	internal static void Settle()
	{
		// Example: work posted at 250 ms restarts the quiet timer, so Settle returns near 550 ms
		// at the earliest. The 10 s cap ends it even if work never stops.
		var quiet = Stopwatch.StartNew();
		var total = Stopwatch.StartNew();
		while (quiet.ElapsedMilliseconds < 300 && total.ElapsedMilliseconds < 10000)
		{
			if (Looper.MainLooper.RunPending())
				quiet.Restart();
			Thread.Sleep(10);
		}
	}

	static bool Run(string line)
	{
		// The split makes at most three parts, so the last keeps its spaces: "type 2 rue du Port"
		// gives type, 2 and "rue du Port".
		var words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		// Everything after the command word, so answer accepts multi-word buttons and matches them
		// exactly.
		var rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "quit":
				return false;
			case "back":
				// False when no page handled back, which is taken as the app closing.
				if (!Application.Current.MainPage.SendBackButtonPressed())
				{
					Console.WriteLine("[application fermée]");
					return false;
				}
				break;
			case "menu":
				((MasterDetailPage)Application.Current.MainPage).IsPresented = true;
				break;
			case "answer":
				// Uses the last open dialog; with none open, Last throws and ?? is printed.
				var dialog = Page.OpenDialogs.Last();
				if (!dialog.Buttons.Contains(rest))
					throw new ArgumentException("boutons : " + string.Join(" | ", dialog.Buttons));
				dialog.SetResult(rest);
				break;
			case "gps":
				var location = new Location(LocationManager.GpsProvider) { Latitude = Number(words[1]), Longitude = Number(words[2]) };
				((LocationManager)activity.GetSystemService(Context.LocationService)).SetTestProviderLocation(LocationManager.GpsProvider, location);
				break;
			case "page":
				var webView = Visible(CurrentPage()).OfType<HybridWebView>().First();
				// Delivers JSON as if the page had sent it: "page ouvrir 12" gives
				// {"action":"ouvrir","data":"12"}, and data is "" when missing.
				webView.MessageReceived(JsonConvert.SerializeObject(new { action = words[1], data = words.Length > 2 ? words[2] : "" }));
				break;
			default:
				// Numbers are 1-based as printed; a missing, non-numeric or out-of-range number
				// throws and is reported.
				var element = shown[int.Parse(words[1]) - 1];
				var value = words.Length > 2 ? words[2] : "";
				switch (words[0])
				{
					case "tap": Tap(element); break;
					case "type": ((InputView)element).Text = value; break;
					case "toggle": ((Switch)element).IsToggled = !((Switch)element).IsToggled; break;
					// An unknown item gives index -1, which clears the selection, so Describe then
					// shows the Title.
					case "pick": ((Picker)element).SelectedIndex = ((Picker)element).Items.IndexOf(value); break;
					case "date": ((DatePicker)element).Date = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture); break;
					case "time": ((TimePicker)element).Time = TimeSpan.ParseExact(value, @"hh\:mm", CultureInfo.InvariantCulture); break;
					default: throw new ArgumentException("commande inconnue");
				}
				break;
		}
		return true;
	}

	static double Number(string text)
	{
		return double.Parse(text, CultureInfo.InvariantCulture);
	}

	// A tap goes to the view or its nearest ancestor that takes taps.
	internal static void Tap(Element element)
	{
		if (element is Button)
		{
			((Button)element).SendClicked();
			return;
		}
		// Walks up from the view. The first ancestor that is a ListView cell or has any gesture
		// recognizer wins; one with only non-tap recognizers ends the search with no effect.
		for (var e = element; e != null; e = e.Parent)
		{
			if (e is Cell && e.Parent is ListView)
			{
				var list = (ListView)e.Parent;
				list.NotifyRowTapped(list.TemplatedItems.IndexOf((Cell)e));
				return;
			}
			var view = e as View;
			if (view != null && view.GestureRecognizers.Any())
			{
				foreach (var recognizer in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
					recognizer.SendTapped(view);
				return;
			}
		}
		throw new ArgumentException("rien à toucher ici");
	}

	/// <summary>
	/// Unwraps repeatedly: a master-detail page gives its master while the menu is presented and
	/// its detail otherwise, and a navigation page gives its top page.
	/// </summary>
	internal static Page CurrentPage()
	{
		var page = Application.Current.MainPage;
		while (true)
		{
			if (page is MasterDetailPage)
				page = ((MasterDetailPage)page).IsPresented ? ((MasterDetailPage)page).Master : ((MasterDetailPage)page).Detail;
			else if (page is NavigationPage)
				page = ((NavigationPage)page).CurrentPage;
			else
				return page;
		}
	}

	/// <summary>
	/// Depth-first over logical children. A hidden child drops its whole subtree, cells stay whole,
	/// layouts and list views are flattened, and anything else is kept only when Describe gives
	/// text.
	/// </summary>
	internal static IEnumerable<Element> Visible(Element element)
	{
		foreach (var child in element.LogicalChildren)
		{
			if (child == null || (child is VisualElement && !((VisualElement)child).IsVisible))
				continue;
			if (child is Cell)
				yield return child;
			else if (child is Layout || child is ListView)
				foreach (var e in Visible(child))
					yield return e;
			else if (Describe(child) != "")
				yield return child;
		}
	}

	static string Render()
	{
		var page = CurrentPage();
		var text = new StringBuilder();
		text.AppendLine().AppendLine("=== " + (page.Title ?? page.GetType().Name) + " ===");
		shown = Visible(page).ToList();
		for (var i = 0; i < shown.Count; i++)
			text.AppendLine(string.Format("{0,3}. {1}", i + 1, Describe(shown[i])));
		foreach (var dialog in Page.OpenDialogs)
			text.AppendLine("[[ " + dialog.Title + (dialog.Message == null ? "" : " : " + dialog.Message) + " ]]  boutons : " + string.Join(" | ", dialog.Buttons));
		return text.ToString();
	}

	static string Hint(string placeholder)
	{
		return string.IsNullOrEmpty(placeholder) ? "" : "   (" + placeholder + ")";
	}

	internal static string Describe(Element e)
	{
		if (e is Label)
		{
			var label = (Label)e;
			var text = label.Text ?? (label.FormattedText == null ? "" : label.FormattedText.ToString());
			string icon;
			// An icon character shows its IconeLabel name. An empty label with a gesture shows [ ]
			// so it can still be tapped; other empty labels are dropped from the screen.
			return icons.TryGetValue(text, out icon) ? "(" + icon + ")" : text != "" ? text : label.GestureRecognizers.Any() ? "[ ]" : "";
		}
		if (e is Entry)
			return "[saisie] " + ((Entry)e).Text + Hint(((Entry)e).Placeholder);
		if (e is MyEditor)
			return "[texte] " + ((Editor)e).Text + Hint(((MyEditor)e).Placeholder);
		if (e is Button)
			return "<" + ((Button)e).Text + ">";
		if (e is Switch)
			return ((Switch)e).IsToggled ? "[oui]" : "[non]";
		if (e is Picker)
			return "[liste] " + (((Picker)e).SelectedIndex < 0 ? ((Picker)e).Title : ((Picker)e).Items[((Picker)e).SelectedIndex]) + "   (" + string.Join(" | ", ((Picker)e).Items) + ")";
		if (e is DatePicker)
			return "[date] " + ((DatePicker)e).Date.ToString("dd/MM/yyyy");
		if (e is TimePicker)
			return "[heure] " + ((TimePicker)e).Time.ToString(@"hh\:mm");
		if (e is ActivityIndicator)
			return ((ActivityIndicator)e).IsRunning ? "(chargement…)" : "";
		if (e is Image)
			return "[image] " + ((FileImageSource)((Image)e).Source).File;
		if (e is HybridWebView)
			return "[carte web] " + ((HybridWebView)e).Uri + string.Concat(((HybridWebView)e).Scripts.Select(s => "\n       js: " + s));
		if (e is TextCell)
			return "> " + ((TextCell)e).Text;
		if (e is ViewCell)
			return "> " + string.Join("  ", Visible(e).Select(Describe));
		return e.GetType().Name;
	}
}
