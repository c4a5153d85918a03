using System;
using Xamarin;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Linq;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Settings;

namespace IxraTia
{
	public class DeclarationThirdPage : ContentPage
	{
		private StackLayout stackLayout;
		public Button validerBouton;
		public Label titleLabel;
		public LabelRequiredStackLayout impactLabel;
		private StackLayout impactLayout;
		private RelativeLayout photosLayout;
		private EditorStackLayout commentaireEditor;
		private Label backgroundImage1;
		private Label backgroundImage2;
		private Label backgroundImage3; 
		private Label backgroundImage4; 

		private string picturePath1;
		private string picturePath2;
		private string picturePath3;
		private string picturePath4;

		private PickerLayout typePicker;

		private List<VehiculeItem> vehicules;

		public class VehiculeItem
		{
			public string Label { get; set; }
			public string Code { get; set; }
			public IconeLabel IconSource { get; set; }
		}
		public class VehiculeListData : List<VehiculeItem>
		{
			public VehiculeListData()
			{
				
				Add(new VehiculeItem()
					{
						Label = "Voiture",
						Code = "1",
						IconSource = new VoitureIconeLabel()
					});

				Add(new VehiculeItem()
					{
						Label = "Autobus",
						Code = "6",
						IconSource = new AutocarIconeLabel()
					});

				Add(new VehiculeItem()
					{
						Label = "Remorque",
						Code = "5",
						IconSource = new RemorqueIconeLabel()
					});

				Add(new VehiculeItem()
					{
						Label = "Moto",
						Code = "3",
						IconSource = new MotoIconeLabel()
					});

				Add(new VehiculeItem()
					{
						Label = "Camion",
						Code = "2",
						IconSource = new CamionIconeLabel()
					});

				Add(new VehiculeItem()
					{
						Label = "Semi-remorque",
						Code = "7",
						IconSource = new SemiRemorqueIconeLabel()
					});

				Add(new VehiculeItem()
					{
						Label = "Autres",
						Code = "8",
						IconSource = new VoitureIconeLabel()
					});
			}
		}

		public DeclarationThirdPage()
		{
			this.backgroundImage1 = new IconeLabel() { BackgroundColor = AppConstants.FuchiaColor,HeightRequest = 50,WidthRequest = 50};
			this.backgroundImage2 = new IconeLabel() { BackgroundColor = AppConstants.FuchiaColor,HeightRequest = 50,WidthRequest = 50};
			this.backgroundImage3 = new IconeLabel() { BackgroundColor = AppConstants.FuchiaColor,HeightRequest = 50,WidthRequest = 50};
			this.backgroundImage4 = new IconeLabel() { BackgroundColor = AppConstants.FuchiaColor,HeightRequest = 50,WidthRequest = 50};

			Helpers.HideBackButtonTitle(this);

			Title = Strings.decla_title;

			titleLabel = AppConstants.SubTitleLabelLayout(Strings.decla_trois_subtitle);

			var labelVehicule = new LabelStackLayout("Catégorie du véhicule", AppConstants.GreyColor){ Padding = new Thickness(30, 20, 30, 0) };

			this.typePicker = new PickerLayout("Sélectionner votre modèle");

			this.initPicker(this.typePicker);

			impactLabel = new LabelRequiredStackLayout(Strings.decla_trois_impact_label, AppConstants.GreyColor);

			ArrowLeftIconeLabel arrowLabel = new ArrowLeftIconeLabel{
				VerticalOptions= LayoutOptions.Center, 
				HorizontalOptions = LayoutOptions.EndAndExpand
			};

			var labelStart = new Label { TextColor = Color.White, Text = Strings.decla_trois_impact_bouton, FontAttributes = FontAttributes.Bold, FontSize= 16 };
            var labelEnd = new Label { TextColor = Color.White, Text = Strings.decla_trois_impact_bouton_suite, FontAttributes = FontAttributes.Bold, FontSize= 16 };
          
			this.impactLayout = new StackLayout 
			{
               Spacing = 0,              
				VerticalOptions=LayoutOptions.FillAndExpand,
               Orientation= StackOrientation.Horizontal,
                 Children = {
					new StackLayout{
						Spacing=0,
						Orientation=StackOrientation.Horizontal,
						VerticalOptions=LayoutOptions.Center,
						Children = {
							labelStart,
							labelEnd
						}
					},
					arrowLabel
                }
			};

			TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
			tapGestureRecognizer.Command = new Command( () => { GoToVehiculePage(); } );
			this.impactLayout.GestureRecognizers.Add(tapGestureRecognizer);

			this.impactLayout.Padding= new Thickness(10,10,10,10);
			this.impactLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
			this.impactLayout.VerticalOptions = LayoutOptions.Start;
			this.impactLayout.HeightRequest = 50;
			this.impactLayout.BackgroundColor = AppConstants.FuchiaColor;

			LabelStackLayout backgroundimageLabel = new LabelStackLayout(Strings.decla_trois_photos_label, AppConstants.GreyColor);

			Label prevPicto = AppConstants.iButton();
            
			TapGestureRecognizer recognizeriTap = new TapGestureRecognizer();
			recognizeriTap.Tapped += (s, e) =>{
				OniButtonClicked();
			};
			prevPicto.GestureRecognizers.Add(recognizeriTap);

			Grid topLayout = new GridLayout (){
				Padding = new Thickness(0, 10, 30, 0),
				Children = {
					{backgroundimageLabel,0,0},
					{prevPicto,1,0},
				}
			};


			topLayout.VerticalOptions = LayoutOptions.Start;

			TapGestureRecognizer recognizerTap = new TapGestureRecognizer();
			recognizerTap.Tapped += (s, e) =>{
				OnPhotoClicked(1);
			};
			backgroundImage1.GestureRecognizers.Add(recognizerTap);

			TapGestureRecognizer recognizerTap2 = new TapGestureRecognizer();
			recognizerTap2.Tapped += (s, e) =>{
				OnPhotoClicked(2);
			};

			backgroundImage2.GestureRecognizers.Add(recognizerTap2);

			TapGestureRecognizer recognizerTap3 = new TapGestureRecognizer();
			recognizerTap3.Tapped += (s, e) =>{
				OnPhotoClicked(3);
			};
			backgroundImage3.GestureRecognizers.Add(recognizerTap3);

			TapGestureRecognizer recognizerTap4 = new TapGestureRecognizer();
			recognizerTap4.Tapped += (s, e) =>{
				OnPhotoClicked(4);
			};
			backgroundImage4.GestureRecognizers.Add(recognizerTap4);

			this.photosLayout = new RelativeLayout();
			this.photosLayout.Padding = AppConstants.CommonPadding;
			this.photosLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
			this.photosLayout.VerticalOptions = LayoutOptions.Start;
			this.photosLayout.HeightRequest = 50;

			this.photosLayout.Children.Add(
				backgroundImage1, 
				Constraint.RelativeToParent((parent) => { return 30; }),
				Constraint.RelativeToParent((parent) => { return 0; }),
				Constraint.RelativeToParent((parent) => { return 50; }),
				Constraint.RelativeToParent((parent) => { return 50; })
			);

			this.photosLayout.Children.Add(
				backgroundImage2, 
				Constraint.RelativeToParent((parent) => { return 100; }),
				Constraint.RelativeToParent((parent) => { return 0; }),
				Constraint.RelativeToParent((parent) => { return 50; }),
				Constraint.RelativeToParent((parent) => { return 50; })
			);

			this.photosLayout.Children.Add(
				backgroundImage3, 
				Constraint.RelativeToParent((parent) => { return 170; }),
				Constraint.RelativeToParent((parent) => { return 0; }),
				Constraint.RelativeToParent((parent) => { return 50; }),
				Constraint.RelativeToParent((parent) => { return 50; })
			);

			this.photosLayout.Children.Add(
				backgroundImage4, 
				Constraint.RelativeToParent((parent) => { return 240; }),
				Constraint.RelativeToParent((parent) => { return 0; }),
				Constraint.RelativeToParent((parent) => { return 50; }),
				Constraint.RelativeToParent((parent) => { return 50; })
			);

			LabelStackLayout commentaireLabel = new LabelStackLayout(Strings.decla_trois_commentaires_label, AppConstants.GreyColor);
			this.commentaireEditor = new EditorStackLayout();
			commentaireEditor.VerticalOptions = LayoutOptions.FillAndExpand;
			this.commentaireEditor.editor.Placeholder = Strings.decla_trois_commentaires_placeholder;
			StackLayout commentaireStacklayout = new StackLayout { Children = { commentaireEditor }, Padding = AppConstants.CustomPadding };

			commentaireEditor.editor.TextChanged += OnTextChanged;

			Button validerButton = AppConstants.ValiderButtonLayout(Strings.decla_trois_boutton);
			validerButton.VerticalOptions = LayoutOptions.EndAndExpand;
			validerButton.Clicked += OnValidateButtonClicked;

			StackLayout contentLayout = new StackLayout {
				Padding= 0,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children = {
					titleLabel,
					labelVehicule,
					typePicker,
					impactLabel,
					impactLayout,
					topLayout,
					photosLayout,
					commentaireLabel,
					commentaireStacklayout,
					validerButton
				}
			};
			this.stackLayout = contentLayout;

			Padding = AppConstants.PagePadding;

			Content = new ScrollView {
				Content = stackLayout
			};
		}
			
		protected override void OnAppearing ()
		{
			base.OnAppearing ();

			if(Settings.Photo1Settings != string.Empty)
			{
				picturePath1 = Settings.Photo1Settings;
				setViewPhoto(backgroundImage1);
			}

			if(Settings.Photo2Settings != string.Empty)
			{
				picturePath2 = Settings.Photo2Settings;
				setViewPhoto(backgroundImage2);
			}

			if(Settings.Photo3Settings != string.Empty)
			{
				picturePath3 = Settings.Photo3Settings;
				setViewPhoto(backgroundImage3);
			}

			if(Settings.Photo4Settings != string.Empty)
			{
				picturePath4 = Settings.Photo4Settings;
				setViewPhoto(backgroundImage4);
			}

			if(Settings.CommentairesSettings != string.Empty)
			{
				commentaireEditor.editor.Text = Settings.CommentairesSettings;
			}

			if (Settings.CodeTypeVehiculeSettings != string.Empty)
			{
				if (Settings.CodeTypeVehiculeSettings == "4")
				{
					vehicules.Find(i => i.Label == "Camion").Code = "4";
				}

				typePicker.picker.SelectedIndex = vehicules.IndexOf(
					vehicules.Find(i => i.Code == Settings.CodeTypeVehiculeSettings)
				);
			}
		}

		private void initPicker(PickerLayout typePicker){
			this.vehicules = new VehiculeListData();
			foreach (VehiculeItem item in this.vehicules)
			{
				typePicker.picker.Items.Add(item.Label);
			}

			typePicker.picker.SelectedIndexChanged += (object sender, System.EventArgs args) =>
			{
				if(typePicker.picker.SelectedIndex > -1){
					Settings.TypeVehiculeSettings = this.vehicules.ElementAt(typePicker.picker.SelectedIndex).Label;
					Settings.CodeTypeVehiculeSettings = this.vehicules.ElementAt(typePicker.picker.SelectedIndex).Code;
				}
			};
		}

		void OnTextChanged(object sender, EventArgs e)
		{
			var editor = sender as Editor;
			var editorText = editor.Text;
			if(editorText.Length > 500)
			{
				editorText = editorText.Remove(editorText.Length -1);
				editor.Text = editorText;
			}
		}

		void switcher_Toggled(object sender, ToggledEventArgs e)
		{
			Console.WriteLine(string.Format("Switch is now {0}", e.Value));
		}

		void OnValidateButtonClicked(object sender, EventArgs e)
		{
			string error = validateForm();

			if (error == null)
			{
				Navigation.PushAsync (new DeclarationFourthPage ());
			} else {
				Helpers.showFormKoAlert(this, error);
			}

		}

		void OniButtonClicked()
		{
			DisplayAlert (Strings.decla_trois_photos_popup_titre, Strings.decla_trois_photos_popup_descr, Strings.ok);
		}

		void saveForm ()
		{
			if(picturePath1 != null)
			{
				Settings.Photo1Settings = picturePath1;
			}
			else
			{
				Settings.Photo1Settings =string.Empty;
			}

			if(picturePath2 != null)
			{
				Settings.Photo2Settings = picturePath2;
			}
			else
			{
				Settings.Photo2Settings =string.Empty;
			}

			if(picturePath3 != null)
			{
				Settings.Photo3Settings = picturePath3;
			}
			else
			{
				Settings.Photo3Settings =string.Empty;
			}

			if(picturePath4 != null)
			{
				Settings.Photo4Settings = picturePath4;
			}
			else
			{
				Settings.Photo4Settings =string.Empty;
			}

			Settings.CommentairesSettings = commentaireEditor.editor.Text;
		}

		protected string validateForm ()
		{
			if(
				!Settings.AvantImpactSettings && 
				!Settings.AvantDroitImpactSettings && 
				!Settings.AvantGaucheImpactSettings && 
				!Settings.CoteDroitImpactSettings &&
				!Settings.CoteGaucheImpactSettings && 
				!Settings.ArriereDroitImpactSettings && 
				!Settings.ArriereGaucheImpactSettings && 
				!Settings.ArriereImpactSettings && 
				!Settings.IrrecuperableImpactSettings )
			{
				return "Veuillez selectionner les points d'impact";
			}
			else
			{
				saveForm();
				return null;
			}
		}
		async void OnPhotoClicked(int i)
		{
			string picturePath = null;
			Label image = new Label ();
			switch (i)
			{
				case 1:
					picturePath = picturePath1;
					image = backgroundImage1;
					break;
				case 2:
					picturePath = picturePath2;
					image = backgroundImage2;
					break;
				case 3:
					picturePath = picturePath3;
					image = backgroundImage3;
					break;
				case 4:
					picturePath = picturePath4;
					image = backgroundImage4;
					break;
				default:
					Console.WriteLine ("Default case");
					break;
			}

			if (picturePath != null)
			{
				switch (i)
				{
					case 1:
						picturePath1 = null;
						Settings.Photo1Settings =string.Empty;
						break;
					case 2:
						picturePath2 = null;
						Settings.Photo2Settings =string.Empty;
						break;
					case 3:
						picturePath3 = null;
						Settings.Photo3Settings =string.Empty;
						break;
					case 4:
						picturePath4 = null;
						Settings.Photo4Settings =string.Empty;
						break;
					default:
						Console.WriteLine ("Default case");
						break;
				}
				image.BackgroundColor = AppConstants.FuchiaColor;
				image.Text = null;

			}
			else{

				var choix= string.Empty ;
		        choix=  await DisplayActionSheet(null,back, null, take_picture, pick_picture);

		        if(choix != null)
		        {
		            if(choix.Equals(take_picture)){
		                btnTakePicture_Clicked(i);
		            }
		            else if(choix.Equals(pick_picture))
		            {
		                btnPickPicture_Clicked(i);
		            }
		        }
			}
		}
		static string take_picture="Prendre une photo";
		static string pick_picture="Ouvrir la photothèque";
		static string back="Annuler";

		async void btnTakePicture_Clicked(int i)
	    {
	        if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
	        {
	            DisplayAlert("No Camera", ":( No camera avaialble.", "OK");
	            return;
	        }

	        var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
	        {
	            Directory = "Sample",
	            Name = "test.jpg"
	        });

	        if (file == null)
	            return;

			commonButtonClicked (file.Path, i);
	    }

	    async void btnPickPicture_Clicked(int i)
	    {
	        if (!CrossMedia.Current.IsPickPhotoSupported)
	        {
	            DisplayAlert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
	            return;
	        }
	        var file = await CrossMedia.Current.PickPhotoAsync();

	        if (file == null)
	            return;

			commonButtonClicked (file.Path, i);

	    }

		void commonButtonClicked(string path, int i)
		{
			if (Device.OS == TargetPlatform.iOS)
			{
				if (StoreImage(path) != string.Empty)
				{
					path= StoreImage(path);
				}
			}

			updateViewPhoto (i, path);
		}

		void updateViewPhoto(int i, string picture)
		{
			switch (i)
			{
				case 1:
					picturePath1 = picture;
					setViewPhoto(backgroundImage1);
					break;
				case 2:
					picturePath2 = picture;
					setViewPhoto(backgroundImage2);
					break;
				case 3:
					picturePath3 = picture;
					setViewPhoto(backgroundImage3);
					break;
				case 4:
					picturePath4 = picture;
					setViewPhoto(backgroundImage4);
					break;
				default:
					Console.WriteLine ("Default case");
					break;
			}
		}

		void setViewPhoto(Label backgroundImage)
		{
			backgroundImage.Text = IconeLabel.Photo;
			backgroundImage.BackgroundColor = Color.White;
			backgroundImage.TextColor= AppConstants.GreyColor;
			backgroundImage.FontSize = 55;
			backgroundImage.HorizontalOptions = LayoutOptions.CenterAndExpand;
			backgroundImage.VerticalOptions = LayoutOptions.CenterAndExpand;
		}

		public static string StoreImage(string imgS)
		{
			#if __IOS__
			string uniqueString = DateTime.Now.Ticks + ".jpg";


			string path= Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			string docsPath = System.IO.Path.Combine (path,"../Library/");

			if (!System.IO.Directory.Exists(docsPath)) {
				System.IO.Directory.CreateDirectory(docsPath);
			}
			string str= System.IO.Path.Combine (docsPath, uniqueString);

			if (System.IO.File.Exists(imgS)) 
			{
				byte[] imageByteArray = System.IO.File.ReadAllBytes(imgS);

				System.IO.File.WriteAllBytes(str, imageByteArray);
				return str;
			}
			#endif

			return string.Empty;
		}

		void GoToVehiculePage()
		{
			if(typePicker.picker.SelectedIndex > -1 )
			{
				this.Navigation.PushAsync(new VehiculePage(this.vehicules.ElementAt(this.typePicker.picker.SelectedIndex).IconSource,this.vehicules.ElementAt(this.typePicker.picker.SelectedIndex).Code));
			}
			else
			{
				this.DisplayAlert (Strings.decla_trois_points_impact_ko_alert_title, Strings.decla_trois_points_impact_ko_alert_desc, Strings.ok);
			}

		}
	}
}
