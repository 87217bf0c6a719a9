/*
 * Slides the quick links bar up in step with the list's vertical scroll offset until that offset
 * passes orginalHeight.
 */
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AlmeTix.Shared.Messages;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace Next.Droid.Platform.Infrastructure
{
    public class QuickFilterOnScrollListener : RecyclerView.OnScrollListener
    {
        public LinearLayout QuickLinksContainer;


        public int orginalHeight = 0;


        public override void OnScrolled(AndroidX.RecyclerView.Widget.RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            int scrollY = recyclerView.ComputeVerticalScrollOffset();
            // Beyond orginalHeight the last translation is kept, so with the default of 0 only the
            // top position moves anything.
            if (scrollY <= orginalHeight)
            {

                QuickLinksContainer.TranslationY = -scrollY;
            }
        }
    }
}
