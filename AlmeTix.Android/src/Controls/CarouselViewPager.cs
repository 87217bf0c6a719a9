/*
 * ViewPager whose swiping can be switched off: while IsEnabled is false it neither intercepts nor
 * handles touches, which leaves them to child and parent views, and pages can still change from
 * code.
 */
using Android.Content;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace AlmeTix.Android.Controls
{
    public class CarouselViewPager : ViewPager
    {
        public CarouselViewPager(Context context) : base(context)
        {
        }

        /// <summary>
        /// Starts false, so swiping stays off until a caller turns it on.
        /// </summary>
        public bool IsEnabled { get; set; } = false;

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (!IsEnabled) { return false; }

            return base.OnTouchEvent(e);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (!IsEnabled) { return false; }

            return base.OnInterceptTouchEvent(ev);
        }
    }
}
