/*
 * Grid subclass with two constructors: one builds a padded grid with an auto-height row, a
 * star-width column and an auto-width column; the other validates placement arguments and adds a
 * view to a grid passed in by the caller.
 */
using System;
using Xamarin.Forms;

namespace IxraTia
{
	public class GridLayout : Grid
	{

		public GridLayout () : base () 
		{

			Padding = new Thickness(30, 10, 30, 10);
			VerticalOptions = LayoutOptions.FillAndExpand;
				
			RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
		}

		public GridLayout (Grid grid, View view, int row, int column, int rowspan = 1, int columnspan = 1)
		{
			// All checks run before any attached property is set, so a rejected call leaves the
			// view unplaced.
			if (row < 0)
				throw new ArgumentOutOfRangeException("row");
			if (column < 0)
				throw new ArgumentOutOfRangeException("column");
			if (rowspan <= 0)
				throw new ArgumentOutOfRangeException("rowspan");
			if (columnspan <= 0)
				throw new ArgumentOutOfRangeException("columnspan");
			if (view == null)
				throw new ArgumentNullException("view");

			SetRow(view, row);
			SetRowSpan(view, rowspan);
			SetColumn(view, column);
			SetColumnSpan(view, columnspan);
			grid.Children.Add(view);
		}

	}
}
