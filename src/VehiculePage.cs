/*
 * Builds a page where the user marks impact points on a vehicle icon by tapping circle labels
 * placed around it, then stores the choices in Settings. The constructor creates nine RoundedItem
 * entries, gives each one a tap handler, and positions their labels with RelativeLayout
 * constraints that read the icon's measured position and size. Both user taps and the replay of
 * saved Settings in OnAppearing go through OnRondClicked. That method keeps each item's State, its
 * filled or empty glyph and the shared selection counter in step. Item 9 is exclusive: switching
 * it on hides the other circles and shows a cross image, and the validate button writes all nine
 * States back to Settings before popping the page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;
using XLabs.Forms.Controls;


namespace IxraTia
{
	public class VehiculePage : ContentPage
	{
		private Button validerBouton;
		/// <summary>
		/// Cross image laid over the icon; OnRondClicked shows it when item 9 is switched on and
		/// hides it when item 9 is switched off.
		/// </summary>
		private Image croixLayout;

		/// <summary>
		/// Holds the items with Ids 1 to 9 from RoundedListData; every access in this class uses
		/// Find by Id, which returns null for an Id that is not in the list.
		/// </summary>
		private List<RoundedItem> roundedButtons;
		private RelativeLayout vehiculeRelativeLayout;
		/// <summary>
		/// Counts how many of items 1 to 8 show the filled glyph; OnRondClicked refuses a fourth
		/// selection and resets the count to zero when item 9 is switched off.
		/// </summary>
		private int roundedButtonsSelectedCount;

        private LabelStackLayout textLayout;
        private LabelStackLayout textSuiteLayout;

        /// <summary>
        /// Vehicle code given by the caller; it is read only in AddRoundedButtons to pick the width
        /// ratio of the cross image.
        /// </summary>
        string code;

        /// <summary>
        /// The icon label passed in becomes the centrepiece, and its font size and alignment are
        /// changed on that same instance.
        /// </summary>
        public VehiculePage(IconeLabel vehiculeIcone, string code)
        {
            Title = Strings.vehi_subtitle;
            this.code = code;

            textLayout = new LabelStackLayout(Strings.vehi_selection_label1, Color.Black);
            textLayout.VerticalOptions = LayoutOptions.Start;

            textSuiteLayout = new LabelStackLayout(Strings.vehi_selection_label2, Color.Black);
            textSuiteLayout.VerticalOptions = LayoutOptions.Start;

            vehiculeRelativeLayout = new RelativeLayout();
			vehiculeRelativeLayout.Padding = new Thickness (40, 10, 40, 60);
            vehiculeRelativeLayout.VerticalOptions = LayoutOptions.CenterAndExpand;
            vehiculeRelativeLayout.HorizontalOptions = LayoutOptions.CenterAndExpand;
            vehiculeRelativeLayout.HeightRequest = 450;

            Label vehiculeLayout = vehiculeIcone;
			vehiculeLayout.FontSize = 350;
			vehiculeLayout.HorizontalOptions = LayoutOptions.Center;
			vehiculeLayout.VerticalOptions = LayoutOptions.Center;
			vehiculeLayout.HorizontalTextAlignment = TextAlignment.Center;
			vehiculeLayout.VerticalTextAlignment = TextAlignment.Center;
			// Centres the icon by subtracting half its own size from half the parent's size; the
			// icon's size is only settled after measuring, which is why AddRoundedButtons later
			// forces a new layout when it changes.
			vehiculeRelativeLayout.Children.Add(vehiculeLayout, Constraint.RelativeToParent(parent => parent.Width / 2 - vehiculeLayout.Width / 2),  Constraint.RelativeToParent(parent => parent.Height / 2 - vehiculeLayout.Height / 2));

			croixLayout = new Image { Aspect = Aspect.AspectFit };
			croixLayout.Source = ImageSource.FromFile("croixvoiture.png");
			croixLayout.IsVisible = false;

			// The list is created before the next two calls because both look up their labels in
			// it by Id.
			roundedButtons = new RoundedListData();
			InitRoundedButtonsTgr();
			AddRoundedButtons(vehiculeRelativeLayout, vehiculeLayout);

			validerBouton = AppConstants.ValiderButtonLayout(Strings.vehi_boutton_label);
			validerBouton.Clicked += OnValidateButtonClicked;
            
            // The two text labels and the icon area scroll inside nested ScrollViews, while the
            // validate button sits below them outside any scroll.
            var mainLayout = new StackLayout
			{
				Children = 
				{
					new ScrollView{
                        Content = new ScrollView{
                            Content = new StackLayout
                            {
                                Children = 
                                {
                                    textLayout,
                                    textSuiteLayout,
                                    vehiculeRelativeLayout
                                }
                            },
                            IsClippedToBounds = true
                        }
                    },
                    validerBouton
				},
                VerticalOptions = LayoutOptions.End
            };
            
			Content = mainLayout;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Runs each time the page appears, after the constructor has wired and placed every
			// label.
			InitRoundedButtonsValues();
		}

		private void AddRoundedButtons(RelativeLayout relativeLayout, Label vehiculeLayout)
		{
            // Width multiplier for the cross image, chosen by the code: 1.6 by default, 2.4 for
            // "SR" or "CA", 2 for "MO" and 2.6 for "AU". For example, with "MO" and an icon 200
            // wide, the cross is 400 wide.
            double ratio = 1.6;
            if (code == "SR" || code == "CA")
            {
                ratio = 2.4;
            }
            else if (code == "MO")
            {
                ratio = 2;
            }
            else if (code == "AU")
            {
                ratio = 2.6;
            }
			// The cross is centred like the icon; its height is always 1.5 times the icon's
			// height, whatever the code.
			relativeLayout.Children.Add(croixLayout, Constraint.RelativeToParent(parent => parent.Width / 2 - croixLayout.Width / 2),  Constraint.RelativeToParent(parent => parent.Height / 2 - croixLayout.Height / 2), Constraint.RelativeToParent(parent => vehiculeLayout.Width * ratio), Constraint.RelativeToParent(parent => vehiculeLayout.Height * 1.5));
			// Every circle is 50 by 50, so an X of parent.Width / 2 - 25 centres it horizontally;
			// item 1 sits 60 above the icon's top edge.
			relativeLayout.Children.Add(roundedButtons.Find(i => i.Id == 1).label, Constraint.RelativeToParent(parent => parent.Width / 2 - 25), Constraint.RelativeToParent(parent => vehiculeLayout.Y - 60), Constraint.RelativeToParent(parent => 50), Constraint.RelativeToParent(parent => 50));
			// Left-hand items use the icon's X minus 50, so their right edge meets the icon;
			// right-hand items start at X plus the icon's width. Items 3 and 2 line up with the
			// icon's top edge.
			relativeLayout.Children.Add(roundedButtons.Find(i => i.Id == 3).label, Constraint.RelativeToParent(parent => vehiculeLayout.X - 50), Constraint.RelativeToParent(parent => vehiculeLayout.Y), Constraint.RelativeToParent(parent => 50), Constraint.RelativeToParent(parent => 50));
			relativeLayout.Children.Add(roundedButtons.Find(i => i.Id == 2).label, Constraint.RelativeToParent(parent => vehiculeLayout.X + vehiculeLayout.Width), Constraint.RelativeToParent(parent => vehiculeLayout.Y), Constraint.RelativeToParent(parent => 50), Constraint.RelativeToParent(parent => 50));
			// Item 8 is centred 10 below the icon's bottom edge, and items 7 and 6 sit at the
			// lower corners, raised by 30.
			relativeLayout.Children.Add(roundedButtons.Find(i => i.Id == 8).label, Constraint.RelativeToParent(parent => parent.Width / 2 - 25), Constraint.RelativeToParent(parent => vehiculeLayout.Y + vehiculeLayout.Height + 10), Constraint.RelativeToParent(parent => 50), Constraint.RelativeToParent(parent => 50));
			relativeLayout.Children.Add(roundedButtons.Find(i => i.Id == 7).label, Constraint.RelativeToParent(parent => vehiculeLayout.X - 50), Constraint.RelativeToParent(parent => vehiculeLayout.Y + vehiculeLayout.Height - 30), Constraint.RelativeToParent(parent => 50), Constraint.RelativeToParent(parent => 50));
			relativeLayout.Children.Add(roundedButtons.Find(i => i.Id == 6).label, Constraint.RelativeToParent(parent => vehiculeLayout.X + vehiculeLayout.Width), Constraint.RelativeToParent(parent => vehiculeLayout.Y + vehiculeLayout.Height - 30), Constraint.RelativeToParent(parent => 50), Constraint.RelativeToParent(parent => 50));
			// Items 5 and 4 are placed at the parent's mid height minus 10, and item 9 is centred
			// 22 below the mid height, over the icon.
			relativeLayout.Children.Add(roundedButtons.Find(i => i.Id == 5).label, Constraint.RelativeToParent(parent => vehiculeLayout.X - 50), Constraint.RelativeToParent(parent => parent.Height / 2 - 10), Constraint.RelativeToParent(parent => 50), Constraint.RelativeToParent(parent => 50));
			relativeLayout.Children.Add(roundedButtons.Find(i => i.Id == 4).label, Constraint.RelativeToParent(parent => vehiculeLayout.X + vehiculeLayout.Width), Constraint.RelativeToParent(parent => parent.Height / 2 - 10), Constraint.RelativeToParent(parent => 50), Constraint.RelativeToParent(parent => 50));
			relativeLayout.Children.Add(roundedButtons.Find(i => i.Id == 9).label, Constraint.RelativeToParent(parent => parent.Width / 2 - 25), Constraint.RelativeToParent(parent => parent.Height / 2 + 22), Constraint.RelativeToParent(parent => 50), Constraint.RelativeToParent(parent => 50));
            
            // The constraints above read the icon's X, Y, Width and Height, which are known only
            // after measuring. These handlers call ForceLayout when the icon's width or height
            // changes, so the constraints are evaluated again.
            UpdateConstraintsBasedOnWidth(relativeLayout, vehiculeLayout);
			UpdateConstraintsBasedOnHeight(relativeLayout, vehiculeLayout);
		}

		/// <summary>
		/// Static and usable for any view: each call adds one more PropertyChanged handler, which
		/// re-lays out the given layout when that view's Width changes.
		/// </summary>
		public static void UpdateConstraintsBasedOnWidth(RelativeLayout layout, View view)
		{
			view.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == "Width")
				{
					layout.ForceLayout();
				}
			};
		}

		/// <summary>
		/// Same as UpdateConstraintsBasedOnWidth, but it reacts to changes of Height.
		/// </summary>
		public static void UpdateConstraintsBasedOnHeight(RelativeLayout layout, View view)
		{
			view.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == "Height")
				{
					layout.ForceLayout();
				}
			};
		}

		private void OnValidateButtonClicked (object sender, EventArgs e)
		{
			// Settings are written only here: the State of each of items 1 to 9 is copied to its
			// matching property before the page is popped.
			Settings.AvantImpactSettings = roundedButtons.Find(i => i.Id == 1).State;
			Settings.AvantDroitImpactSettings = roundedButtons.Find(i => i.Id == 2).State;
			Settings.AvantGaucheImpactSettings = roundedButtons.Find(i => i.Id == 3).State;

			Settings.CoteDroitImpactSettings = roundedButtons.Find(i => i.Id == 4).State;
			Settings.CoteGaucheImpactSettings = roundedButtons.Find(i => i.Id == 5).State;

			Settings.ArriereDroitImpactSettings = roundedButtons.Find(i => i.Id == 6).State;
			Settings.ArriereGaucheImpactSettings = roundedButtons.Find(i => i.Id == 7).State;
			Settings.ArriereImpactSettings = roundedButtons.Find (i => i.Id == 8).State;
            
			Settings.IrrecuperableImpactSettings = roundedButtons.Find (i => i.Id == 9).State;

			Navigation.PopAsync();
		}

		/// <summary>
		/// Each handler captures a fixed Id literal, so a tap always reaches OnRondClicked with the
		/// Id of the label it is attached to.
		/// </summary>
		private void InitRoundedButtonsTgr()
		{
			TapGestureRecognizer rondsTapGestureRecognizer1 = new TapGestureRecognizer();
			rondsTapGestureRecognizer1.Tapped += (s, e) => { OnRondClicked(1); };
			roundedButtons.Find(i => i.Id == 1).label.GestureRecognizers.Add(rondsTapGestureRecognizer1);

			TapGestureRecognizer rondsTapGestureRecognizer2 = new TapGestureRecognizer();
			rondsTapGestureRecognizer2.Tapped += (s, e) => { OnRondClicked(2); };
			roundedButtons.Find(i => i.Id == 2).label.GestureRecognizers.Add(rondsTapGestureRecognizer2);

			TapGestureRecognizer rondsTapGestureRecognizer3 = new TapGestureRecognizer();
			rondsTapGestureRecognizer3.Tapped += (s, e) => { OnRondClicked(3); };
			roundedButtons.Find(i => i.Id == 3).label.GestureRecognizers.Add(rondsTapGestureRecognizer3);

			TapGestureRecognizer rondsTapGestureRecognizer4 = new TapGestureRecognizer();
			rondsTapGestureRecognizer4.Tapped += (s, e) => { OnRondClicked(4); };
			roundedButtons.Find(i => i.Id == 4).label.GestureRecognizers.Add(rondsTapGestureRecognizer4);

			TapGestureRecognizer rondsTapGestureRecognizer5 = new TapGestureRecognizer();
			rondsTapGestureRecognizer5.Tapped += (s, e) => { OnRondClicked(5); };
			roundedButtons.Find(i => i.Id == 5).label.GestureRecognizers.Add(rondsTapGestureRecognizer5);

			TapGestureRecognizer rondsTapGestureRecognizer6 = new TapGestureRecognizer();
			rondsTapGestureRecognizer6.Tapped += (s, e) => { OnRondClicked(6); };
			roundedButtons.Find(i => i.Id == 6).label.GestureRecognizers.Add(rondsTapGestureRecognizer6);

			TapGestureRecognizer rondsTapGestureRecognizer7 = new TapGestureRecognizer();
			rondsTapGestureRecognizer7.Tapped += (s, e) => { OnRondClicked(7); };
			roundedButtons.Find(i => i.Id == 7).label.GestureRecognizers.Add(rondsTapGestureRecognizer7);

			TapGestureRecognizer rondsTapGestureRecognizer8 = new TapGestureRecognizer();
			rondsTapGestureRecognizer8.Tapped += (s, e) => { OnRondClicked(8); };
			roundedButtons.Find(i => i.Id == 8).label.GestureRecognizers.Add(rondsTapGestureRecognizer8);

			TapGestureRecognizer rondsTapGestureRecognizer9 = new TapGestureRecognizer();
			rondsTapGestureRecognizer9.Tapped += (s, e) => { OnRondClicked(9); };
			roundedButtons.Find(i => i.Id == 9).label.GestureRecognizers.Add(rondsTapGestureRecognizer9);
		}

		/// <summary>
		/// Replays each Setting that is true as a tap on its item, so glyphs, States and the
		/// counter are rebuilt under the same rules as user taps, including the three-item limit.
		/// </summary>
		private void InitRoundedButtonsValues()
		{
			if (Settings.AvantImpactSettings) OnRondClicked(1);
			if (Settings.AvantDroitImpactSettings) OnRondClicked(2);
			if (Settings.AvantGaucheImpactSettings) OnRondClicked(3);

			if (Settings.CoteDroitImpactSettings) OnRondClicked(4);
			if (Settings.CoteGaucheImpactSettings) OnRondClicked(5);

			if (Settings.ArriereDroitImpactSettings) OnRondClicked(6);
			if (Settings.ArriereGaucheImpactSettings) OnRondClicked(7);
			if (Settings.ArriereImpactSettings) OnRondClicked(8);

			if (Settings.IrrecuperableImpactSettings) OnRondClicked(9);
		}

		private void OnRondClicked(int id)
		{
			// Item 9 switches exclusive mode on or off and never counts toward the three-item
			// limit.
			if (id == 9)
			{
				// Item 9's State still holds its value from before this tap, so true means it is
				// being switched off: the other circles reappear cleared and the counter restarts
				// at zero.
				if (roundedButtons.Find(i => i.Id == 9).State)
				{
					foreach (RoundedItem ri in roundedButtons)
					{
						if (ri.Id != 9)
						{
							ri.State = false;
							ri.label.IsVisible = true;
						}
					}
					croixLayout.IsVisible = false;
					roundedButtonsSelectedCount = 0;
				}
				else
				{
					// Switching item 9 on clears the other items, hides them and resets their
					// glyph to empty; the counter is left as it is until item 9 is switched off.
					foreach (RoundedItem ri in roundedButtons)
					{
						if (ri.Id != 9)
						{
							ri.State = false;
							ri.label.IsVisible = false;
							ri.label.Text = IconeLabel.RondVide;
						}
					}
					croixLayout.IsVisible = true;
				}
			}
			else
			{
				// The glyph, not State, decides whether this tap deselects: a filled circle is
				// emptied and the counter drops by one.
				if (roundedButtons.Find(i => i.Id == id).label.Text == IconeLabel.RondPlein)
				{
					roundedButtons.Find(i => i.Id == id).label.Text = IconeLabel.RondVide;
					roundedButtonsSelectedCount--;	
				}
				else
				{
					// Example: with items 1, 4 and 8 filled the counter is 3, so tapping item 6
					// shows the alert and returns before the State flip below, and item 6 stays
					// unselected.
					if (roundedButtonsSelectedCount >= 3)
					{
						DisplayAlert("Points d'impact", "Pas plus de trois selections possibles", Strings.ok);
						return;
					}
                    
                    roundedButtons.Find(i => i.Id == id).label.Text = IconeLabel.RondPlein;
					roundedButtonsSelectedCount++;
				}
			}

			// Runs on every path except the refused fourth selection; because the flip comes after
			// the branches, the item 9 branch sees the State from before the tap.
			roundedButtons.Find(i => i.Id == id).State = !roundedButtons.Find(i => i.Id == id).State;
		}

		/// <summary>
		/// One tappable circle. Its Id links it to a position in AddRoundedButtons and to a
		/// Settings property in OnValidateButtonClicked; Title and Code are not read in this class.
		/// </summary>
		public class RoundedItem
		{
			public string Title { get; set; }
			public int Id { get; set;}
			public string Code { get; set;}
			public bool State { get; set; }
			public Label label { get; set;}
		}

		/// <summary>
		/// Fixed list of the nine items, each starting with State false and its own empty-circle
		/// label, so every page gets fresh labels.
		/// </summary>
		public class RoundedListData : List<RoundedItem>
		{
			public RoundedListData()
			{
				Add(new RoundedItem { Id = 1, Title = "Avant", Code = "AV", State = false, label = new RondVideIconeLabel()});
				Add(new RoundedItem { Id = 2, Title = "Avant Droit", Code = "AVD", State = false, label = new RondVideIconeLabel()});
				Add(new RoundedItem { Id = 3, Title = "Avant Gauche", Code = "AVG", State = false, label = new RondVideIconeLabel()});

				Add(new RoundedItem { Id = 4, Title = "Coté Droit", Code = "D", State = false, label = new RondVideIconeLabel()});
				Add(new RoundedItem { Id = 5, Title = "Coté Gauche", Code = "G", State = false, label = new RondVideIconeLabel()});

				Add(new RoundedItem { Id = 6, Title = "Arrière Droit", Code = "ARD", State = false, label = new RondVideIconeLabel()});
				Add(new RoundedItem { Id = 7, Title = "Arrière Gauche", Code = "ARG", State = false, label = new RondVideIconeLabel()});
				Add(new RoundedItem { Id = 8, Title = "Arrière", Code = "AR", State = false, label = new RondVideIconeLabel()});

				Add(new RoundedItem { Id = 9, Title = "Irrécupérable", Code = "I", State = false, label = new RondVideIconeLabel()});
			}
		}
    }
}
