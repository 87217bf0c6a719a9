using Android.Widget;
using AndroidX.Transitions;

namespace AlmeTix.Android.Helpers
{
    public class TransitionListener : TransitionListenerAdapter
    {
        private readonly ImageView _transitionFrom;

        public TransitionListener(ImageView transitionFrom)
        {
            _transitionFrom = transitionFrom;
        }

        public override void OnTransitionEnd(Transition transition)
        {
            // Transitioning images have a rendering bug which results in
            // a Z-fighting effect after the transition completes and consequently
            // the forced invalidation is necessary.
            _transitionFrom?.PostInvalidate();
            // The redraw is posted before the base call, so it happens on a later frame after the
            // transition ends.
            base.OnTransitionEnd(transition);
        }
    }
}
