// Stand-in for Mono.Android (Android.OS): the saved state bundle and the system version (Android 7.0).
namespace Android.OS
{
	public sealed class Bundle : Java.Lang.Object
	{
	}

	public enum BuildVersionCodes
	{
		N = 24
	}

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>
			/// Fixed at 24 here. On Android it is the device's API level.
			/// </summary>
			public static BuildVersionCodes SdkInt => BuildVersionCodes.N;
		}
	}
}
