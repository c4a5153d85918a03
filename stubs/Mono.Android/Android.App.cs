// Stand-in for Mono.Android (Android.App): the Activity the host starts (it calls PerformCreate as Android's ActivityThread does).
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public class Application : Context
	{
	}

	public class Activity : Context
	{
		static readonly Application application = new Application();

		public Window Window { get; } = new Window();

		public Application Application => application;

		public void PerformCreate(Bundle savedInstanceState)
		{
			OnCreate(savedInstanceState);
		}

		/// <summary>
		/// Empty here, whereas Android's OnCreate does setup and throws SuperNotCalledException
		/// when an override skips it.
		/// </summary>
		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public ConfigChanges ConfigurationChanges { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
	}
}
