/*
 * Shows a scrollable page of three grey text sections taken from the Strings resources, each made
 * of a bold title followed by its body. The six LabelStackLayout blocks are stacked in a fixed
 * order inside a ScrollView, so texts taller than the screen can still be read.
 */
using Xamarin.Forms;

namespace IxraTia
{
    public class ProtectionPage : DetailPage
    {
        public ProtectionPage()
        {

            Title = Strings.protect_title;


            // Each title gets 30 units of left and right padding and 20 above it, which separates
            // it from the section before; the bodies keep whatever padding LabelStackLayout gives
            // them, except the last one.
            var carteVerte_titleLabel = new LabelStackLayout(Strings.protect_title1, AppConstants.GreyColor) ;
            carteVerte_titleLabel.label.FontAttributes = FontAttributes.Bold;
            carteVerte_titleLabel.Padding = new Thickness(30, 20, 30, 0);

            var carteVerte_contenuLabel = new LabelStackLayout(Strings.protect_contenu1, AppConstants.GreyColor);

            var attestationStationnement_titleLabel = new LabelStackLayout(Strings.protect_title2,  AppConstants.GreyColor);
            attestationStationnement_titleLabel.label.FontAttributes = FontAttributes.Bold;
            attestationStationnement_titleLabel.Padding = new Thickness(30, 20, 30, 0);

            var attestationStationnement_contenuLabel = new LabelStackLayout(Strings.protect_contenu2, AppConstants.GreyColor);

            var carteGrise_titleLabel = new LabelStackLayout(Strings.protect_title3, AppConstants.GreyColor);
            carteGrise_titleLabel.label.FontAttributes = FontAttributes.Bold;
            carteGrise_titleLabel.Padding = new Thickness(30, 20, 30, 0);

            var carteGrise_contenuLabel = new LabelStackLayout(Strings.protect_contenu3, AppConstants.GreyColor);
            // Only the last body gets 15 units of bottom padding, so the final text does not end
            // flush against the bottom of the scroll content.
            carteGrise_contenuLabel.Padding = new Thickness(30, 0, 30, 15);

            var stackLayout = new StackLayout
            {
                Children =
                {
                    carteVerte_titleLabel,
                    carteVerte_contenuLabel,
                    attestationStationnement_titleLabel,
                    attestationStationnement_contenuLabel,
                    carteGrise_titleLabel,
                    carteGrise_contenuLabel
                }
            };
            // The ScrollView lets the stack grow past the screen height.
            Content = new ScrollView
            {
                Content = stackLayout,
            };
        }
    }
}
