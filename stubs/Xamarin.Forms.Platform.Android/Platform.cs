// Stand-in for Xamarin.Forms.Platform.Android (the renderer): Forms.Init, FormsAppCompatActivity and the renderers' base classes.
// When a page is shown, each element whose type or nearest base type has an [assembly: ExportRenderer] gets that renderer,
// which is given its element (OnElementChanged runs) and, for the label, editor and date picker renderers, its native
// view; then each HybridWebView of the page raises LoadFinished, once.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.OS;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using XLabs.Forms.Controls;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static global::Android.Content.Context Context { get; private set; }

		public static void Init(global::Android.Content.Context activity, Bundle bundle)
		{
			Context = activity;
			Page.Shown -= Platform.Android.Platform.Render;
			Page.Shown += Platform.Android.Platform.Render;
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : global::Android.App.Activity
	{
		public static int ToolbarResource { get; set; }
		public static int TabLayoutResource { get; set; }

		protected void LoadApplication(Application application)
		{
			application.SendStart();
		}
	}

	public interface IVisualElementRenderer
	{
		VisualElement Element { get; }
		void SetElement(VisualElement element);
	}

	public static class Platform
	{
		static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
		static readonly ConditionalWeakTable<HybridWebView, object> loaded = new ConditionalWeakTable<HybridWebView, object>();
		static Dictionary<Type, Type> exported;

		public static IVisualElementRenderer GetRenderer(VisualElement element)
		{
			IVisualElementRenderer renderer;
			return renderers.TryGetValue(element, out renderer) ? renderer : null;
		}

		internal static void Render(Page page)
		{
			if (exported == null)
				exported = AppDomain.CurrentDomain.GetAssemblies()
					.SelectMany(a => a.GetCustomAttributes(typeof(ExportRendererAttribute), false).Cast<ExportRendererAttribute>())
					.ToDictionary(a => a.Handler, a => a.Target);
			var elements = Descendants(page).OfType<VisualElement>().ToList();
			foreach (var element in elements)
			{
				var type = element.GetType();
				while (type != null && !exported.ContainsKey(type))
					type = type.BaseType;
				if (type != null && GetRenderer(element) == null)
				{
					var renderer = (IVisualElementRenderer)Activator.CreateInstance(exported[type], true);
					renderers.Add(element, renderer);
					renderer.SetElement(element);
				}
			}
			foreach (var webView in elements.OfType<HybridWebView>())
			{
				object done;
				if (!loaded.TryGetValue(webView, out done))
				{
					loaded.Add(webView, webView);
					// Raised as soon as the page is shown, with no page loaded in the web view;
					// XLabs raises it when the native web view finishes loading.
					webView.OnLoadFinished(webView, EventArgs.Empty);
				}
			}
		}

		static IEnumerable<Element> Descendants(Element element)
		{
			return element.LogicalChildren.Where(c => c != null && !(c is Page)).SelectMany(c => new[] { c }.Concat(Descendants(c)));
		}
	}

	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; private set; }
		public TElement NewElement { get; private set; }
	}

	public class ViewRenderer<TView, TNativeView> : global::Android.Views.View, IVisualElementRenderer where TView : View where TNativeView : global::Android.Views.View
	{
		public ViewRenderer() : base(Forms.Context)
		{
		}

		public TView Element { get; private set; }
		public TNativeView Control { get; private set; }

		VisualElement IVisualElementRenderer.Element
		{
			get { return Element; }
		}

		public void SetElement(VisualElement element)
		{
			var old = Element;
			if (old != null)
				old.PropertyChanged -= OnElementPropertyChanged;
			Element = (TView)element;
			Element.PropertyChanged += OnElementPropertyChanged;
			if (Control == null)
				Control = CreateNativeControl();
			OnElementChanged(new ElementChangedEventArgs<TView>(old, Element));
		}

		protected void SetNativeControl(TNativeView control)
		{
			// Only stores the view in this stub; Xamarin.Forms also adds it as the renderer's
			// child view.
			Control = control;
		}

		// The native view of the three base renderers; a renderer that makes its own sets it in OnElementChanged.
		protected virtual TNativeView CreateNativeControl()
		{
			return null;
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
		{
		}

		protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
	}

	public class LabelRenderer : ViewRenderer<Label, TextView>
	{
		protected override TextView CreateNativeControl()
		{
			return new TextView(Context);
		}
	}

	public class EditorRenderer : ViewRenderer<Editor, EditText>
	{
		protected override EditText CreateNativeControl()
		{
			return new EditText(Context);
		}
	}

	public class DatePickerRenderer : ViewRenderer<DatePicker, EditText>
	{
		protected override EditText CreateNativeControl()
		{
			return new EditText(Context);
		}
	}

	public static class ColorExtensions
	{
		public static global::Android.Graphics.Color ToAndroid(this Color self)
		{
			return new global::Android.Graphics.Color((int)(Math.Max(0, self.R) * 255), (int)(Math.Max(0, self.G) * 255), (int)(Math.Max(0, self.B) * 255), (int)(Math.Max(0, self.A) * 255));
		}
	}
}
