/*
 * Builds the black menu list from MenuListData and shows each MenuItem through CustomImageCell,
 * with Title and IconSource bound by name.
 */
using System.Collections.Generic;

using Xamarin.Forms;

namespace IxraTia
{
	public class MenuListView : ListView
	{
		public MenuListView()
		{
			List<MenuItem> data = new MenuListData();

			ItemsSource = data;
			VerticalOptions = LayoutOptions.FillAndExpand;
			BackgroundColor = Color.Black;

			var cell = new DataTemplate(typeof(CustomImageCell));

			// Binding paths are plain strings, so renaming a MenuItem property breaks them without
			// a compile error.
			cell.SetBinding(TextCell.TextProperty, "Title");
			cell.SetBinding(ImageCell.ImageSourceProperty, "IconSource");

			ItemTemplate = cell;

			// The five entries times a RowHeight of 50 gives exactly this 250-unit height.
			HeightRequest = 250;
			RowHeight = 50;
		}
	}

	public class MenuListData: List<MenuItem>
	{
		public MenuListData()
		{
			// Add order is display order; RootPage creates the TargetType page when an entry is
			// selected.
			Add (new MenuItem() {Title = "Accueil", TargetType = typeof(HomePage)});
			Add (new MenuItem() {Title = "Déclarer un sinistre", TargetType = typeof(DeclarationFirstPage)});
			Add (new MenuItem() {Title = "Trouver un réparateur agréé", TargetType = typeof(ReparateurPage)});
			Add (new MenuItem() {Title = "Que faire en cas de sinistre ?", TargetType = typeof(QueFairePage)});
			Add (new MenuItem() {Title = "Numéros d'appel d'urgence", TargetType = typeof(NumerosPage)});
		}
	}
}
