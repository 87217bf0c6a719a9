/*
 * Animates a view's alpha through a set of keyframes with a ValueAnimator. The view becomes
 * Visible when the animator starts, its alpha follows each frame, and it is set to Gone when the
 * animation ends.
 */
using System;
using Android.Animation;
using Android.Views;
using Android.Views.Animations;

namespace Next.Droid.Helpers
{
    public class PopupAnimationHelper : Animation
    {
        /// <summary>
        /// values are alpha keyframes; for example {0, 1, 0} fades in and back out over duration
        /// ms, starting after delay ms.
        /// </summary>
        public static void PopupAnimation(float[] values, View view, long duration, long delay)
        {
            var animation = ValueAnimator.OfFloat(values);
            animation.SetDuration(duration);
            animation.StartDelay = delay;
            animation.AnimationStart += delegate (Object sender, EventArgs e)
            {
                view.Visibility = ViewStates.Visible;
            };
            animation.Update += delegate (Object sender, ValueAnimator.AnimatorUpdateEventArgs e)
            {
                view.Alpha = (float)(e.Animation.AnimatedValue);
            };
            animation.AnimationEnd += delegate (Object sender, EventArgs e)
            {
                view.Visibility = ViewStates.Gone;
            };
            animation.Start();
        }
    }
}
