/*
 * Lays its children out edge to edge as equal cells of CellWidth by CellHeight, in a column or a
 * row according to Orientation, and asks for exactly the space that line of cells needs.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront
{
	public class AnimatedStripView : Layout<View>
	{

		private const double DefaultCellHeight = 40;
		private const double DefaultCellWidth = 100;

		public static readonly BindableProperty CellHeightProperty = BindableProperty.Create(nameof(CellHeight),
			typeof(double), typeof(AnimatedStripView), DefaultCellHeight);

		public double CellHeight
		{
			get { return (double)GetValue(CellHeightProperty); }
			set { SetValue(CellHeightProperty, value); }
		}

		public static readonly BindableProperty CellWidthProperty = BindableProperty.Create(nameof(CellWidth),
			typeof(double), typeof(AnimatedStripView), DefaultCellWidth);

		public double CellWidth
		{
			get { return (double)GetValue(CellWidthProperty); }
			set { SetValue(CellWidthProperty, value); }
		}

		public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation),
			typeof(StackOrientation),
			typeof(AnimatedStripView));

		public StackOrientation Orientation
		{
			get { return (StackOrientation)GetValue(OrientationProperty); }
			set { SetValue(OrientationProperty, value); }
		}

		/// <summary>
		/// Size is cell size times child count along the orientation, ignoring the constraints;
		/// e.g. 4 children at width 300 in a row request 1200 by CellHeight.
		/// </summary>
		protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
		{
			if (Orientation == StackOrientation.Vertical)
			{
				return new SizeRequest(new Size(CellWidth, CellHeight * Children.Count));
			}
			return new SizeRequest(new Size(CellWidth * Children.Count, CellHeight));
		}

		/// <summary>
		/// Each child gets one cell at the current origin, and the origin then advances by one
		/// cell, so child i sits i cell lengths from the start.
		/// </summary>
		protected override void LayoutChildren(double x, double y, double width, double height)
		{
			foreach (var child in Children)
			{
				LayoutChildIntoBoundingRegion(child, new Rectangle(x, y, CellWidth, CellHeight));

				if (Orientation == StackOrientation.Vertical)
				{
					y += CellHeight;
				}
				else
				{
					x += CellWidth;
				}
			}
		}
	}
}
