/*
 * An XLabs HybridWebView subclass with no members of its own.
 */
using XLabs.Forms.Controls;

namespace IxraTia
{
	public class MyHybridWebView : HybridWebView
	{
	}
}
