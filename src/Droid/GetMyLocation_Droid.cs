/*
 * Supplies the device location to shared code through IMyLocation. ObtainMyLocation subscribes
 * this listener to the network and GPS providers, and each fix reaches OnLocationChanged, which
 * raises locationObtained with the latitude and longitude. Updates continue until
 * StopObtainMyLocation or the finalizer removes this listener.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using Android;
using Xamarin.Forms;
using IxraTia.Droid;

[assembly: Dependency(typeof(GetMyLocation_Droid))]

namespace IxraTia.Droid
{
	/// <summary>
	/// Carries one fix as latitude and longitude in degrees, copied from the Android Location.
	/// </summary>
	public class LocationEventArgs : EventArgs, ILocationEventArgs {
		public double lat {
			get;
			set;
		}
		public double lng {
			get;
			set;
		}
	}
	public class GetMyLocation_Droid: Java.Lang.Object, IMyLocation, ILocationListener
	{
		LocationManager lm;

		public void OnProviderDisabled (string provider)
		{
		}

		public void OnProviderEnabled (string provider)
		{
		}

		public void OnStatusChanged (string provider, Availability status, Bundle extras)
		{
		}

		public void OnLocationChanged (Android.Locations.Location location)
		{
			if (location != null) {
				LocationEventArgs ee = new LocationEventArgs ();
				ee.lat = location.Latitude;
				ee.lng = location.Longitude;

				locationObtained (this, ee);
			}
		}

		public event EventHandler<ILocationEventArgs> locationObtained;

		public void ObtainMyLocation() {
			
			lm = (LocationManager) Forms.Context.GetSystemService(Context.LocationService);

			// A provider is requested only if the device lists it. When both exist, subscribers
			// get fixes from either one, in no set order. A minimum time and distance of 0 ask for
			// every update the provider delivers.
			if (lm.AllProviders.Contains (LocationManager.NetworkProvider))
				lm.RequestLocationUpdates (LocationManager.NetworkProvider, 0, 0, this);
			if (lm.AllProviders.Contains (LocationManager.GpsProvider))
				lm.RequestLocationUpdates (LocationManager.GpsProvider, 0, 0, this);
		}

		public void StopObtainMyLocation() {
			lm.RemoveUpdates (this);
		}

		~GetMyLocation_Droid()
		{
			if (lm != null)
				lm.RemoveUpdates (this);
		}
	}
}
