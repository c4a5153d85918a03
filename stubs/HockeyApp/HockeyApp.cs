// Stand-in for HockeySDK.Xamarin (HockeyApp.Android): crash and metrics registration, which does nothing here.
namespace HockeyApp.Android
{
	public static class CrashManager
	{
		/// <summary>
		/// The body is empty: unlike HockeySDK, nothing is registered or reported.
		/// </summary>
		public static void Register(global::Android.Content.Context context, string appId)
		{
		}
	}
}

namespace HockeyApp.Android.Metrics
{
	public static class MetricsManager
	{
		public static void Register(global::Android.App.Application application, string appId)
		{
		}
	}
}
