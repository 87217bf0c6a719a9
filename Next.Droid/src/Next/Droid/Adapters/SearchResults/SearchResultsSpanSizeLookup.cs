/*
 * Tells a GridLayoutManager to stretch the first search result across the given number of columns,
 * while every later item takes one column.
 */
using AndroidX.RecyclerView.Widget;

namespace Next.Droid.Adapters.SearchResults
{
    public class SearchResultsSpanSizeLookup : GridLayoutManager.SpanSizeLookup
    {
        private readonly int _columnSpanForTheFirstItem;
        public SearchResultsSpanSizeLookup(int columnSpanForTheFirstItem)
        {
            _columnSpanForTheFirstItem = columnSpanForTheFirstItem;
        }

        public override int GetSpanSize(int position)
        {
            if (position == 0)
            {
                return _columnSpanForTheFirstItem;
            }
            return 1;
        }
    }
}
