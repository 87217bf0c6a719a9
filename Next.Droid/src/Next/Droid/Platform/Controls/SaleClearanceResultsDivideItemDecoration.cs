/*
 * Item decoration for a multi-column results grid that leaves a tall gap under each row that
 * closes a page and paints a "Page N" band into it, with 10 dp under other rows. The page size
 * comes from an integer resource and falls back to 24 when below 1. GetItemOffsets reserves the
 * gap through isPageBreakRow, and OnDrawOver paints the band under the item whose 1-based position
 * is a whole multiple of the page size.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Helpers;
using TelmeZo.Enumerations;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;

namespace Next.Droid.Platform.Controls
{
	public class SaleClearanceResultsDivideItemDecoration : RecyclerView.ItemDecoration
	{
		private Context context;
		private int numberOfColumns;
		private int pageBreakHeight;
		private double pageSize;
		private int totalRecords;

		private Drawable itemDivider;

		private int lastKnownPageNo = 0;
		SearchResultPageBreakDrawable pageBreakDrawable;

		public SaleClearanceResultsDivideItemDecoration(Context context, SearchResultsColumnLayout columnLayout, int pageBreakHeight, int totalRecords)
		{
			this.context = context;
			numberOfColumns = (int)columnLayout;			
			this.pageBreakHeight = pageBreakHeight;

			itemDivider = ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.sale_clearance_results_divider, null);
			pageSize = context.Resources.GetInteger(2131361796);
            if (pageSize < 1)
            {
				pageSize = 24;
            }
			this.totalRecords = totalRecords;
		}
				

		public override void GetItemOffsets(Rect outRect, Android.Views.View view, RecyclerView parent, RecyclerView.State state)
		{
			base.GetItemOffsets(outRect, view, parent, state);
			// Adapter positions are 0-based, so the + 1 makes the 24th item position 24. A view
			// with no adapter position gives -1 and so 0 here, which divides evenly and counts as
			// a page-break row.
			int searchPos = parent.GetChildAdapterPosition(view) + 1;

            if (isPageBreakRow(searchPos))
            {
                outRect.Bottom = pageBreakHeight;
                return;
            }

            var converter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
			outRect.Bottom = converter.GetPixelFromDips(10);             
    	}

		public override void OnDrawOver(Canvas cValue, RecyclerView parent, RecyclerView.State state)
		{
			for (int i = 0; i < parent.ChildCount; i++)
			{
				Android.Views.View child = parent.GetChildAt(i);
				int searchPos = parent.GetChildAdapterPosition(child) + 1;
 
                // pageSize is a double, so % 1 == 0 tests for a whole quotient. With 24 per page,
                // position 48 passes and is labelled "Page 3", and the >= test keeps position 0
                // out.
                if ((searchPos >= pageSize) && (searchPos / pageSize)%1 == 0)
                {
					int pageNoReviewing = (int)((searchPos / pageSize) + 1);

					// The drawable is rebuilt only when the page number changes from the last one
					// drawn.
					if (pageBreakDrawable == null || (pageNoReviewing != lastKnownPageNo))
                    {
						pageBreakDrawable = new SearchResultPageBreakDrawable(context, $"Page {pageNoReviewing}", Color.Black, Color.LightGray);
						lastKnownPageNo = pageNoReviewing;
					}

					var laytParams = (RecyclerView.LayoutParams)child.LayoutParameters;

					var leftPos = parent.PaddingLeft;
					var rightPos = parent.Width - parent.PaddingRight;
					var topPos = child.Bottom + laytParams.BottomMargin;
					var bottomPos = topPos + pageBreakHeight;

					pageBreakDrawable.SetBounds(leftPos, topPos, rightPos, bottomPos);
					pageBreakDrawable.Draw(cValue);
				}
			}
		}

		/// <summary>
		/// This is true when any position from searchPos to searchPos + numberOfColumns - 1 lands
		/// on a page multiple. With 24 per page and 2 columns, positions 23 and 24 both get the
		/// break offset, so the whole row lines up.
		/// </summary>
		private bool isPageBreakRow(int searchPos)
        {
			bool isPageBreak = false;

			for (int colIndex = 0; colIndex < numberOfColumns; colIndex++)
			{
				if (((searchPos + colIndex) / pageSize) % 1 == 0)
				{
					isPageBreak = true;
				}
			}

			return isPageBreak;
		}
	}
}
