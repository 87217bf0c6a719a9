using Android.Content;
using Android.Util;
using Android.Views;

namespace Next.Droid.Widget
{
    /// <summary>
    /// Drawer layout for pages with sideways carousels: a swipe that starts over a child that can
    /// scroll horizontally goes to that child and does not drag the drawer.
    /// </summary>
    public class NextDrawerLayoutWithHorizontallScrolling : NextDrawerLayout
    {
        private bool _touchOnHorizontalScroller;

        public NextDrawerLayoutWithHorizontallScrolling(Context context) : base(context)
        {
        }

        public NextDrawerLayoutWithHorizontallScrolling(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // Decided once per gesture, on the first touch.
            if (ev.ActionMasked == MotionEventActions.Down)
            {
                _touchOnHorizontalScroller = HasHorizontalScrollerAt(this, ev.GetX(), ev.GetY());
            }

            return !_touchOnHorizontalScroller && base.OnInterceptTouchEvent(ev);
        }

        private static bool HasHorizontalScrollerAt(ViewGroup group, float x, float y)
        {
            for (int i = group.ChildCount - 1; i >= 0; i--)
            {
                var child = group.GetChildAt(i);
                if (child.Visibility != ViewStates.Visible || x < child.Left || x >= child.Right || y < child.Top || y >= child.Bottom)
                {
                    continue;
                }

                if (child.CanScrollHorizontally(-1) || child.CanScrollHorizontally(1))
                {
                    return true;
                }

                if (child is ViewGroup childGroup && HasHorizontalScrollerAt(childGroup, x - child.Left + child.ScrollX, y - child.Top + child.ScrollY))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
