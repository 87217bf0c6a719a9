/*
 * Clears and then re-requests accessibility focus on the view, so focus is set afresh even if the
 * view already held it.
 */
using Android.Views;
using Android.Views.Accessibility;

namespace AlmeTix.Android.Extensions
{
    public static class ViewExtensions
    {
        public static void AccessibilityRefocusView(this View view)
        {
            view.PerformAccessibilityAction(Action.ClearAccessibilityFocus, null);
            view.PerformAccessibilityAction(Action.AccessibilityFocus, null);
        }
    }
}
