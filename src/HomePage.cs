/*
 * Builds the home screen: a titled page with two subtitles, a two-by-two grid of tappable icon
 * tiles split by a horizontal and a vertical divider, and an optional orange assistance banner at
 * the bottom. Each tile's tap pushes a new instance of its own page onto the navigation stack, and
 * tapping the banner places a phone call to the stored assistance number. Whether the banner
 * exists is decided once, in the constructor, from that stored number. On the first appearance, if
 * a saved declaration is flagged, the user chooses to resume it or delete it.
 */
using Xamarin.Forms;

namespace IxraTia
{
    public class HomePage : ContentPage
    {
        /// <summary>
        /// Holds the assistance banner; initBlocAssistance replaces this instance, so the banner
        /// must be built before it is added to blocAssurance, which is the order the constructor
        /// follows.
        /// </summary>
        StackLayout assistanceLayout = new StackLayout();
        /// <summary>
        /// Set in the constructor and cleared by OnAppearing once the saved-declaration prompt has
        /// been shown, so coming back from a pushed page does not ask again.
        /// </summary>
        private bool firstAppearing;

        public HomePage()
        {
            firstAppearing = true;

            Title = Strings.home_title;
            BackgroundColor = Color.White;

            Helpers.HideBackButtonTitle(this);


            Label assuranceSubtitle1 = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, Text = Strings.home_subtitle1, TextColor = AppConstants.GreyColor, FontSize = 22 };
            Label assuranceSubtitle2 = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Start, Text = Strings.home_subtitle2, TextColor = AppConstants.GreyColor, FontSize = 16 };


            // Both dividers are plain StackLayouts drawn only by their background colour; the
            // RelativeLayout constraints below override their size to 2 units thick.
            StackLayout verticalLine = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, MinimumHeightRequest = 200, WidthRequest = 1, BackgroundColor = AppConstants.SecondGreyColor, Padding = 0 };
            StackLayout horizontalLine = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, MinimumWidthRequest = 200, HeightRequest = 1, BackgroundColor = AppConstants.SecondGreyColor, Padding = 0 };

            Label imageLabelDeclare = new DeclareSinistreIconeLabel();
            Label imageLabelLocaliseReparateur = new LocaliserReparateurIconeLabel();

            Label imageLabelQueFaire = new QueFaireIconeLabel();
            Label imageLabelChercheNumero = new NumerosIconeLabel();

            Label textLabelDeclare = AppConstants.HomeIconeLibelle(Strings.home_declarer_label);
            Label textLabelLocaliser = AppConstants.HomeIconeLibelle(Strings.home_localiser_label);
            Label textLabelQueFaire = AppConstants.HomeIconeLibelle(Strings.home_quefaire_label);
            Label textLabelNumeros = AppConstants.HomeIconeLibelle(Strings.home_numeros_label);

            HomeIconeLayout DeclareSinistreLayout = new HomeIconeLayout();
            // Each tap builds a new DeclarationFirstPage and pushes it; the other three tiles
            // follow the same pattern with their own page.
            DeclareSinistreLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { Navigation.PushAsync(new DeclarationFirstPage()); }) });
            DeclareSinistreLayout.Children.Add(imageLabelDeclare);
            DeclareSinistreLayout.Children.Add(textLabelDeclare);

            HomeIconeLayout LocaliserReparateurLayout = new HomeIconeLayout();
            LocaliserReparateurLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { Navigation.PushAsync(new ReparateurPage()); }) });
            LocaliserReparateurLayout.Children.Add(imageLabelLocaliseReparateur);
            LocaliserReparateurLayout.Children.Add(textLabelLocaliser);

            HomeIconeLayout QueFaireLayout = new HomeIconeLayout();
            QueFaireLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { Navigation.PushAsync(new QueFairePage()); }) });
            QueFaireLayout.Children.Add(imageLabelQueFaire);
            QueFaireLayout.Children.Add(textLabelQueFaire);

            HomeIconeLayout NumerosLayout = new HomeIconeLayout();
            NumerosLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { Navigation.PushAsync(new NumerosPage()); }) });
            NumerosLayout.Children.Add(imageLabelChercheNumero);
            NumerosLayout.Children.Add(textLabelNumeros);

            // Children are placed by constraints computed from the parent's current size, so the
            // grid adapts to screen width.
            RelativeLayout layoutIcones = new RelativeLayout
            {
                Padding = new Thickness(10, 25, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
            };

            // Tiles are half the width minus 40: with a 400-wide parent each is 160 wide, the left
            // column starts at x=20 and the right at 220, leaving a 40-unit gap centred on the
            // vertical line at x=200.
            layoutIcones.Children.Add(DeclareSinistreLayout,
                Constraint.RelativeToParent((RelativeLayout parent) => { return 20; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return 10; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return parent.Width / 2 - 40; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return 180; }));

            layoutIcones.Children.Add(LocaliserReparateurLayout,
                Constraint.RelativeToParent((RelativeLayout parent) => { return parent.Width / 2 + 20; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return 10; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return parent.Width / 2 - 40; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return 180; }));

            // The bottom row's y comes from the top-right tile's measured height rather than a
            // fixed value: if that tile measures 180, both bottom tiles start at y=155.
            layoutIcones.Children.Add(NumerosLayout,
                Constraint.RelativeToParent((RelativeLayout parent) => { return parent.Width / 2 + 20; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return LocaliserReparateurLayout.Height - 25; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return parent.Width / 2 - 40; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return 180; }));

            layoutIcones.Children.Add(QueFaireLayout,
                Constraint.RelativeToParent((RelativeLayout parent) => { return 20; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return LocaliserReparateurLayout.Height - 25; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return parent.Width / 2 - 40; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return 180; }));

            // Placed 10 units above the bottom row, starting and ending 20 units from each edge; a
            // 400-wide parent gives a 360-wide, 2-high line.
            layoutIcones.Children.Add(horizontalLine,
                Constraint.RelativeToParent((RelativeLayout parent) => { return 20; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return LocaliserReparateurLayout.Height - 35; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return parent.Width - 40; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return 2; }));

            // Sits at the exact horizontal centre with a fixed 270 height starting at y=10,
            // independent of the tiles' measured heights.
            layoutIcones.Children.Add(verticalLine,
                Constraint.RelativeToParent((RelativeLayout parent) => { return parent.Width / 2; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return 10; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return 2; }),
                Constraint.RelativeToParent((RelativeLayout parent) => { return 270; }));


            // Stacks the subtitles and the icon grid; the banner, when built, is appended after
            // them, and the 40-unit bottom padding keeps it clear of the screen edge when
            // scrolled.
            StackLayout blocAssurance = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                Spacing = 5,
                Padding = new Thickness(0, 0, 0, 40),
                // Bloc Titre
                Children = { assuranceSubtitle1, assuranceSubtitle2, layoutIcones },
            };

            // The banner is built and added only when the stored assistance number differs from
            // string.Empty; otherwise assistanceLayout stays the unused empty StackLayout.
            if (!(Settings.NumeroAssistanceSettings == string.Empty))
            {
                initBlocAssistance();

                blocAssurance.Children.Add(assistanceLayout);
            }

            // Page padding
            Padding = new Thickness(0, Device.OnPlatform<int>(20, 10, 0), 0, 0);

            // Accomodate elements onscreen
            Content = new ScrollView { Content = blocAssurance };
        }

        /// <summary>
        /// Builds a 50-high horizontal orange bar: the icon label on the left, then a vertical
        /// stack of two bold white lines that takes the remaining width.
        /// </summary>
        private void initBlocAssistance()
        {
            Label assistanceLabel = new Label { Text = Strings.assistance_label, TextColor = Color.White, FontSize = 15, FontAttributes = FontAttributes.Bold };
            Label assistanceSuiteLabel = new Label { Text = Strings.assistance_suite_label, TextColor = Color.White, FontSize = 15, FontAttributes = FontAttributes.Bold };

            Label imageLabelEquipe = new AssistanceIconeLabel { HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };

            assistanceLayout = new StackLayout
            {
                Padding = new Thickness(10, 10, 10, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 50,
                BackgroundColor = AppConstants.OrangeColor,
                Orientation = StackOrientation.Horizontal,
                Children =
                    {
                        imageLabelEquipe,
                        new StackLayout { Spacing = 0, Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.StartAndExpand, Children = { assistanceLabel, assistanceSuiteLabel} }
                    }
            };

            // The tap goes through callAssistant, which reads the number from Settings at tap time
            // rather than the value seen when the banner was built.
            assistanceLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { callAssistant(); }) });
        }

        /// <summary>
        /// Runs on every appearance, including returns from pages pushed from the tiles, which is
        /// why the prompt is guarded by firstAppearing.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // Prompts only when a declaration is flagged as saved and this is the first
            // appearance; the flag is cleared before the await, so an appearance that fires while
            // the alert is open does not prompt a second time.
            if (Settings.DeclarationToSendSettings && firstAppearing)
            {
                firstAppearing = false;

                // DisplayAlert yields true for the accept button "Continuer", which reopens the
                // declaration flow, and false for "Supprimer".
                if (await DisplayAlert("Déclaration sauvegardée", "Souhaitez-vous continuer votre déclaration?", "Continuer", "Supprimer"))
                    Navigation.PushAsync(new DeclarationFirstPage());
                else
                {
                    // Clearing the flag and deleting the stored declaration together keeps the
                    // next launch from prompting about data that no longer exists.
                    Settings.DeclarationToSendSettings = false;
                    Settings.DeleteDeclarationSettings();
                }
            }
        }

        /// <summary>
        /// Pushes a fresh declaration page, matching what the declaration tile's tap command does.
        /// </summary>
        void goToDeclarationPage()
        {
            Navigation.PushAsync(new DeclarationFirstPage());
        }

        /// <summary>
        /// Pushes a fresh ReparateurPage, matching the repairer tile's tap command.
        /// </summary>
        void goToReparateurPage()
        {
            Navigation.PushAsync(new ReparateurPage());
        }

        /// <summary>
        /// Pushes a fresh QueFairePage, matching the tap command on that tile.
        /// </summary>
        void goToQueFairePage()
        {
            Navigation.PushAsync(new QueFairePage());
        }

        /// <summary>
        /// Pushes a fresh NumerosPage, matching the numbers tile's tap command.
        /// </summary>
        void goToNumerosPage()
        {
            Navigation.PushAsync(new NumerosPage());
        }

        /// <summary>
        /// Invoked by the banner tap; passes the assistance number currently stored in Settings to
        /// Helpers.call.
        /// </summary>
        void callAssistant()
        {
            Helpers.call(Settings.NumeroAssistanceSettings);
        }
    }
}
