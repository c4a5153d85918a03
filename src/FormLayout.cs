/*
 * Reusable Xamarin.Forms building blocks for forms and text screens: labels with fixed font sizes
 * and colours, fixed-height entries, a bordered multi-line editor and a tinted switch, most of
 * them optionally wrapped in a padded StackLayout. Each wrapper creates its inner control in its
 * constructor and exposes it through a public field, so callers can read or change the entry,
 * label or editor right after construction. FormLayout puts a title label above an entry and marks
 * required fields with a red asterisk span. The same two-span construction is repeated in
 * setFormLayoutRequis and LabelRequiredLayout.
 */
using System;
using Xamarin.Forms;
 
namespace IxraTia
{
	public class FormLayout : StackLayout
	{
		public LabelLayout label;
		public EntryLayout entry;
		/// <summary>
		/// Kept so setFormLayoutRequis can rebuild the label from the original title after
		/// construction.
		/// </summary>
		public string titre;

		/// <summary>
		/// requis chooses between plain text and the title followed by a red " *"; numeric only
		/// changes the on-screen keyboard.
		/// </summary>
		public FormLayout (string titre, string placeholder, bool requis, Boolean numeric = false)
		{
			label = new LabelLayout(titre, AppConstants.GreyColor);
			entry = new EntryLayout(placeholder);
			this.titre = titre;

			if (!requis)
			{
				label.Text = titre;
			} 
			else
			{
				// Two spans let the asterisk take its own red colour while the title keeps the
				// label's grey text colour.
				FormattedString formattedString = new FormattedString();
				formattedString.Spans.Add(new Span{ Text = titre });
				formattedString.Spans.Add(new Span{ Text = " *", ForegroundColor = Color.Red });
				label.FormattedText = formattedString;
			}

			if (numeric)
			{
				entry.Keyboard = Keyboard.Telephone;
			}

			// The label is added before the entry, so the title sits above the field in the
			// vertical stack.
			this.Padding = AppConstants.LayoutPadding;
			this.VerticalOptions = LayoutOptions.FillAndExpand;
			this.Children.Add(label);
			this.Children.Add(entry);
		}

		/// <summary>
		/// Turns a field built as optional into a required one after construction, using the stored
		/// titre; plain Text is cleared so the label shows only the formatted title with its
		/// asterisk.
		/// </summary>
		public void setFormLayoutRequis()
		{
			label.Text = null;
			FormattedString formattedString = new FormattedString();
			formattedString.Spans.Add(new Span{ Text = titre });
			formattedString.Spans.Add(new Span{ Text = " *", ForegroundColor = Color.Red });
			label.FormattedText = formattedString;
		}
	}

	public class EntryStackLayout : StackLayout
	{
		public EntryLayout entry;

		public EntryStackLayout(string placeholder)
		{
			this.Padding = AppConstants.CustomPadding;
			this.VerticalOptions = LayoutOptions.FillAndExpand;
			entry = new EntryLayout(placeholder);
			this.Children.Add(entry);
		}
	}

	public class EntryLayout : Entry
	{
		public EntryLayout(string placeholder)
		{
			// Requests a 40-unit height for every entry built through this class.
			this.HeightRequest = 40;
			this.Placeholder = placeholder;
		}
	}

	public class LabelStackLayout : StackLayout
	{
		public LabelLayout label;

		public LabelStackLayout(string text, Color color)
		{
			Padding = AppConstants.CustomPadding;
			VerticalOptions = LayoutOptions.Start;
			label = new LabelLayout(text, color);
			this.Children.Add(label);
		}
	}

	public class LabelLayout : Label
	{
		public LabelLayout (string text, Color color)
		{
			this.TextColor = color;
			this.FontSize = 14;
			this.Text = text;
		}
	}

	public class LabelBigStackLayout : StackLayout
	{
		public LabelBigLayout label;

		public LabelBigStackLayout(string text, Color color)
		{
			Padding = AppConstants.CommonPadding;
			VerticalOptions = LayoutOptions.Start;
			label = new LabelBigLayout(text, color);
			this.Children.Add(label);
		}
	}

	public class LabelBigLayout : Label
	{
		public LabelBigLayout (string text, Color color)
		{
			this.TextColor = color;
			this.FontSize = 16;
			this.Text = text;
		}
	}

	public class LabelRequiredLayout : Label
	{
		public LabelRequiredLayout (string titre, Color color)
		{
			this.TextColor = color;
			this.FontSize = 14;
			FormattedString formattedString = new FormattedString();
			formattedString.Spans.Add(new Span{ Text = titre });
			formattedString.Spans.Add(new Span{ Text = " *", ForegroundColor = Color.Red });
			this.FormattedText = formattedString;
		}
	}

	public class EditorStackLayout : StackLayout
	{
		public MyEditor editor;

		public EditorStackLayout()
		{
			Padding = AppConstants.CustomPadding;
			this.BackgroundColor = AppConstants.SecondGreyColor;
			// A one-unit padding over the grey background leaves a thin grey border visible around
			// the editor, which fills the rest of the stack.
			Padding = new Thickness(1, 1, 1, 1);
			editor = new MyEditor();
			editor.VerticalOptions = LayoutOptions.FillAndExpand;
			editor.HorizontalOptions = LayoutOptions.FillAndExpand;
			this.Children.Add(editor);
		}
	}

	public class EditorPaddingStackLayout : StackLayout
	{
		public EditorStackLayout editorStackLayout;

		public EditorPaddingStackLayout(string placeHolder)
		{
			editorStackLayout = new EditorStackLayout();
			Padding = AppConstants.CustomPadding;
			// The inner editor already exists once EditorStackLayout is constructed, so its
			// placeholder can be set right away.
			editorStackLayout.editor.Placeholder = placeHolder;
			editorStackLayout.VerticalOptions = LayoutOptions.FillAndExpand;
			editorStackLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
			this.Children.Add(editorStackLayout);
		}
	}

	public class DoubleLabelStackLayout : StackLayout
	{
		public LabelLayout titreLabel;
		public LabelLayout descriptionLabel;

		public DoubleLabelStackLayout (string titre, string description)
		{
			// The title is 12-point grey above a 16-point bold black description, replacing the
			// 14-point size set by LabelLayout.
			Padding = new Thickness(30, 0, 30, 10);
			VerticalOptions = LayoutOptions.Start;
			titreLabel = new LabelLayout(titre, AppConstants.GreyColor); 
			titreLabel.FontSize = 12;
			Children.Add(titreLabel);
			descriptionLabel = new LabelLayout(description, Color.Black);
			descriptionLabel.FontSize = 16;
			descriptionLabel.FontAttributes = FontAttributes.Bold;
			Children.Add(descriptionLabel);
		}
	}

	public class SwitcherLayout : ExtendedSwitch
	{
		public SwitcherLayout()
		{
			HorizontalOptions = LayoutOptions.Center;
			VerticalOptions = LayoutOptions.CenterAndExpand;
			// Centred horizontally and tinted with the app's fuchsia colour.
			TintColor = AppConstants.FuchiaColor;
		}
	}

}
