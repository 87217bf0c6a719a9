/*
 * Smooth scroller that aligns a target item's top with the top of the list when scrolling
 * vertically to it.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;

namespace Next.Droid.Platform.Controls
{
    public class RecyclerViewSmoothScroller : LinearSmoothScroller
    {
        public RecyclerViewSmoothScroller(Context context) : base(context)
        {
        }

        protected override int VerticalSnapPreference => SnapToStart;
    }
}
