// Stand-in for Xamarin.Forms (views, cells and gestures): each view holds what the app sets, and raises its events as Xamarin.Forms
// does: Entry/Editor TextChanged, Switch Toggled, Picker SelectedIndexChanged, ListView ItemSelected and ItemTapped, each only on a change.
// The host's calls keep Xamarin.Forms' own names: Button.SendClicked, TapGestureRecognizer.SendTapped, ListView.NotifyRowTapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
	public class Span
	{
		public string Text { get; set; }
		public Color ForegroundColor { get; set; }
	}

	public class FormattedString
	{
		public IList<Span> Spans { get; } = new List<Span>();

		public override string ToString()
		{
			return string.Concat(Spans.Select(s => s.Text));
		}
	}

	public class Label : View
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Label));

		// A label shows either its text or its formatted text: setting one clears the other.
		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set
			{
				SetValue(TextProperty, value);
				if (value != null)
					FormattedText = null;
			}
		}

		public FormattedString FormattedText
		{
			get { return Get<FormattedString>(); }
			set
			{
				Set(value);
				if (value != null)
					Text = null;
			}
		}
		public Color TextColor { get { return Get(Color.Default); } set { Set(value, defaultValue: Color.Default); } }
		public double FontSize { get { return Get<double>(); } set { Set(value); } }
		public string FontFamily { get { return Get<string>(); } set { Set(value); } }
		public FontAttributes FontAttributes { get { return Get<FontAttributes>(); } set { Set(value); } }
		public TextAlignment HorizontalTextAlignment { get; set; }
		public TextAlignment VerticalTextAlignment { get; set; }
		public LineBreakMode LineBreakMode { get; set; }
	}

	/// <summary>
	/// In this stub the args carry no OldTextValue or NewTextValue, unlike the Xamarin.Forms class,
	/// which gives both texts.
	/// </summary>
	public class TextChangedEventArgs : EventArgs
	{
	}

	public class InputView : View
	{
		public event EventHandler<TextChangedEventArgs> TextChanged;

		public string Text
		{
			get { return Get<string>(); }
			set
			{
				if (Set(value))
					TextChanged?.Invoke(this, new TextChangedEventArgs());
			}
		}

		public Color TextColor { get { return Get(Color.Default); } set { Set(value, defaultValue: Color.Default); } }
		public Keyboard Keyboard { get; set; }
	}

	public class Entry : InputView
	{
		public string Placeholder { get { return Get<string>(); } set { Set(value); } }
	}

	public class Editor : InputView
	{
	}

	public class Button : View
	{
		public event EventHandler Clicked;

		public string Text { get { return Get<string>(); } set { Set(value); } }
		public Color TextColor { get { return Get(Color.Default); } set { Set(value, defaultValue: Color.Default); } }
		public double FontSize { get; set; }
		public FontAttributes FontAttributes { get; set; }
		public int BorderRadius { get; set; }

		public void SendClicked()
		{
			Clicked?.Invoke(this, EventArgs.Empty);
		}
	}

	public class ToggledEventArgs : EventArgs
	{
		public ToggledEventArgs(bool value)
		{
			Value = value;
		}

		public bool Value { get; private set; }
	}

	public class Switch : View
	{
		public static readonly BindableProperty IsToggledProperty = BindableProperty.Create("IsToggled", typeof(bool), typeof(Switch), false);

		public event EventHandler<ToggledEventArgs> Toggled;

		public bool IsToggled
		{
			get { return (bool)GetValue(IsToggledProperty); }
			set
			{
				if (value != IsToggled)
				{
					SetValue(IsToggledProperty, value);
					Toggled?.Invoke(this, new ToggledEventArgs(value));
				}
			}
		}
	}

	public class Picker : View
	{
		public event EventHandler SelectedIndexChanged;

		public IList<string> Items { get; } = new List<string>();
		public string Title { get; set; }

		public int SelectedIndex
		{
			get { return Get(-1); }
			// Any integer is stored as given here and the event fires on any change; Xamarin.Forms
			// coerces SelectedIndex into the range from -1 to the last item's index.
			set
			{
				if (Set(value, defaultValue: -1))
					SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	public class DatePicker : View
	{
		public DateTime MaximumDate { get { return Get(new DateTime(2100, 12, 31)); } set { Set(value, defaultValue: new DateTime(2100, 12, 31)); Date = Date; } }
		public Color TextColor { get { return Get(Color.Default); } set { Set(value, defaultValue: Color.Default); } }

		// As Xamarin.Forms does, the date is kept within MaximumDate.
		public DateTime Date
		{
			get { return Get(DateTime.Today); }
			// Only the upper bound is enforced in this stub; Xamarin.Forms also raises the date to
			// MinimumDate, which this class lacks.
			set
			{
				Set(value.Date > MaximumDate ? MaximumDate.Date : value.Date, defaultValue: DateTime.Today);
			}
		}
	}

	public class TimePicker : View
	{
		public TimeSpan Time { get { return Get<TimeSpan>(); } set { Set(value); } }
	}

	public class ActivityIndicator : View
	{
		public bool IsRunning { get { return Get<bool>(); } set { Set(value); } }
		public Color Color { get; set; }
	}

	public class ImageSource
	{
		public static ImageSource FromFile(string file)
		{
			return new FileImageSource { File = file };
		}
	}

	public class FileImageSource : ImageSource
	{
		public string File { get; set; }

		public static implicit operator FileImageSource(string file)
		{
			return new FileImageSource { File = file };
		}
	}

	public class Image : View
	{
		public ImageSource Source { get; set; }
		public Aspect Aspect { get; set; }
	}

	public class Command : ICommand
	{
		readonly Action execute;

		public Command(Action execute)
		{
			this.execute = execute;
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			execute();
		}
	}

	public interface IGestureRecognizer
	{
	}

	public class TapGestureRecognizer : IGestureRecognizer
	{
		readonly Action<View> tappedCallback;

		public TapGestureRecognizer()
		{
		}

		public TapGestureRecognizer(Action<View> tappedCallback)
		{
			this.tappedCallback = tappedCallback;
		}

		public event EventHandler Tapped;
		public ICommand Command { get; set; }

		public void SendTapped(View sender)
		{
			tappedCallback?.Invoke(sender);
			// The command runs without a CanExecute check and with a null parameter; Xamarin.Forms
			// executes it only when CanExecute returns true, passing CommandParameter.
			Command?.Execute(null);
			Tapped?.Invoke(sender, EventArgs.Empty);
		}
	}

	public class Cell : Element
	{
	}

	public class TextCell : Cell
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(TextCell));

		public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
		public Color TextColor { get; set; }
	}

	public class ImageCell : TextCell
	{
		public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create("ImageSource", typeof(ImageSource), typeof(ImageCell));
	}

	public class ViewCell : Cell
	{
		View view;

		public View View { get { return view; } set { view = (View)Adopt(value); } }

		public override IEnumerable<Element> LogicalChildren
		{
			get { return view == null ? Enumerable.Empty<Element>() : new Element[] { view }; }
		}
	}

	// Creates a row's cell and fills it from the row's item through the bindings set on the template.
	public class DataTemplate
	{
		readonly Type type;
		readonly List<KeyValuePair<BindableProperty, string>> bindings = new List<KeyValuePair<BindableProperty, string>>();

		public DataTemplate(Type type)
		{
			this.type = type;
		}

		public void SetBinding(BindableProperty property, string path)
		{
			bindings.Add(new KeyValuePair<BindableProperty, string>(property, path));
		}

		public object CreateContent()
		{
			var content = (BindableObject)Activator.CreateInstance(type);
			foreach (var binding in bindings)
				content.SetBinding(binding.Key, binding.Value);
			return content;
		}
	}

	public class SelectedItemChangedEventArgs : EventArgs
	{
		public SelectedItemChangedEventArgs(object selectedItem)
		{
			SelectedItem = selectedItem;
		}

		public object SelectedItem { get; private set; }
	}

	public class ItemTappedEventArgs : EventArgs
	{
		public ItemTappedEventArgs(object group, object item)
		{
			Group = group;
			Item = item;
		}

		public object Group { get; private set; }
		public object Item { get; private set; }
	}

	public class ListView : View
	{
		IEnumerable itemsSource;
		DataTemplate itemTemplate;
		View footer;

		public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
		public event EventHandler<ItemTappedEventArgs> ItemTapped;

		public IEnumerable ItemsSource { get { return itemsSource; } set { itemsSource = value; CreateCells(); } }
		public DataTemplate ItemTemplate { get { return itemTemplate; } set { itemTemplate = value; CreateCells(); } }
		public object Footer { get { return footer; } set { footer = (View)Adopt(value as View); } }
		public int RowHeight { get; set; }

		// The rows' cells, one an item.
		public IList<Cell> TemplatedItems { get; private set; } = new List<Cell>();

		public object SelectedItem
		{
			get { return Get<object>(); }
			set
			{
				if (Set(value))
					ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value));
			}
		}

		public override IEnumerable<Element> LogicalChildren
		{
			get { return footer == null ? TemplatedItems : TemplatedItems.Concat(new Element[] { footer }); }
		}

		void CreateCells()
		{
			TemplatedItems = (itemsSource ?? new object[0]).Cast<object>().Select(item =>
			{
				var cell = itemTemplate == null ? new TextCell { Text = item.ToString() } : (Cell)itemTemplate.CreateContent();
				cell.Parent = this;
				cell.BindingContext = item;
				return cell;
			}).ToList();
		}

		public void NotifyRowTapped(int index)
		{
			var item = itemsSource.Cast<object>().ElementAt(index);
			SelectedItem = item;
			ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item));
		}
	}
}
