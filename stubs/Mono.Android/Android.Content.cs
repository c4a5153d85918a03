// Stand-in for Mono.Android (Android.Content, .Res, .PM): a context gives the system services, the APK's assets and the screen's density.
using System;
using System.IO;
using Android.Locations;
using Android.Util;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string LocationService = "location";

		public Res.AssetManager Assets { get; } = new Res.AssetManager();

		public Res.Resources Resources { get; } = new Res.Resources();

		public virtual object GetSystemService(string name)
		{
			return name == LocationService ? LocationManager.Device : null;
		}
	}
}

namespace Android.Content.Res
{
	public class AssetManager : Java.Lang.Object
	{
		internal AssetManager()
		{
		}

		/// <summary>
		/// Reads from an Assets folder beside the program, whereas Android reads the APK's packaged
		/// assets.
		/// </summary>
		public Stream Open(string fileName)
		{
			return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
		}
	}

	public class Resources : Java.Lang.Object
	{
		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges
	{
		Orientation = 0x80,
		ScreenSize = 0x400
	}

	public enum ScreenOrientation
	{
		Portrait = 1
	}
}
