// Stand-in for Xamarin.Forms (core): bindable objects and the element tree, with no layout and no drawing.
// A property raises PropertyChanged only when its value changes; a binding reads its path on the BindingContext.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
	public class BindableProperty
	{
		public string PropertyName { get; private set; }
		public object DefaultValue { get; private set; }

		public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null)
		{
			// Both types are ignored, so any value can be set; Xamarin.Forms rejects values that
			// do not fit the return type.
			return new BindableProperty { PropertyName = propertyName, DefaultValue = defaultValue };
		}
	}

	public class BindableObject : INotifyPropertyChanged
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		readonly List<KeyValuePair<BindableProperty, string>> bindings = new List<KeyValuePair<BindableProperty, string>>();
		object bindingContext;

		public event PropertyChangedEventHandler PropertyChanged;

		public object BindingContext
		{
			get { return bindingContext; }
			set
			{
				// Raises no PropertyChanged and runs OnBindingContextChanged even when the same
				// object is set again; Xamarin.Forms notifies only on a change.
				bindingContext = value;
				foreach (var binding in bindings)
					ApplyBinding(binding.Key, binding.Value);
				OnBindingContextChanged();
			}
		}

		protected virtual void OnBindingContextChanged()
		{
		}

		public object GetValue(BindableProperty property)
		{
			object value;
			return values.TryGetValue(property.PropertyName, out value) ? value : property.DefaultValue;
		}

		public void SetValue(BindableProperty property, object value)
		{
			Set(value, property.PropertyName, property.DefaultValue);
		}

		public void SetBinding(BindableProperty property, string path)
		{
			// Read once per context: later PropertyChanged of the source is missed, and a second
			// binding on a property stays beside the first; Xamarin.Forms follows the source and
			// replaces the old binding.
			bindings.Add(new KeyValuePair<BindableProperty, string>(property, path));
			if (bindingContext != null)
				ApplyBinding(property, path);
		}

		void ApplyBinding(BindableProperty property, string path)
		{
			var source = bindingContext == null ? null : bindingContext.GetType().GetProperty(path);
			SetValue(property, source == null ? property.DefaultValue : source.GetValue(bindingContext));
		}

		protected T Get<T>(T defaultValue = default(T), [CallerMemberName] string name = null)
		{
			object value;
			return values.TryGetValue(name, out value) ? (T)value : defaultValue;
		}

		protected bool Set(object value, [CallerMemberName] string name = null, object defaultValue = null)
		{
			object old;
			if (!values.TryGetValue(name, out old))
				old = defaultValue;
			if (Equals(old, value))
				return false;
			values[name] = value;
			OnPropertyChanged(name);
			return true;
		}

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	public class Element : BindableObject
	{
		public Element Parent { get; set; }

		// The elements this one holds, in order (what the platform shows).
		public virtual IEnumerable<Element> LogicalChildren
		{
			get { return Enumerable.Empty<Element>(); }
		}

		protected Element Adopt(Element child)
		{
			if (child != null)
			{
				child.Parent = this;
				if (BindingContext != null)
					child.BindingContext = BindingContext;
			}
			return child;
		}

		protected override void OnBindingContextChanged()
		{
			foreach (var child in LogicalChildren)
				child.BindingContext = BindingContext;
		}
	}

	// Children of a layout: adding one makes this element its parent.
	public class ElementCollection<T> : Collection<T> where T : Element
	{
		readonly Element owner;

		public ElementCollection(Element owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Only insertion is handled: a removed child keeps its Parent here, while Xamarin.Forms
		/// clears it.
		/// </summary>
		protected override void InsertItem(int index, T item)
		{
			item.Parent = owner;
			if (owner.BindingContext != null)
				item.BindingContext = owner.BindingContext;
			base.InsertItem(index, item);
		}
	}

	public class VisualElement : Element
	{
		public bool IsVisible { get { return Get(true); } set { Set(value, defaultValue: true); } }
		public Color BackgroundColor { get { return Get(Color.Default); } set { Set(value, defaultValue: Color.Default); } }
		public double HeightRequest { get { return Get(-1d); } set { Set(value, defaultValue: -1d); } }
		public double WidthRequest { get { return Get(-1d); } set { Set(value, defaultValue: -1d); } }
		public double MinimumHeightRequest { get { return Get(-1d); } set { Set(value, defaultValue: -1d); } }
		public double MinimumWidthRequest { get { return Get(-1d); } set { Set(value, defaultValue: -1d); } }
		/// <summary>
		/// Fixed, as nothing is laid out; Xamarin.Forms gives these values only before its first
		/// layout.
		/// </summary>
		public double X { get { return 0; } }
		public double Y { get { return 0; } }
		public double Width { get { return -1; } }
		public double Height { get { return -1; } }

		protected void InvalidateMeasure()
		{
		}
	}

	public class View : VisualElement
	{
		public LayoutOptions HorizontalOptions { get; set; }
		public LayoutOptions VerticalOptions { get; set; }
		public IList<IGestureRecognizer> GestureRecognizers { get; } = new List<IGestureRecognizer>();
	}

	public struct Color
	{
		public double R { get; private set; }
		public double G { get; private set; }
		public double B { get; private set; }
		public double A { get; private set; }

		public Color(double r, double g, double b, double a = 1) : this()
		{
			R = r; G = g; B = b; A = a;
		}

		public static Color FromRgb(int r, int g, int b)
		{
			return new Color(r / 255d, g / 255d, b / 255d);
		}

		public static readonly Color Default = new Color(-1, -1, -1, -1);
		public static readonly Color Black = new Color(0, 0, 0);
		public static readonly Color White = new Color(1, 1, 1);
		public static readonly Color Gray = FromRgb(128, 128, 128);
		public static readonly Color Red = new Color(1, 0, 0);
		public static readonly Color Transparent = new Color(1, 1, 1, 0);
	}

	public struct Thickness
	{
		public double Left, Top, Right, Bottom;

		public Thickness(double uniform) : this(uniform, uniform, uniform, uniform)
		{
		}

		public Thickness(double horizontal, double vertical) : this(horizontal, vertical, horizontal, vertical)
		{
		}

		public Thickness(double left, double top, double right, double bottom)
		{
			Left = left; Top = top; Right = right; Bottom = bottom;
		}

		public static implicit operator Thickness(double uniform)
		{
			return new Thickness(uniform);
		}
	}

	public struct Size
	{
		public double Width, Height;

		public Size(double width, double height)
		{
			Width = width; Height = height;
		}
	}

	public struct LayoutOptions
	{
		/// <summary>
		/// All eight are the same empty value, so any two compare equal; Xamarin.Forms gives each
		/// its own alignment and expand flag.
		/// </summary>
		public static readonly LayoutOptions Start = new LayoutOptions(), Center = new LayoutOptions(), End = new LayoutOptions(), Fill = new LayoutOptions();
		public static readonly LayoutOptions StartAndExpand = new LayoutOptions(), CenterAndExpand = new LayoutOptions(), EndAndExpand = new LayoutOptions(), FillAndExpand = new LayoutOptions();
	}

	public enum GridUnitType { Absolute, Star, Auto }

	public struct GridLength
	{
		public double Value;
		public GridUnitType GridUnitType;

		public GridLength(double value, GridUnitType type = GridUnitType.Absolute)
		{
			Value = value; GridUnitType = type;
		}

		public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
	}

	public enum FontAttributes { None, Bold, Italic }
	public enum TextAlignment { Start, Center, End }
	public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }
	public enum StackOrientation { Vertical, Horizontal }
	public enum Aspect { AspectFit, AspectFill, Fill }
	public enum TargetPlatform { Other, iOS, Android, WinPhone, Windows }
	public enum DependencyFetchTarget { GlobalInstance }

	public class Keyboard
	{
		public static readonly Keyboard Telephone = new Keyboard();
	}
}
