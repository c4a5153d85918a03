// Starts the program as the host does (example/): a fresh settings file, the web service's replacement on 127.0.0.1, then
// MainActivity's OnCreate on a thread with Android's main looper; waits are bounded polls that run what the app posted.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using IxraTia;
using IxraTia.Droid;
using Microsoft.AspNetCore.Builder;
using Plugin.Media;
using Plugin.Settings;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxraTia.Tests
{
	/// <summary>
	/// Each test builds its own host, but CrossSettings.FilePath, ServicesHelpers.brokerUrl and
	/// Page.OpenDialogs are static and shared by every host, so tests must run one at a time, as
	/// the assembly attribute sets.
	/// </summary>
	public sealed class AppHost : IDisposable
	{
		/// <summary>
		/// A new temporary folder for each host, so the settings file starts empty and no pictures,
		/// gallery files or broker data carry over from another test.
		/// </summary>
		public readonly string Folder = Directory.CreateTempSubdirectory("ixratia-").FullName;
		readonly WebApplication broker;
		public MainActivity Activity;

		public AppHost()
		{
			CrossSettings.FilePath = Path.Combine(Folder, "settings.json");
			CrossMedia.PicturesFolder = Path.Combine(Folder, "Pictures");
			CrossMedia.GalleryFolder = Path.Combine(Folder, "Gallery");
			// Port 0 lets the system choose a free port, so the address is read from broker.Urls
			// only after StartAsync has finished; the added slash matters because the tests expect
			// URLs such as brokerUrl followed by reparateurs/.
			broker = BrokerApi.Build("http://127.0.0.1:0", BrokerData);
			Task.Run(() => broker.StartAsync()).Wait();
			ServicesHelpers.brokerUrl = broker.Urls.First() + "/";
			// Dialogs left open by an earlier test would otherwise be matched by Dialog and Until.
			Page.OpenDialogs.Clear();
		}

		public string BrokerData
		{
			get { return Path.Combine(Folder, "broker"); }
		}

		// The driver of the first contract, registered as the first connection leaves him.
		public AppHost Registered()
		{
			// Call before Launch: a host launched without these values opens the first-connection
			// form instead of the home page.
			Settings.NomSettings = "Dupont";
			Settings.PrenomSettings = "Jean";
			Settings.TelephoneSettings = "0612345678";
			Settings.TypePoliceAssuranceSettings = "A010";
			Settings.NumPoliceAssuranceSettings = "0000000000010010";
			Settings.ImmatriculationSettings = "AB-123-CD";
			Settings.IdVehiculeSettings = "1001";
			Settings.CodeTypeVehiculeSettings = "1";
			Settings.DesignationVehiculeTypeCodeSettings = "11";
			Settings.IdOrganisationSettings = "5101";
			Settings.IdContratSettings = "70010";
			Settings.NumeroAssistanceSettings = "0800100200";
			Settings.IsFirstConnectedSettings = true;
			return this;
		}

		public AppHost Launch()
		{
			// A null bundle starts the activity with no saved state; calling Launch again on the
			// same host creates a new activity over the same settings file, as a restart would.
			Looper.PrepareMainLooper();
			Activity = new MainActivity();
			Activity.PerformCreate(null);
			Looper.MainLooper.RunPending();
			return this;
		}

		public void Until(Func<bool> condition, string what = "the condition")
		{
			var watch = Stopwatch.StartNew();
			while (true)
			{
				// Posted work runs before each check, so even a condition that is already true
				// flushes the looper once; the timeout message names the page shown at that
				// moment.
				Looper.MainLooper.RunPending();
				if (condition())
					return;
				if (watch.ElapsedMilliseconds > 15000)
					throw new TimeoutException("waited for " + what + " on " + Page.GetType().Name);
				Thread.Sleep(5);
			}
		}

		public Page Page
		{
			get { return Program.CurrentPage(); }
		}

		public List<Element> Views
		{
			get { return Program.Visible(Page).ToList(); }
		}

		public T On<T>() where T : Page
		{
			Until(() => Page is T, typeof(T).Name);
			return (T)Page;
		}

		public Element View(string text)
		{
			return Views.First(v => Program.Describe(v) == text);
		}

		public Entry Entry(string title)
		{
			// Matches the form row by its FormLayout title, not by the entry's own text or
			// placeholder; the first match wins.
			return Views.OfType<Entry>().First(e => e.Parent is FormLayout && ((FormLayout)e.Parent).titre == title);
		}

		public void Type(string title, string text)
		{
			Entry(title).Text = text;
		}

		public void Tap(string text)
		{
			Program.Tap(View(text));
			// Runs only what the tap posted at once; results that arrive later need On, Until or
			// Dialog.
			Looper.MainLooper.RunPending();
		}

		public DialogArguments Dialog(string title)
		{
			Until(() => Page.OpenDialogs.Any(), "a dialog " + title);
			var dialog = Page.OpenDialogs.Last();
			Assert.Equal(title, dialog.Title);
			return dialog;
		}

		// Checks the open dialog's title and message, then answers it with its button.
		public void Answer(string title, string message, string button)
		{
			var dialog = Dialog(title);
			Assert.Equal(message, dialog.Message);
			// Completes the dialog with that button's text, then runs what the app's handler
			// posted.
			dialog.SetResult(button);
			Looper.MainLooper.RunPending();
		}

		public void Dispose()
		{
			// Clears the shared static state before the next host is built; the broker stop blocks
			// until the server has shut down.
			Page.OpenDialogs.Clear();
			ServicesHelpers.brokerUrl = null;
			Task.Run(() => broker.StopAsync()).Wait();
		}
	}
}
