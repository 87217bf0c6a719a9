/*
 * Positions the quick filter tray by setting its TranslationY from the list's scroll state, either
 * on each RecyclerView scroll or from scroll values sent by Forms. Both TrayUpdate overloads
 * follow the same three steps and need LinearContainer and QuickLinksContainer set beforehand.
 */
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AlmeTix.Shared.Messages;

namespace Next.Droid.Platform.Infrastructure
{
    public class QuickFilterTrayOnScrollListener : RecyclerView.OnScrollListener
    {
        public LinearLayout LinearContainer { get; set; }

        public AndroidX.RecyclerView.Widget.RecyclerView QuickLinksContainer { get; set; }



        public override void OnScrolled(AndroidX.RecyclerView.Widget.RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            TrayUpdate(recyclerView);
        }


        public void TrayUpdate(AndroidX.RecyclerView.Widget.RecyclerView searchResultsContainer)
        {
            if (searchResultsContainer ==  null)
            {
                return;
            }
            int ContentHeight = searchResultsContainer.ComputeVerticalScrollRange(); ;
            int offset = searchResultsContainer.ComputeVerticalScrollOffset();

            // Near the top the tray follows the offset. With quick links 100 px tall, an offset of
            // 40 gives a translation of 40.
            if (offset < QuickLinksContainer.Height)
            {
                LinearContainer.TranslationY = offset;
                return;
            }

            // The content left below the viewport is the range minus the offset minus the extent.
            // With range 2000, offset 1500 and extent 450 that leaves 50, which is under 100, so
            // the translation is 50 and it shrinks to 0 at the bottom.
            if (ContentHeight - (offset + searchResultsContainer.ComputeVerticalScrollExtent()) < QuickLinksContainer.Height)
            {
                LinearContainer.TranslationY = ContentHeight - (offset + searchResultsContainer.ComputeVerticalScrollExtent());
                return;
            }

            // Between those two ends the translation stays at the full quick links height.
            LinearContainer.TranslationY = QuickLinksContainer.Height;
        }


        /// <summary>
        /// Same idea as the overload above, but it uses the values from the Forms message, with
        /// the scroll delta in place of the visible extent.
        /// </summary>
        public void TrayUpdate(AndroidX.RecyclerView.Widget.RecyclerView searchResultsContainer, ProductListScrolledMessage scrolledMessageFromForms)
        {
            if (searchResultsContainer == null)
            {
                return;
            }
            // The message values are cast to int, which drops any fraction before the comparisons.
            int ContentHeight =(int)scrolledMessageFromForms.ContentHeight;
            int offset = (int) scrolledMessageFromForms.VerticalOffset;

            if (offset < QuickLinksContainer.Height)
            {
                LinearContainer.TranslationY = offset;
                return;
            }

            if (ContentHeight - (offset + scrolledMessageFromForms.VerticalDelta) < QuickLinksContainer.Height)
            {
                LinearContainer.TranslationY = (float)(ContentHeight - (offset + scrolledMessageFromForms.VerticalDelta));
                return;
            }

            LinearContainer.TranslationY = QuickLinksContainer.Height;
        }
    }
}
