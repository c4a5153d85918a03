/*
 * Shows a fixed list of phone numbers and dials the one the user taps. NumeroListData builds three
 * entries from Strings, NumeroListView shows them with CustomViewCell rows, and the page's
 * ItemTapped handler passes the tapped NumeroItem to Helpers.call.
 */
using System.Collections.Generic;

using Xamarin.Forms;

namespace IxraTia
{
	public class NumerosPage : DetailPage
	{
		public NumerosPage ()
		{
            Title = Strings.num_title;

            NumerosList = new NumeroListView();
            NumerosList.ItemTapped += (sender, e) => {
                Call(e.Item as NumeroItem);
                // Clearing the selection after each tap keeps the row from staying highlighted.
                NumerosList.SelectedItem = null;
            };
            NumerosList.Footer = new Label();
            var content = new StackLayout 
			{ 
				Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
				Children = {
					NumerosList
				},
			};
			this.Content = content;
		}

		public ListView NumerosList { get; set; }

		void Call(NumeroItem numero)
		{
            // Only Numero is dialled; Title is what the row shows.
            Helpers.call (numero.Numero);
		}

        public class NumeroItem
        {
            public NumeroItem()
            {

            }

            public string Title { get; set; }
            public string Numero { get; set; }
            /// <summary>
            /// No entry in NumeroListData sets IconSource, so it stays null.
            /// </summary>
            public string IconSource { get; set; }
        }

        public class NumeroListView : ListView
        {
            public NumeroListView()
            {
                // Each list builds its own NumeroListData, so the entries are read from Strings
                // when the list is created.
                List<NumeroItem> data = new NumeroListData();
                ItemsSource = data;
                VerticalOptions = LayoutOptions.FillAndExpand;
                BackgroundColor = Color.White;

                var cell = new DataTemplate(typeof(CustomViewCell));
                cell.SetBinding (TextCell.TextProperty, "Title");
                cell.SetBinding (ImageCell.ImageSourceProperty, "IconSource");

                ItemTemplate = cell;
            }
        }

        public class NumeroListData : List<NumeroItem>
        {
            public NumeroListData()
            {
                // The order of these three additions is the order the rows are displayed.
                this.Add (new NumeroItem { 
                    Title = Strings.num_item1_libelle, 
                    Numero = Strings.num_item1_numero});

                this.Add (new NumeroItem { 
                    Title = Strings.num_item2_libelle, 
                    Numero = Strings.num_item2_numero});

                this.Add (new NumeroItem { 
                    Title = Strings.num_item3_libelle, 
                    Numero = Strings.num_item3_numero});
            }
        }
            
        public class CustomViewCell : ViewCell
        {
            public CustomViewCell()
            {
                var cell = new StackLayout ();
                var subCell = new StackLayout ();

                var telText = new Label();
                // The icon label has no binding, so every row shows the same symbol in FuchiaColor
                // next to its Title.
                var telSymbole = new CallPhoneIconeLabel();
                telSymbole.TextColor = AppConstants.FuchiaColor;
                telText.SetBinding (Label.TextProperty, "Title");

                subCell.Orientation = StackOrientation.Horizontal;

                // In the horizontal stack, EndAndExpand gives the icon the spare width and pushes
                // it to the right edge.
                telSymbole.HorizontalOptions = LayoutOptions.EndAndExpand;
                telSymbole.VerticalOptions = LayoutOptions.CenterAndExpand;
                telText.VerticalOptions = LayoutOptions.CenterAndExpand;
                telText.TextColor = Color.Black;

                subCell.Children.Add (telText);
                subCell.Children.Add (telSymbole);

                subCell.VerticalOptions = LayoutOptions.CenterAndExpand;
                cell.VerticalOptions = LayoutOptions.CenterAndExpand;

                cell.Children.Add (subCell);

                // 20 units of padding on left and right, none above or below.
                cell.Padding = new Thickness(20, 0, 20, 0);

                View = cell;
            }
        }
	}
}
