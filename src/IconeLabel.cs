/*
 * Supplies labels that draw a single glyph from the "icomoon" icon font. The base IconeLabel sets
 * that font at size 30 in white, and its static strings are the glyph characters. Each subclass
 * assigns one glyph to Text and adjusts size, colour and alignment for the place it is shown.
 * HomeIconeLayout is a plain centred vertical stack with no padding.
 */
using Xamarin.Forms;

namespace IxraTia
{
	/// <summary>
	/// Subclasses inherit the icon font, size 30 and white text, and override only what differs.
	/// </summary>
	public class IconeLabel : Label
	{
		public IconeLabel (){
			FontFamily = "icomoon";
			FontSize = 30;
			TextColor = Color.White;
		}

		/// <summary>
		/// Each value is a single character that only renders as intended when the label uses the
		/// icomoon font set in the constructor.
		/// </summary>
		public static readonly string Menu = "\ue905";
		public static readonly string ArrowLeft = "\ue902";
		public static readonly string DeclareSinistre = "\ue90C";
		public static readonly string LocaliserReparateur = "\ue90B";
		public static readonly string QueFaire = "\ue90D";
		public static readonly string Numeros = "\ue90A";
		public static readonly string Assistance = "\ue90E";
		public static readonly string Geolocalisation = "\ue913";
		public static readonly string DeletePhoto = "\ue900";
		public static readonly string Photo = "\ue907";
		public static readonly string Voix = "\ue912";
		public static readonly string CallPhone = "\ue910";
		public static readonly string iBoutton = "\ue914";
		public static readonly string Confirmation = "\ue919";
		public static readonly string Edit = "\ue911";
		public static readonly string RondPlein = "\ue903";
		public static readonly string RondVide = "\ue901";
		public static readonly string Voiture = "\ue976";
		public static readonly string Autocar = "\ue904";
		public static readonly string Camion = "\ue906";
		public static readonly string Camionette = "\ue908";
		public static readonly string Moto = "\ue909";
		public static readonly string Remorque = "\ue96E";
		public static readonly string SemiRemorque = "\ue975";
		public static readonly string Irrecuperable = "\ue90F";
	}

	/// <summary>
	/// A small size of 12, so the glyph can overlay a photo thumbnail.
	/// </summary>
	public class DeletePhotoIconeLabel : IconeLabel
	{
		public DeletePhotoIconeLabel (){
			Text = DeletePhoto;
			FontSize = 12;
		}
	}

	/// <summary>
	/// Takes only the glyph and keeps the base size 30 and white colour.
	/// </summary>
	public class ArrowLeftIconeLabel : IconeLabel
	{
		public ArrowLeftIconeLabel (){
			Text = ArrowLeft;
		}
	}

	public class MenuIconeLabel : IconeLabel
	{
		public MenuIconeLabel (){
			Text = Menu;
		}
	}

	/// <summary>
	/// The 20-unit size requests limit the layout box, while the font keeps the inherited size 30.
	/// </summary>
	public class PhotoIconeLabel : IconeLabel
	{
		public PhotoIconeLabel (){
			Text = Photo;
			HeightRequest = 20;
			MinimumHeightRequest = 20;
			WidthRequest = 20;
			MinimumWidthRequest = 20;
		}
	}

	/// <summary>
	/// Large size of 80, fuchsia on white and centred, a pattern repeated by the next two classes
	/// and by QueFaireIconeLabel.
	/// </summary>
	public class NumerosIconeLabel : IconeLabel
	{
		public NumerosIconeLabel (){
			Text = Numeros;	
			FontSize = 80;
			TextColor = AppConstants.FuchiaColor;
			BackgroundColor = Color.White;
			HorizontalOptions = LayoutOptions.CenterAndExpand;
			HorizontalTextAlignment=TextAlignment.Center;
		}
	}

	public class LocaliserReparateurIconeLabel : IconeLabel
	{
		public LocaliserReparateurIconeLabel (){
			Text = LocaliserReparateur;	
			FontSize = 80;
			TextColor = AppConstants.FuchiaColor;
			BackgroundColor = Color.White;
			HorizontalOptions = LayoutOptions.CenterAndExpand;
			HorizontalTextAlignment=TextAlignment.Center;
		}
	}

	public class DeclareSinistreIconeLabel : IconeLabel
	{
		public DeclareSinistreIconeLabel (){
			Text = DeclareSinistre;	
			FontSize = 80;
			TextColor=AppConstants.FuchiaColor;
			BackgroundColor = Color.White;
			HorizontalOptions = LayoutOptions.CenterAndExpand;
			HorizontalTextAlignment=TextAlignment.Center;
		}
	}

	/// <summary>
	/// Size 50 and centred but left white, unlike the fuchsia size-80 icons.
	/// </summary>
	public class AssistanceIconeLabel : IconeLabel
	{
		public AssistanceIconeLabel (){
			FontSize=50;	
			Text = Assistance;
			HorizontalOptions = LayoutOptions.CenterAndExpand;
			HorizontalTextAlignment=TextAlignment.Center;
		}
	}

	/// <summary>
	/// Size 25 in the inherited white.
	/// </summary>
	public class CallPhoneIconeLabel : IconeLabel
	{
		public CallPhoneIconeLabel (){
			Text = CallPhone;		
			FontSize=25;
		}
	}

	public class QueFaireIconeLabel : IconeLabel
	{
		public QueFaireIconeLabel (){
			Text = QueFaire;	
			FontSize = 80;
			TextColor=AppConstants.FuchiaColor;
			BackgroundColor = Color.White;
			HorizontalOptions = LayoutOptions.CenterAndExpand;
			HorizontalTextAlignment=TextAlignment.Center;
		}
	}
	/// <summary>
	/// A small fuchsia glyph at size 20.
	/// </summary>
	public class EditIconeLabel : IconeLabel
	{
		public EditIconeLabel (){
			Text = Edit;		
			FontSize=20;
			TextColor=AppConstants.FuchiaColor;
		}
	}
	/// <summary>
	/// Grey size-25 glyph centred on both axes; GeolocalisationIconeLabel uses the same styling.
	/// </summary>
	public class VoixIconeLabel : IconeLabel
	{
		public VoixIconeLabel (){
			Text = Voix;		
			FontSize=25;
			TextColor=AppConstants.SecondGreyColor;
			HorizontalOptions = LayoutOptions.CenterAndExpand;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalOptions = LayoutOptions.CenterAndExpand;
		}
	}
	/// <summary>
	/// The smallest white glyph at size 15.
	/// </summary>
	public class iBouttonIconeLabel : IconeLabel
	{
		public iBouttonIconeLabel (){
			Text = iBoutton;		
			FontSize=15;
		}
	}
	public class GeolocalisationIconeLabel : IconeLabel
	{
		public GeolocalisationIconeLabel (){
			Text = Geolocalisation;		
			FontSize=25;
			TextColor=AppConstants.SecondGreyColor;
			HorizontalOptions = LayoutOptions.CenterAndExpand;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalOptions = LayoutOptions.CenterAndExpand;
		}
	}

	/// <summary>
	/// Very large size 200, fuchsia and centred on both axes.
	/// </summary>
	public class ConfirmationIconeLabel : IconeLabel
	{
		public ConfirmationIconeLabel (){
			Text = Confirmation;		
			FontSize=200;
			TextColor=AppConstants.FuchiaColor;
			HorizontalOptions = LayoutOptions.CenterAndExpand;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalOptions = LayoutOptions.CenterAndExpand;
		}
	}

	/// <summary>
	/// Fuchsia size 50 with a fixed 50×50 request; RondVideIconeLabel uses the same styling without
	/// the size request.
	/// </summary>
	public class RondPleinIconeLabel : IconeLabel
	{
		public RondPleinIconeLabel (){
			Text = RondPlein;		
			FontSize=50;
			TextColor=AppConstants.FuchiaColor;
			HorizontalOptions = LayoutOptions.CenterAndExpand;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalOptions = LayoutOptions.CenterAndExpand;
			HeightRequest = 50;
			WidthRequest = 50;
		}
	}

	public class RondVideIconeLabel : IconeLabel
	{
		public RondVideIconeLabel (){
			Text = RondVide;		
			FontSize=50;
			TextColor=AppConstants.FuchiaColor;
			HorizontalOptions = LayoutOptions.CenterAndExpand;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalOptions = LayoutOptions.CenterAndExpand;
		}
	}

	/// <summary>
	/// Vehicle glyphs share size 400, black text, and centring of both the view and its text; the
	/// next five classes repeat this for other vehicle types.
	/// </summary>
	public class VoitureIconeLabel : IconeLabel
	{
		public VoitureIconeLabel (){
			Text = Voiture;		
			FontSize=400;
			TextColor = Color.Black;
			HorizontalOptions = LayoutOptions.Center;
			VerticalOptions = LayoutOptions.Center;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalTextAlignment=TextAlignment.Center;

		}
	}

	public class AutocarIconeLabel : IconeLabel
	{
		public AutocarIconeLabel (){
			Text = Autocar;		
			FontSize=400;
			TextColor = Color.Black;
			HorizontalOptions = LayoutOptions.Center;
			VerticalOptions = LayoutOptions.Center;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalTextAlignment=TextAlignment.Center;

		}
	}

	public class CamionIconeLabel : IconeLabel
	{
		public CamionIconeLabel (){
			Text = Camion;		
			FontSize=400;
			TextColor = Color.Black;
			HorizontalOptions = LayoutOptions.Center;
			VerticalOptions = LayoutOptions.Center;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalTextAlignment=TextAlignment.Center;

		}
	}

	public class CamionetteIconeLabel : IconeLabel
	{
		public CamionetteIconeLabel (){
			Text = Camionette;		
			FontSize=400;
			TextColor = Color.Black;
			HorizontalOptions = LayoutOptions.Center;
			VerticalOptions = LayoutOptions.Center;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalTextAlignment=TextAlignment.Center;

		}
	}


	public class MotoIconeLabel : IconeLabel
	{
		public MotoIconeLabel (){
			Text = Moto;		
			FontSize=400;
			TextColor = Color.Black;
			HorizontalOptions = LayoutOptions.Center;
			VerticalOptions = LayoutOptions.Center;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalTextAlignment=TextAlignment.Center;

		}
	}

	public class RemorqueIconeLabel : IconeLabel
	{
		public RemorqueIconeLabel (){
			Text = Remorque;		
			FontSize=400;
			TextColor = Color.Black;
			HorizontalOptions = LayoutOptions.Center;
			VerticalOptions = LayoutOptions.Center;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalTextAlignment=TextAlignment.Center;

		}
	}

	public class SemiRemorqueIconeLabel : IconeLabel
	{
		public SemiRemorqueIconeLabel (){
			Text = SemiRemorque;		
			FontSize=400;
			TextColor = Color.Black;
			HorizontalOptions = LayoutOptions.Center;
			VerticalOptions = LayoutOptions.Center;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalTextAlignment=TextAlignment.Center;

		}
	}

	/// <summary>
	/// Keeps the base size 30 but fills all available space, with the glyph centred inside it.
	/// </summary>
	public class IrrecuperableIconeLabel : IconeLabel
	{
		public IrrecuperableIconeLabel (){
			Text = Irrecuperable;		
			TextColor = AppConstants.FuchiaColor;
			HorizontalOptions = LayoutOptions.FillAndExpand;
			VerticalOptions = LayoutOptions.FillAndExpand;
			HorizontalTextAlignment=TextAlignment.Center;
			VerticalTextAlignment=TextAlignment.Center;

		}
	}

	/// <summary>
	/// Shows the same glyph as IrrecuperableIconeLabel with only the base styling.
	/// </summary>
	public class CloseIconeLabel : IconeLabel
	{
		public CloseIconeLabel()
		{
			Text = Irrecuperable;		

		}
	}


	/// <summary>
	/// A layout container rather than a label, centred on both axes with zero padding.
	/// </summary>
	public class HomeIconeLayout : StackLayout
	{
		public HomeIconeLayout()
		{
			Orientation = StackOrientation.Vertical;
			HorizontalOptions = LayoutOptions.CenterAndExpand;
			VerticalOptions=LayoutOptions.CenterAndExpand;
			Padding = 0;

		}
	}


}
