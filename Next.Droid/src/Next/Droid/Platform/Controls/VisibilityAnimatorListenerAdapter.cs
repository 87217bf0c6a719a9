/*
 * Animator listener that applies a visibility at the right end of an animation. Visible is set
 * when the animation starts, so the view can be seen animating in, and Gone is set when it ends,
 * so the view stays visible while animating out. Any other state is never applied.
 */
using Android.Animation;
using Android.Views;

namespace Next.Droid.Platform.Controls
{
    public class VisibilityAnimatorListenerAdapter : AnimatorListenerAdapter
    {

        private View view;
        private ViewStates viewState;

        public VisibilityAnimatorListenerAdapter(View view, ViewStates viewState)
        {
            this.view = view;
            this.viewState = viewState;
        }

        public override void OnAnimationStart(Animator animation)
        {
            if (viewState == ViewStates.Visible)
            {
                view.Visibility = viewState;
            }
        }

        public override void OnAnimationEnd(Animator animation)
        {
            if (viewState == ViewStates.Gone)
            {
                view.Visibility = viewState;
            }
        }

    }

}
