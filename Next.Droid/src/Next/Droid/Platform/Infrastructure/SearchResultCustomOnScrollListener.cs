/*
 * Re-raises each RecyclerView scroll as OnScrollEvent, with the RecyclerView as sender and the
 * deltas in OnScrollEventArgs.
 */
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace Next.Droid.Platform.Infrastructure
{
    public class SearchResultCustomOnScrollListener : RecyclerView.OnScrollListener
    {
        public event EventHandler<OnScrollEventArgs> OnScrollEvent;

        public override void OnScrolled(AndroidX.RecyclerView.Widget.RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            // The event is invoked without a null check, so a handler must be subscribed before
            // scrolling starts.
            OnScrollEvent.Invoke(recyclerView, new OnScrollEventArgs(dx, dy));
        }
    }
}
