/*
 * Puts the menu in the master pane and replaces the detail pane when a list entry is selected or a
 * menu label is tapped. Each time it wraps a new page in a fresh NavigationPage and then closes
 * the menu.
 */
using System;
using Xamarin.Forms;

namespace IxraTia
{
	public class RootPage : MasterDetailPage
	{
		public RootPage()
		{
			var menuPage = new MenuPage();

			// The "as" cast yields null when the selection is cleared, and NavigateTo ignores
			// that.
			menuPage.Menu.ItemSelected += (sender, e) => NavigateTo (e.SelectedItem as MenuItem);
			Master = menuPage;
			Detail = new NavigationPage (new HomePage ());

			menuPage.closeLabel.GestureRecognizers.Add(new TapGestureRecognizer(view => closeMenu()));
			menuPage.titleLabel.GestureRecognizers.Add(new TapGestureRecognizer(view => showMonCompte(menuPage)));
			menuPage.subtitleLabel.GestureRecognizers.Add(new TapGestureRecognizer(view => showMonCompte(menuPage)));
			menuPage.footer.GestureRecognizers.Add(new TapGestureRecognizer(view => showProtection(menuPage)));
		}

		void NavigateTo(MenuItem menu)
		{
			if (null == menu)
				return;
			// TargetType must derive from Page and have a public parameterless constructor, or
			// this throws.
			Page displayPage = (Page)Activator.CreateInstance (menu.TargetType);
			Detail = new NavigationPage (displayPage);
			IsPresented = false;
		}

		void closeMenu()
		{
			IsPresented = false;
		}

		void showMonCompte(MenuPage menuPage)
		{
			// Clearing the selection raises ItemSelected with null, which NavigateTo skips, and
			// lets the same entry be chosen again later.
			menuPage.Menu.SelectedItem = null;
			Detail = new NavigationPage (new MonComptePage());
			IsPresented = false;
		}
			
		void showProtection(MenuPage menuPage)
		{
			menuPage.Menu.SelectedItem = null;
			Detail = new NavigationPage (new ProtectionPage());
			IsPresented = false;
		}
	}
}
