// Stand-in for Xamarin.Android.Support.v7.AppCompat (Android.Support.V7.Widget): the AppCompat switch.
using Android.Content;
using Android.Widget;

namespace Android.Support.V7.Widget
{
	public class SwitchCompat : CompoundButton
	{
		public SwitchCompat(Context context) : base(context)
		{
		}
	}
}
