using Android.Content;
using Android.Util;
using AndroidX.RecyclerView.Widget;

namespace Next.Droid.Platform.Controls
{
    /// <summary>
    /// The filter options list: section headers stay on top (RecyclerSectionItemDecoration) and
    /// the first row can be a search bar (SearchBarViewHolder).
    /// </summary>
    public class RecyclerViewStickyHeaderSearchBarSupport : RecyclerView
    {
        public RecyclerViewStickyHeaderSearchBarSupport(Context context) : base(context)
        {
        }

        public RecyclerViewStickyHeaderSearchBarSupport(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
