/*
 * Decorates a RecyclerView grid of search result cards. It gives each item a bottom gap, gives the
 * items in the last row of each page of results a taller gap with a "Page N" label drawn into it,
 * and draws a thin divider under the other cards. GetItemOffsets and OnDrawOver both use 1-based
 * positions tested against pageSize, so the space that is reserved and what is drawn line up. The
 * label drawable is cached and rebuilt only when the page number changes.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.CardView.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Res;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Enumerations;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace Next.Droid.Platform.Controls
{
    public class SearchResultDivideItemDecoration : ItemDecoration
    {
        private Android.Content.Context context;
        private int numberOfColumns;
        private int pageBreakHeight;
        private double pageSize;
        private int totalRecords;
        private Drawable itemDivider;
        private int lastKnownPageNo = 0;
        private SearchResultPageBreakDrawable pageBreakDrawable;

        public SearchResultDivideItemDecoration(Android.Content.Context context, SearchResultsColumnLayout columnLayout, int pageBreakHeight, int totalRecords)
        {
            this.context = context;
            // The enum's numeric value is used directly as the number of columns per row.
            this.numberOfColumns = (int)columnLayout;
            this.pageBreakHeight = pageBreakHeight;
            this.itemDivider = ResourcesCompat.GetDrawable(context.Resources, Next.Droid.Resource.Drawable.search_results_divider, default);
            this.pageSize = context.Resources.GetInteger(Next.Droid.Resource.Integer.search_page_size);
            // Falls back to 24 items per page when the resource gives less than 1. This also keeps
            // the multiple-of-pageSize tests from dividing by zero.
            if (this.pageSize < 1)
            {
                this.pageSize = 24;
            }

            this.totalRecords = totalRecords;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);

            // Adding 1 makes positions 1-based, so the last item of a page is an exact multiple of
            // pageSize. A view with no adapter position (-1) becomes 0, which the multiple test
            // counts as a page break.
            int pos = parent.GetChildAdapterPosition(view) + 1;

            // Page-break rows reserve the full label height instead of the normal 10dp gap; the
            // label is drawn into this space by OnDrawOver.
            if (isPageBreakRow(pos))
            {
                outRect.Bottom = pageBreakHeight;
                return;
            }

            IPixelDipConverterProvider pixelDipConverterProvider = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
            int divideItemHeightPx = pixelDipConverterProvider.GetPixelFromDips(10);
            outRect.Bottom = divideItemHeightPx;
        }

        public override void OnDrawOver(Canvas cValue, RecyclerView parent, State state)
        {
            for (int i = 0; i < parent.ChildCount; i++)
            {
                // Every child is cast to CardView, so the adapter must only produce card views or
                // this cast throws.
                var child = (CardView)parent.GetChildAt(i);
                var pos = parent.GetChildAdapterPosition(child) + 1;

                // Dividing by a double and testing the fraction picks out exact multiples. With
                // pageSize 24, position 24 passes (24/24 = 1.0) and position 23 fails.
                if (pos >= pageSize && pos / pageSize % 1 == 0)
                {
                    // The item ending a page is followed by the next page's label. Position 24
                    // with pageSize 24 gives "Page 2", and 48 gives "Page 3".
                    var page = (int)(pos / pageSize) + 1;

                    // A new label drawable is built only when the page number differs from the
                    // cached one, so scrolling around a single break reuses it.
                    if (pageBreakDrawable == null || page != lastKnownPageNo)
                    {
                        pageBreakDrawable = new SearchResultPageBreakDrawable(context, string.Format("Page {0}", page));
                        lastKnownPageNo = page;
                    }
                    LayoutParams lp = (LayoutParams)child.LayoutParameters;

                    var left = parent.PaddingLeft;
                    var right = parent.Width - parent.PaddingRight;
                    // The label spans the parent's full inner width and starts below the child's
                    // bottom margin, inside the gap GetItemOffsets reserved.
                    var top = child.Bottom + lp.BottomMargin;
                    var bottom = top + pageBreakHeight;

                    pageBreakDrawable.SetBounds(left, top, right, bottom);
                    pageBreakDrawable.Draw(cValue);
                }
                else if (!isPageBreakRow(pos) && pos <= totalRecords)
                {
                    // The divider is inset by the padding of the card's first child, so it lines
                    // up with the card content rather than the card edge.
                    var left = child.Left + child.GetChildAt(0).PaddingLeft;
                    var right = child.Left + (child.Width - child.GetChildAt(0).PaddingRight);
                    var top = child.Bottom;
                    var bottom = top + itemDivider.IntrinsicHeight;

                    itemDivider.SetBounds(left, top, right, bottom);
                    itemDivider.Draw(cValue);
                }
            }
        }

        /// <summary>
        /// A row counts as a page break if any of the numberOfColumns positions starting at
        /// searchPos is a multiple of pageSize. With 2 columns and pageSize 24, positions 23
        /// (checks 23, 24) and 24 (checks 24, 25) both match, so every card in the row ending a
        /// page gets the taller gap.
        /// </summary>
        private bool isPageBreakRow(int searchPos)
        {
            bool isPageBreakRow = false;

            for (int i = 0; i < numberOfColumns; i++)
            {
                if ((searchPos + i) / pageSize % 1 == 0)
                {
                    isPageBreakRow = true;
                }
            }
            return isPageBreakRow;
        }
    }
}
