/*
 * View animation that shrinks a view's layout height linearly from its starting height to zero,
 * then sets it to Gone on the final frame. Collapse is the entry point, and it reads
 * MeasuredHeight, so the view must already have been measured.
 */
using System;
using Android.Animation;
using Android.Views;
using Android.Views.Animations;

namespace Next.Droid.Helpers
{
    public class CollapseAnimation : Animation
    {
        View v;
        int initialHeight;
        /// <summary>
        /// Tolerance used to treat the interpolated time as exactly 1.0 on the last frame.
        /// </summary>
        private readonly float epsilon = 0.0000000000001f;

        public CollapseAnimation(View v, int initialHeight)
        {
            this.v = v;
            this.initialHeight = initialHeight;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            base.ApplyTransformation(interpolatedTime, transformation);
            if (Math.Abs(interpolatedTime - 1) < epsilon)
            {
                v.Visibility = ViewStates.Gone;
            }
            else
            {
                // Example: with initialHeight 300 and interpolatedTime 0.25, the height becomes
                // 300 - 75 = 225.
                v.LayoutParameters.Height = initialHeight - (int)(initialHeight * interpolatedTime);
                v.RequestLayout();
            }
        }

        public static void Collapse(View v)
        {
            var initialHeight = v.MeasuredHeight;

            var a = new CollapseAnimation(v, initialHeight);
            // Duration in milliseconds equals the height in dips, e.g. 300 px at density 2.0 gives
            // 150 ms, so taller views take longer.
            a.Duration = (long)(int)(initialHeight / v.Context.Resources.DisplayMetrics.Density);
            v.StartAnimation(a);
        }
    }
}
