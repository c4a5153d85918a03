/*
 * Starts the Android app. It sets the AppCompat toolbar and tab layouts, initializes Xamarin.Forms
 * and maps, installs an XLabs container for device, display, network and JSON services, colors the
 * status bar, registers crash and metrics reporting, and then loads the shared App. The activity
 * is locked to portrait and handles orientation and screen size changes itself, so those changes
 * do not recreate it. The window resizes when the soft keyboard opens.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;

using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;
using XLabs.Platform.Services;
using XLabs.Serialization;
using XLabs.Forms;
using XLabs.Serialization.ServiceStack;
using Xamarin.Forms.Maps;

namespace IxraTia.Droid
{
	[Activity (ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
		ScreenOrientation = ScreenOrientation.Portrait, 
		WindowSoftInputMode = SoftInput.AdjustResize)]
	public class MainActivity : FormsAppCompatActivity
 	{		
        static Func<IResolver, IDevice> PlatformCreator;
        static Func<IResolver, IDisplay> DisplayCreator;
        static Func<IResolver, INetwork> NetworkCreator;

        protected override void OnCreate (Bundle bundle)
        {
            //Forced color icon and tab bar
            FormsAppCompatActivity.ToolbarResource = Resource.Layout.toolbar;
            FormsAppCompatActivity.TabLayoutResource = Resource.Layout.tabs;

            base.OnCreate (bundle);
            Forms.Init (this, bundle);

            var container = new XLabs.Ioc.SimpleContainer ();

            container.Register<IDevice>(t => AndroidDevice.CurrentDevice);
            // Display and network are resolved through IDevice, so both come from
            // AndroidDevice.CurrentDevice.
            container.Register<IDisplay>(t => t.Resolve<IDevice>().Display);
            container.Register<INetwork>(t => t.Resolve<IDevice>().Network);
            container.Register<IJsonSerializer, XLabs.Serialization.ServiceStack.JsonSerializer>();

            // Clearing the global resolver first lets a recreated activity install its new
            // container.
            XLabs.Ioc.Resolver.ResetResolver (null);
            XLabs.Ioc.Resolver.SetResolver (container.GetResolver ());

			Xamarin.FormsMaps.Init (this, bundle);

			//Set Status Bar color
			if ((int)Build.VERSION.SdkInt >= 21)
			{
				Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
				Window.SetStatusBarColor(Android.Graphics.Color.Black);
			} 

			//Initialize HockeyApp for crashlogs
			HockeyApp.Android.CrashManager.Register(this, "YOUR_HOCKEYAPP_APP_ID");

			//Initialize HockeyApp for metrics
			HockeyApp.Android.Metrics.MetricsManager.Register(Application,"YOUR_HOCKEYAPP_APP_ID");

			LoadApplication (new App ());
        }
	}
}
