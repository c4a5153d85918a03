// Android's ids for the resources in Resources/ (aapt's numbering: type 0x03 is layout, its entries in name order).
namespace IxraTia.Droid
{
	public partial class Resource
	{
		public partial class Layout
		{
			public const int tabs = 0x7f030000;
			public const int toolbar = 0x7f030001;
		}
	}
}
