using System;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using Android.Util;
using Android.Content.PM;
using Android.App;

namespace Next.Droid.Platform.Controls
{
    /// <summary>
    /// Runs on every layout pass. Each minimum-width change triggers another pass, so the shrinking
    /// below repeats until both views line up or the floor is reached.
    /// </summary>
    public class SpecialPriceTextViewLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private bool ranOnce = false;

        public TextView ItemTitleTextView { get; set; }
        public TextView SpecialPriceTextView { get; set; }
        public Activity Activity { get; set;}
        public global::Android.Content.Res.Resources Resources { get; set; }

        public void OnGlobalLayout()
        {
			//use the shorter side of the display as the 'default' (portrait) screen width
			Point displaySize = new Point();
			Activity.WindowManager.DefaultDisplay.GetSize(displaySize);
			displaySize.X = Math.Min(displaySize.X, displaySize.Y);

            int[] stPos = new int[2];
            int[] itPos = new int[2];
			SpecialPriceTextView.GetLocationOnScreen(stPos);
			ItemTitleTextView.GetLocationOnScreen(itPos);

            //if the top of each view is at the same level, there is enough room to push the sp selling price further away from the name
            SpecialPriceTextView.Gravity = (stPos[1] == itPos[1]) ? GravityFlags.Right : GravityFlags.Left;

            //while the views are not at the same level, keep shrinking the special price text view until they fit side by side
            if (stPos[1] != itPos[1] && SpecialPriceTextView.MinimumWidth >= 100)
            {
                // Steps of 5 px continue only while the minimum is 100 or more, so it never drops
                // below 95.
                SpecialPriceTextView.SetMinimumWidth(SpecialPriceTextView.MinimumWidth - 5);
                ranOnce = true;
                return;
            }

            // Once any pass has shrunk the view or set the start width, this never runs again, so
            // later passes don't undo the shrinking.
            if(!ranOnce)
            {
				// start with half the 'default' screen width, less a small margin
				int x = (displaySize.X / 2) - (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Resources.DisplayMetrics);

				SpecialPriceTextView.SetMinimumWidth(x);
                ranOnce = true;
            }
        }
    }
}
