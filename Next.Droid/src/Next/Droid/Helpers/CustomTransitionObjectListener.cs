/*
 * Tracks whether an AndroidX transition is currently running. IsTransitioning is set true when a
 * transition starts and false when it ends, so callers can poll it before starting work that would
 * clash.
 */
using AndroidX.Transitions;

namespace Next.Droid.Helpers
{
    public class CustomTransitionObjectListener : TransitionListenerAdapter
    {
        public bool IsTransitioning { get; private set; }

        public override void OnTransitionStart(Transition transition)
        {
            IsTransitioning = true;
            base.OnTransitionStart(transition);
        }

        public override void OnTransitionEnd(Transition transition)
        {
            base.OnTransitionEnd(transition);
            IsTransitioning = false;
        }

        public override void OnTransitionCancel(Transition transition)
        {
            base.OnTransitionCancel(transition);
        }
    }
}
