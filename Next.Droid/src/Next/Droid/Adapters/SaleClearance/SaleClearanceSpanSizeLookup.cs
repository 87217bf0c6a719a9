/*
 * Decides how many grid spans each results item takes, from a size threshold.
 */
using AndroidX.RecyclerView.Widget;

namespace Next.Droid.Adapters.SaleClearance
{
    public class SaleClearanceSpanSizeLookup : GridLayoutManager.SpanSizeLookup
    {
        public int TotalSize { get; set; }
        public SaleClearanceSpanSizeLookup(int totalSize)
        {
            this.TotalSize = totalSize;
        }

        public override int GetSpanSize(int position)
        {
            // With TotalSize 10, position 11 takes 2 spans and position 10 takes 1, because the
            // test is strictly greater. With TotalSize 0, every item takes 1 span.
            if (position > this.TotalSize && this.TotalSize != 0)
                return 2;
            else
                return 1;
        }
    }
}
