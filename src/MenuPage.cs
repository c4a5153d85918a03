/*
 * Builds the slide-out menu page: a close icon, an account header showing the user's name, the
 * navigation list, a privacy footer and a version label, stacked top to bottom with no spacing.
 * The list and the tappable labels are public members so that the hosting page can attach its
 * selection and tap handlers after construction. This page attaches no handlers itself.
 */
using System;

using Xamarin.Forms;

namespace IxraTia
{
	public class MenuPage : ContentPage
	{
		public ListView Menu { get; set; }
		public Label closeLabel;
		public Label titleLabel;
		public Label subtitleLabel;
		public ContentView footer;
		public MenuPage()
		{
			// The menu icon is set only on iOS; other platforms get no Icon.
			if (Device.OS == TargetPlatform.iOS) {
				Icon = "menu.png";
			}
			// A single space keeps Title set without showing any text, because MasterDetailPage
			// requires its master page to have a Title.
			Title = " ";
			BackgroundColor = AppConstants.HeaderBackgroundMenuColor;
			Menu = new MenuListView();
			Menu.Footer = new Label ();
			
			closeLabel = new CloseIconeLabel { TextColor = AppConstants.HeaderMenuTextColor, FontSize = 20};
			var closePadding = new ContentView {
				Padding = new Thickness (20, 30, 0, 5),
				Content = closeLabel
			};
			titleLabel = new Label { TextColor = AppConstants.HeaderMenuTextColor, Text = "Mon compte"};
			var titlePadding = new ContentView {
				Padding = new Thickness (40, 20, 0, 5),
				Content = titleLabel
			};
			// The name is read from Settings only once, here, so a later change shows only after a
			// new MenuPage is created.
			subtitleLabel = new Label { TextColor = AppConstants.HeaderMenuTextColor, Text = Settings.PrenomSettings + " " + Settings.NomSettings, FontAttributes = FontAttributes.Bold};
			var subtitleContent = new ContentView {
				Padding = new Thickness (40, 0, 0, 15),
				Content = subtitleLabel
			};

			footer = new ContentView {
				Padding = new Thickness (40, 15, 15, 15),
				BackgroundColor = Color.Black,
				Content = new Label { TextColor = Color.White, Text = "Vie privée et protection des données personnelles", FontSize = 14 }
			};
			var versionContent = new ContentView {
				Padding = new Thickness (40, 0, 0, 15),
				BackgroundColor = Color.Black,
				Content = new Label { TextColor = Color.White, Text = "Version 1.0.10", FontSize = 14 }
			};
			var layout = new StackLayout 
			{ 
				Spacing = 0,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			// Add order is display order, from top to bottom.
			layout.Children.Add (closePadding);
			layout.Children.Add (titlePadding);
			layout.Children.Add (subtitleContent);

			layout.Children.Add (Menu);
			layout.Children.Add (footer);
			layout.Children.Add (versionContent);
			Content = layout;
		}
	}
}
