using System;
using Android.Views;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;

namespace Next.Droid.Adapters.IntelligentRecommendation
{
    /// <summary>
    /// Turns touches on a recommendation tile into drawer state messages and, for a short press, a
    /// click.
    /// </summary>
    public class IntelliTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        long startClickTime;

        /// <summary>
        /// Returns true for every event, so the view's own click handling never runs; clicks come
        /// only from the Up case.
        /// </summary>
        public bool OnTouch(View recyclerView, MotionEvent motionEvent)
        {
            var action = motionEvent.Action;
            switch (action)
            {
                // downward press down motion
                case MotionEventActions.Down:
                    // Uses wall-clock time from Calendar.
                    startClickTime = Java.Util.Calendar.Instance.TimeInMillis;
                    break;
                // the finger comes up
                case MotionEventActions.Up:
                    // Up and Cancel publish false; Move publishes true while the finger drags.
                    MessageHub.Current.PublishAsync(new DrawerLayoutState(false));
                    // A press shorter than 1000 ms counts as a tap. Down at t and up at t+400
                    // clicks; up at t+1200 does not.
                    long currentTime = Java.Util.Calendar.Instance.TimeInMillis;
                    // if the DURATION between CLICK MOVE (this should but refer to IMAGE TOUCH) is less than 1000 ms this is a click
                    if (currentTime - startClickTime < 1000)
                        recyclerView.CallOnClick(); // IMAGE TOUCH
                    break;
                // when the action is cancelled
                case MotionEventActions.Cancel:
                    MessageHub.Current.PublishAsync(new DrawerLayoutState(false));
                    break;
                // movement of the finger when it is down like a scroll between 1st and 2nd item
                case MotionEventActions.Move:
                    MessageHub.Current.PublishAsync(new DrawerLayoutState(true));
                    break;
                default:
                    Console.WriteLine($"ACTION: {action}");
                    break;
            }

            return true;
        }
    }
}
