// Stand-in for Xamarin.Forms (layouts): they hold their children in order; nothing is measured or placed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
	public class Layout : View
	{
		public Thickness Padding { get; set; }
		public bool IsClippedToBounds { get; set; }

		public void ForceLayout()
		{
		}
	}

	public class Layout<T> : Layout where T : View
	{
		public Layout()
		{
			Children = new ElementCollection<T>(this);
		}

		public IList<T> Children { get; private set; }

		public override IEnumerable<Element> LogicalChildren
		{
			get { return Children; }
		}
	}

	public class StackLayout : Layout<View>
	{
		public StackOrientation Orientation { get; set; }
		public double Spacing { get; set; }
	}

	public class ContentView : Layout
	{
		View content;

		public View Content { get { return content; } set { content = (View)Adopt(value); } }

		public override IEnumerable<Element> LogicalChildren
		{
			get { return content == null ? Enumerable.Empty<Element>() : new Element[] { content }; }
		}
	}

	public class ScrollView : ContentView
	{
	}

	public class RowDefinition
	{
		public GridLength Height { get; set; }
	}

	public class ColumnDefinition
	{
		public GridLength Width { get; set; }
	}

	public class ColumnDefinitionCollection : List<ColumnDefinition>
	{
	}

	public class Grid : Layout<View>
	{
		public Grid()
		{
			Children = new GridChildren(this);
		}

		public new GridChildren Children { get; private set; }
		public List<RowDefinition> RowDefinitions { get; set; } = new List<RowDefinition>();
		public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new ColumnDefinitionCollection();

		public override IEnumerable<Element> LogicalChildren
		{
			get { return Children; }
		}

		public class GridChildren : ElementCollection<View>
		{
			public GridChildren(Grid grid) : base(grid)
			{
			}

			/// <summary>
			/// Left and top are dropped here, as are the values of SetRow, SetColumn and their
			/// spans; Xamarin.Forms stores them on the view for layout.
			/// </summary>
			public void Add(View view, int left, int top)
			{
				base.Add(view);
			}
		}

		public static void SetRow(BindableObject bindable, int value)
		{
		}

		public static void SetRowSpan(BindableObject bindable, int value)
		{
		}

		public static void SetColumn(BindableObject bindable, int value)
		{
		}

		public static void SetColumnSpan(BindableObject bindable, int value)
		{
		}
	}

	public class Constraint
	{
		public static Constraint RelativeToParent(Func<RelativeLayout, double> measure)
		{
			// The measure is never called and RelativeChildren.Add ignores every constraint here;
			// Xamarin.Forms evaluates them when it lays out the children.
			return new Constraint();
		}
	}

	public class RelativeLayout : Layout<View>
	{
		public RelativeLayout()
		{
			Children = new RelativeChildren(this);
		}

		public new RelativeChildren Children { get; private set; }

		public override IEnumerable<Element> LogicalChildren
		{
			get { return Children; }
		}

		public class RelativeChildren : ElementCollection<View>
		{
			public RelativeChildren(RelativeLayout layout) : base(layout)
			{
			}

			public void Add(View view, Constraint xConstraint = null, Constraint yConstraint = null, Constraint widthConstraint = null, Constraint heightConstraint = null)
			{
				base.Add(view);
			}
		}
	}
}
