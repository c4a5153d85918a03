// Stand-in for Mono.Android (Android.Locations): the GPS device; the host gives a fix as an emulator's "geo fix" (SetTestProviderLocation).
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Locations
{
	public enum Availability
	{
		OutOfService = 0,
		TemporarilyUnavailable = 1,
		Available = 2
	}

	public interface ILocationListener
	{
		void OnLocationChanged(Location location);
		void OnProviderDisabled(string provider);
		void OnProviderEnabled(string provider);
		void OnStatusChanged(string provider, Availability status, Bundle extras);
	}

	public class Location : Java.Lang.Object
	{
		public Location(string provider)
		{
			Provider = provider;
		}

		public string Provider { get; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}

	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";
		public const string NetworkProvider = "network";

		internal static readonly LocationManager Device = new LocationManager();

		readonly List<(string Provider, ILocationListener Listener)> requests = new List<(string, ILocationListener)>();

		LocationManager()
		{
		}

		public IList<string> AllProviders { get; } = new[] { "passive", GpsProvider };

		/// <summary>
		/// minTime and minDistance are ignored here; Android uses them to limit how often updates
		/// arrive.
		/// </summary>
		public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
		{
			lock (requests)
			{
				if (!requests.Contains((provider, listener)))
					requests.Add((provider, listener));
			}
		}

		public void RemoveUpdates(ILocationListener listener)
		{
			lock (requests)
				requests.RemoveAll(r => r.Listener == listener);
		}

		/// <summary>
		/// Works without AddTestProvider, which Android requires, and calls each listener at once
		/// on the caller's thread.
		/// </summary>
		public void SetTestProviderLocation(string provider, Location location)
		{
			ILocationListener[] listeners;
			lock (requests)
				listeners = requests.Where(r => r.Provider == provider).Select(r => r.Listener).ToArray();
			foreach (var listener in listeners)
				listener.OnLocationChanged(location);
		}
	}
}
