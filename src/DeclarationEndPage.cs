/*
 * Builds the closing page of a claim declaration, with an icon, two centred messages and a confirm
 * button stacked from top to bottom. The confirm button and the hardware back button both call
 * goToHome. goToHome replaces the application's main page with a new RootPage, so the user cannot
 * navigate back into the finished declaration.
 */
using System;
using Xamarin.Forms;

namespace IxraTia
{
    public class DeclarationEndPage : ContentPage
    {
        public DeclarationEndPage()
        {
            Title = Strings.decla_last_title;

            var checkImage = new ConfirmationIconeLabel { VerticalOptions = LayoutOptions.Start };

            var message_1 = new Label
            {
                Text = Strings.decla_last_texte1,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = AppConstants.FuchiaColor

            };

            var message_2 = new Label
            {
                Text = Strings.decla_last_texte2,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = AppConstants.FuchiaColor
            };

            var messageStack = new StackLayout
            {
                Children =
                {
                    message_1,
                    message_2,
                },
                Padding = new Thickness(30,0,30,0)
            };

            // FillAndExpand gives the message block the spare vertical space in the outer stack,
            // which pushes the confirm button towards the bottom of the page.
            messageStack.VerticalOptions = LayoutOptions.FillAndExpand;


            var validerButton = AppConstants.ValiderButtonLayout(Strings.decla_last_boutton);
            validerButton.Clicked += OnValidateButtonClicked;


            Content = new StackLayout
            {
                Children =
                {
                    checkImage,
                    messageStack,
                    validerButton
                },
                Padding = new Thickness(0, 20, 0, 0)
            };
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the default pop never runs and the
        /// page is replaced by goToHome instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            goToHome();
            return true;
        }

        void OnValidateButtonClicked(object sender, EventArgs e)
        {
            goToHome();
        }

        void goToHome()
        {

            // Assigning MainPage replaces the whole current page tree, including this page and any
            // navigation stack under it, rather than pushing on top of it.
            Application.Current.MainPage = new RootPage();
        }
    }
}
