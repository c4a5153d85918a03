// Stand-in for Mono.Android (Android.Util): text size units and the screen's density (an xhdpi phone).
namespace Android.Util
{
	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get; set; } = 2f;
	}
}
