/*
 * Shared look of the app's pages: fixed RGB colours and paddings in static read-only fields, and
 * factory methods that build a styled label or button from them. Each factory call returns a new
 * control. A page can therefore add it to its own layout and change it, as DeclarationFifthPage
 * does when it attaches its Clicked handler to the ValiderButtonLayout button.
 */
using Xamarin.Forms;

namespace IxraTia
{
	public static class AppConstants
	{
		public static readonly Color FuchiaColor = Color.FromRgb (194, 0, 120);
		public static readonly Color GreyColor = Color.FromRgb (102, 102, 102);
		public static readonly Color SecondGreyColor = Color.FromRgb (204, 204, 204);
		public static readonly Color OrangeColor = Color.FromRgb (240, 130, 0);
		public static readonly Color HeaderBackgroundMenuColor = Color.FromRgb (40, 40, 40);
		public static readonly Color HeaderMenuTextColor = Color.White;

		/// <summary>
		/// Thickness reads left, top, right, bottom: page content keeps only a 20-unit bottom
		/// margin, while the layout paddings below indent 30 on each side.
		/// </summary>
		public static readonly Thickness PagePadding = new Thickness (0, 0, 0, 20);
		public static readonly Thickness LayoutPadding = new Thickness (30, 5, 30, 5);
		public static readonly Thickness CustomPadding = new Thickness (30, 0, 30, 5);
		public static readonly Thickness CommonPadding = new Thickness (30, 5, 30, 10);

		public static Label SubTitleLabelLayout (string text)
		{
			return new Label
			{
				Text = text,
				TextColor = FuchiaColor,
				FontSize = 20,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				HeightRequest = 50
			};
		}

		/// <summary>
		/// Same 50-unit height as the subtitle, but white bold text on a fuchsia band.
		/// </summary>
		public static Label TabLabelLayout (string text)
		{
			return new Label
			{
				Text = text,
				TextColor = Color.White,
				BackgroundColor = FuchiaColor,
				FontSize = 18,
				FontAttributes = FontAttributes.Bold,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				HeightRequest = 50
			};
		}

		public static Button ValiderButtonLayout (string text)
		{
			return new Button
			{
				Text = text,
				TextColor = Color.White,
				BackgroundColor = FuchiaColor,
				FontSize = 16,
				FontAttributes = FontAttributes.Bold,
				BorderRadius = 0,
				HeightRequest = 50
			};
		}

		/// <summary>
		/// Returns the iBouttonIconeLabel typed as Label; only its colour and centring are set
		/// here.
		/// </summary>
		public static Label iButton ()
		{
			return new iBouttonIconeLabel
			{
				TextColor = FuchiaColor,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
		}

		public static Label HomeIconeLibelle (string text)
		{
			return new Label
			{
				Text = text,
				TextColor = GreyColor,
				FontSize = 14,
				HorizontalTextAlignment = TextAlignment.Center,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
		}
	}
}
