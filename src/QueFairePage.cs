/*
 * Shows a list of incident topics and, when a row is tapped, pushes a scrolling page of French
 * guidance for that topic. QueFaireListData supplies fixed items whose Id values 1 to 4 are
 * exactly the cases QueFaireDetailPage's switch handles. The tap handler passes the tapped item's
 * Id through Detail into that page. Each row is a CustomCell that binds its label to the item's
 * Title. Each detail builder returns a StackLayout whose children appear top to bottom in the
 * order listed: a bold black subtitle, then body rows and, on some pages, fuchsia warnings.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using XLabs.Ioc;
using Newtonsoft.Json;

namespace IxraTia
{
	public class QueFairePage : DetailPage
	{
		public QueFairePage()
		{
			Helpers.HideBackButtonTitle(this);
			Title = Strings.quefaire_title;
			QueFaireList = new QueFaireListView();
			QueFaireList.ItemTapped += delegate(object sender, ItemTappedEventArgs e) {
				Detail(e.Item as QueFaireItem);
				// Clearing the selection removes the highlight left by the tap, so the list looks
				// unselected when the user comes back to it.
				QueFaireList.SelectedItem = null;
			};
			QueFaireList.Footer = new Label();

			QueFaireList.VerticalOptions = LayoutOptions.FillAndExpand;

			// Zero spacing and FillAndExpand let the list take the whole page height.
			StackLayout Stack = new StackLayout{Spacing = 0, VerticalOptions = LayoutOptions.FillAndExpand};
			Stack.Children.Add(QueFaireList);

			Content = Stack;
		}

		public ListView QueFaireList { get; set; }

		/// <summary>
		/// Pushes onto the navigation stack, which gives the detail page a back route to this list.
		/// Only the Id is passed, and the detail page rebuilds all its content from it. Rows from
		/// QueFaireListData are always QueFaireItem, so numero is not null for them.
		/// </summary>
		void Detail(QueFaireItem numero)
		{
			Navigation.PushAsync(new QueFaireDetailPage(numero.Id));
		}

		public class QueFaireItem
		{
			public QueFaireItem ()
			{
			}

			public string Title {get;set;}
			/// <summary>
			/// Selects the detail page content and must match a case in QueFaireDetailPage's
			/// switch.
			/// </summary>
			public int Id {get;set;}
			public string IconSource {get;set;}
		}

		public class QueFaireListView : ListView
		{
			public QueFaireListView()
			{
				// Each list view gets its own new copy of the fixed items.
				ItemsSource = new QueFaireListData();
				VerticalOptions = LayoutOptions.FillAndExpand;
				BackgroundColor = Color.White;
				// The template is built from the type, so the list creates a new CustomCell for
				// each row it displays.
				var cell = new DataTemplate(typeof(CustomCell));
				ItemTemplate = cell;
			}
		}

		public class QueFaireListData : List<QueFaireItem>
		{
			public QueFaireListData ()
			{
				// Insertion order is display order. Id 1 opens the traffic-accident page, 2 the
				// guide to filling in the constat amiable, 3 the injuries page and 4 the theft
				// page.
				Add (new QueFaireItem () {
					Title = Strings.quefaire_item1,
					Id = 1
				});
				Add (new QueFaireItem () {
					Title = Strings.quefaire_item2,
					Id = 2
				});
				Add (new QueFaireItem () {
					Title = Strings.quefaire_item3,
					Id = 3
				});
				Add (new QueFaireItem () {
					Title = Strings.quefaire_item4,
					Id = 4
				});
			}
		}

		public class CustomCell : ViewCell
		{
			public CustomCell()
			{
				//Instantiate a namelabel
				var nameLabel = new Label();
				// Binds to the Title property of the row's QueFaireItem, which the list sets as
				// the cell's binding context.
				nameLabel.SetBinding(Label.TextProperty, "Title");
				// Word wrap lets long titles run over several lines instead of being cut off.
				nameLabel.LineBreakMode = LineBreakMode.WordWrap;
				nameLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
				nameLabel.FontSize = 16;

				var cellWrapper = new StackLayout();
				// 20 units of padding left and right, 5 top and bottom.
				cellWrapper.Padding = new Thickness(20,5,20,5);
				cellWrapper.Children.Add(nameLabel);
				View = cellWrapper;
			}
		}
	}


	public class QueFaireDetailPage : ContentPage
	{
		public QueFaireDetailPage(int id)
		{
			Title = "Que faire en cas de sinistre ?";
			// Starts as an empty stack, so an Id outside 1 to 4 falls to default and shows only
			// the page title over a blank scroll view.
			StackLayout fullStackLayout = new StackLayout();
			switch (id)
			{
				case 1:
					fullStackLayout = QueFaireDetailPage1();
					break;
				case 2:
					fullStackLayout = QueFaireDetailPage2();
					break;
				case 3:
					fullStackLayout = QueFaireDetailPage3();
					break;
				case 4:
					fullStackLayout = QueFaireDetailPage4();
					break;
				default:
					break;
			}
			// Wrapped in a ScrollView because the guidance text can be taller than the screen.
			Content = new ScrollView
			{
				Content = fullStackLayout
			};
		}

		private StackLayout QueFaireDetailPage1()
		{
			// The shared subtitle factory's result is restyled to a 60-unit height, black and
			// bold; the same three settings repeat in every builder.
			var subTitleLabel = AppConstants.SubTitleLabelLayout("Que faire en cas d'accident de la circulation ?");
			subTitleLabel.HeightRequest = 60;
			subTitleLabel.TextColor = Color.Black;
			subTitleLabel.FontAttributes = FontAttributes.Bold;
			var labelBigStackLayout1 = new LabelBigStackLayout("Remplissez un constat amiable.", Color.Black);
			var labelBigStackLayout2 = new LabelBigStackLayout("Cochez les cases \"circonstances\" et indiquez le nombre de cases cochées.", Color.Black);
			var labelBigStackLayout3 = new LabelBigStackLayout("Attention, les cases suivantes engageront automatiquement votre responsabilité :", Color.Black);
			// Each row quotes one circumstance box by its number on the form, listed under the
			// warning heading above.
			var label1 = new ParagraphStackLayout("8 \"heurtait l'arrière d'un autre véhicule", Color.Black);
			var label2 = new ParagraphStackLayout("14 \"reculait\"", Color.Black);
			var label3 = new ParagraphStackLayout("15 \"empiétait sur la chaussée inverse\"", Color.Black);
			var label4 = new ParagraphStackLayout("10 \"changeait de file\"", Color.Black);
			var label5 = new ParagraphStackLayout("17 \"n'avait pas observé un signal de priorité\"", Color.Black);
			var labelBigStackLayout4 = new LabelBigStackLayout("Indiquez les dégâts apparents. Seuls ceux mentionnés seront retenus pour le règlement.", Color.Black);
			var labelBigStackLayout5 = new LabelBigStackLayout("Etablissez un croquis aussi clair que possible, en indiquant l’axe médian de la chaussée et sa nature (ligne continue ou non).", Color.Black);
			var labelBigStackLayout6 = new LabelBigStackLayout("Donnez des précisions en \"observations\" si besoin (ex : vous étiez à l’arrêt, le tiers faisait demi-tour ou roulait en sens inverse).", Color.Black);
			var labelBigStackLayout7 = new LabelBigStackLayout("Assurez-vous que le tiers fait de même.", Color.Black);
			// Fuchsia LabelStackLayout rows carry the warnings, at 14 points against the 16-point
			// body text.
			var labelStackLayout1 = new LabelStackLayout("Seuls les éléments portés au recto du constat seront pris en compte pour déterminer les responsabilités.", AppConstants.FuchiaColor);
			// A single space still produces a padded row, leaving blank room below the last
			// warning.
			var labelStackLayout2 = new LabelStackLayout(" ", AppConstants.FuchiaColor);

			StackLayout fullStackLayout = new StackLayout
			{
				Children = 
				{
					subTitleLabel,
					labelBigStackLayout1,
					labelBigStackLayout2,
					labelBigStackLayout3,
					label1,
					label2,
					label3,
					label4,
					label5,
					labelBigStackLayout4,
					labelBigStackLayout5,
					labelBigStackLayout6,
					labelBigStackLayout7,
					labelStackLayout1,
					labelStackLayout2
				}
			};
			return fullStackLayout;
		}

		private StackLayout QueFaireDetailPage2()
		{
			var subTitleLabel = AppConstants.SubTitleLabelLayout("Comment remplir le Constat Amiable ?");
			subTitleLabel.HeightRequest = 60;
			subTitleLabel.TextColor = Color.Black;
			subTitleLabel.FontAttributes = FontAttributes.Bold;
			var labelBigStackLayout1 = new LabelBigStackLayout("Pour décrire les circonstances d’un accident, vous disposez du «\u00A0Constat Amiable\u00A0», à partir duquel sont déterminées les responsabilités des conducteurs, en fonction d’un barème qui découle directement des situations matérialisées par les cases cochées.", Color.Black);
			var labelBigStackLayout2 = new LabelBigStackLayout("Les indications du RECTO, parce que signées des deux conducteurs qui attestent de leur exactitude, sont les seules retenues pour déterminer les responsabilités dans l’accident. N’oubliez donc pas de signer et de faire signer le constat avant de séparer les deux exemplaires.", Color.Black);
			var labelBigStackLayout3 = new LabelBigStackLayout("Le VERSO (ne portant que votre signature) est uniquement destiné à déclarer l’accident à votre assureur. Il n’a aucune incidence sur la détermination des responsabilités.", Color.Black);
			var labelBigStackLayout4 = new LabelBigStackLayout("Soyez donc particulièrement vigilant à ce que le RECTO du Constat Amiable reflète exactement les circonstances de l’accident.", Color.Black);
			var labelBigStackLayout5 = new LabelBigStackLayout("N’oubliez pas que ni votre assureur, ni celui du conducteur adverse ne sont présents sur les lieux de l’accident. Ils ne peuvent donc se référer qu’à la version des faits telle qu’elle est rapportée sur le Constat Amiable.", Color.Black);

			StackLayout fullStackLayout = new StackLayout
			{
				Children = 
				{
					subTitleLabel,
					labelBigStackLayout1,
					labelBigStackLayout2,
					labelBigStackLayout3,
					labelBigStackLayout4,
					labelBigStackLayout5
				}
			};
			return fullStackLayout;
		}

		private StackLayout QueFaireDetailPage3()
		{

			var subTitleLabel = AppConstants.SubTitleLabelLayout("Que faire en cas de blessures ?");
			subTitleLabel.HeightRequest = 60;
			subTitleLabel.TextColor = Color.Black;
			subTitleLabel.FontAttributes = FontAttributes.Bold;
			// Despite their names, all three body rows here are ParagraphStackLayout rows, not
			// LabelBigStackLayout.
			var labelBigStackLayout1 = new ParagraphStackLayout("Remplissez un constat amiable (c’est important). Le procès-verbal ne dispense pas de cette déclaration.", Color.Black);
			var labelBigStackLayout2 = new ParagraphStackLayout("Cochez la case \"blessés\u00A0: OUI\" en haut à droite du constat.", Color.Black);
			var labelBigStackLayout3 = new ParagraphStackLayout("Cochez les cases \"circonstances\" et indiquez le nombre de cases cochées.", Color.Black);

			StackLayout fullStackLayout = new StackLayout
			{
				Children = 
				{
					subTitleLabel,
					labelBigStackLayout1,
					labelBigStackLayout2,
					labelBigStackLayout3
				}
			};
			return fullStackLayout;
		}

		private StackLayout QueFaireDetailPage4()
		{
			var subTitleLabel = AppConstants.SubTitleLabelLayout("Que faire en cas de vol ?");
			subTitleLabel.HeightRequest = 60;
			subTitleLabel.TextColor = Color.Black;
			subTitleLabel.FontAttributes = FontAttributes.Bold;
			// Two sections, attempted break-in and then total theft, each made of a
			// LabelBigStackLayout heading, ParagraphStackLayout steps and a fuchsia warning.
			var labelBigStackLayout1 = new LabelBigStackLayout("Tentative de vol avec effraction :", Color.Black);
			var label1 = new ParagraphStackLayout("Faites une déclaration au commissariat de police le plus proche.", Color.Black);
			var label2 = new ParagraphStackLayout("Remplissez un constat amiable en prenant soin d’indiquer très précisément les dommages constatés sur le véhicule.", Color.Black);
			var labelStackLayout1 = new LabelStackLayout("Seuls seront indemnisés les dommages déclarés.", AppConstants.FuchiaColor);
			var labelBigStackLayout2 = new LabelBigStackLayout("Vol total du véhicule\u00A0:", Color.Black);
			var label3 = new ParagraphStackLayout("Faites une déclaration au commissariat de police le plus proche.", Color.Black);
			var label4 = new ParagraphStackLayout("Envoyez chez ASSURCO COURTAGE l’original du dépôt de plainte sous 24 heures.", Color.Black);
			var labelStackLayout2 = new LabelStackLayout("Attention, un vol doit être déclaré au commissariat dès que possible après sa survenance. Ne laissez rien dans le véhicule qui soit visible de l’extérieur.", AppConstants.FuchiaColor);

			StackLayout fullStackLayout = new StackLayout
			{
				Children = 
				{
					subTitleLabel,
					labelBigStackLayout1,
					label1,
					label2,
					labelStackLayout1,
					labelBigStackLayout2,
					label3,
					label4,
					labelStackLayout2
				}
			};
			return fullStackLayout;
		}


	}
}
