using System;
using AndroidX.RecyclerView.Widget;
using Application = Android.App.Application;

namespace Next.Droid.Platform.Controls
{
    /// <summary>
    /// Raises TimeElapsedEvent after scrolling has been idle for the timeout, and raises threshold
    /// events when the scroll offset crosses thresholdY.
    /// </summary>
    public class TimeElapsedRecyclerViewOnScrollListener : RecyclerView.OnScrollListener
    {
        /// <summary>
        /// The timer is static, so every instance shares one timer and a new scroll on any list
        /// restarts it.
        /// </summary>
        private static System.Timers.Timer timer;

        private int timeout;
        private int thresholdY;
        private bool thresholdOut;
        private bool timerDisposed;

        public event TimeElapsedEventHandler TimeElapsedEvent;
        public delegate void TimeElapsedEventHandler(object sender, EventArgs e);

        public event ThresholdInEventHandler ThresholdInEvent;
        public delegate void ThresholdInEventHandler(object sender, EventArgs e);

        public event ThresholdOutEventHandler ThresholdOutEvent;
        public delegate void ThresholdOutEventHandler(object sender, EventArgs e);

        public TimeElapsedRecyclerViewOnScrollListener(LinearLayoutManager layoutManager, int timeout, int thresholdY = 0)
        {
            this.timeout = timeout;
            this.thresholdY = thresholdY;

            if (thresholdY > 0)
            {
                // Starts in the out state, so no ThresholdOutEvent fires before a scroll past the
                // threshold.
                this.thresholdOut = true;
            }
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            if (recyclerView != null)
            {
                bool interact = true;

                try
                {
                    base.OnScrolled(recyclerView, dx, dy);

                    int pos = recyclerView.ComputeVerticalScrollOffset();

                    if (thresholdY > 0)
                    {
                        // The in event fires on every scroll past the threshold, so the idle timer
                        // restarts and a button it hid shows again; thresholdOut is cleared there and
                        // set on the way back, so the out event fires once per return above it.
                        if (pos >= thresholdY)
                        {
                            thresholdOut = false;
                            // Invoke with no subscriber throws NullReferenceException, which the
                            // catch below absorbs, so interact stays true.
                            ThresholdInEvent.Invoke(this, null);
                        }
                        else if (pos < thresholdY && !thresholdOut)
                        {
                            thresholdOut = true;
                            ThresholdOutEvent.Invoke(this, null);
                            interact = false;
                        }
                        else if (dy< thresholdY)
                        {
                            interact = false;
                        }
                    }
                }
                catch (Exception ex) when (ex is ObjectDisposedException || ex is NullReferenceException)
                {
                    // Probably due to an switch of activities, balls up this line of intereaction
                }

                // Every qualifying scroll restarts the countdown, so the elapsed event fires only
                // after a pause of the full timeout.
                if (interact)
                {
                    try
                    {
                        if (timer == null || timerDisposed)
                        {
                            timerDisposed = false;
                            timer = new System.Timers.Timer(timeout);
                            timer.Elapsed += TimerElapsed;
                            timer.Disposed += TimerDisposed;
                            timer?.Start();
                        }
                        else
                        {
                            timer?.Stop();
                            timer?.Start();
                        }
                    }
                    catch (Exception ex) when (ex is ObjectDisposedException || ex is NullReferenceException)
                    {
                        // Probably due to an switch of activities, balls up this line of intereaction
                        timer = null;
                    }
                }
                else
                {
                    // Disposes the timer before dropping the reference, so a running timer cannot fire.
                    timer?.Dispose();
                    timer = null;
                }
            }
        }

        private void TimerDisposed(object sender, EventArgs e)
        {
            timerDisposed = true;
        }

        /// <summary>
        /// This runs on a thread-pool thread, not the UI thread, so subscribers must marshal any
        /// view work themselves.
        /// </summary>
        private void TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            timer?.Dispose();
            timer = null;
            if (TimeElapsedEvent != null)
            {
                TimeElapsedEvent.Invoke(this, null);
            }
        }
    }
}
