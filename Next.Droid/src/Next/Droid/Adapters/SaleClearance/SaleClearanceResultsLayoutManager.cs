/*
 * Grid layout manager that installs a span lookup built from totalSize, so items past that count
 * take two spans.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Object = Java.Lang.Object;

namespace Next.Droid.Adapters.SaleClearance
{
    public class SaleClearanceResultsLayoutManager : GridLayoutManager
    {
        /// <summary>
        /// Set once and registered in the constructor; assigning a new lookup here later does not
        /// register it with the manager.
        /// </summary>
        public SaleClearanceSpanSizeLookup SaleClearanceSpanSizeLookup { get; set; }
        public SaleClearanceResultsLayoutManager(Context context, int spanCount, int totalSize, int orientation, bool reverseLayout) : base(context, spanCount, orientation, reverseLayout)
        {
            this.SaleClearanceSpanSizeLookup = new SaleClearanceSpanSizeLookup(totalSize);
            this.SetSpanSizeLookup(this.SaleClearanceSpanSizeLookup);
        }
    }
}
