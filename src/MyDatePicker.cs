/*
 * A DatePicker subclass with no members of its own; it behaves as DatePicker.
 */
using Xamarin.Forms;

namespace IxraTia
{
	public class MyDatePicker : DatePicker
	{
	}
}
