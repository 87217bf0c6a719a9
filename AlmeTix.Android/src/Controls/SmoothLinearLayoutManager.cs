/*
 * Linear layout manager whose smooth scrolls run at an adjustable speed. SmoothScrollToPosition
 * reuses one SmootherLinearSmoothScroller and sets its target on each call. The scroller takes its
 * direction from the layout manager and its pace from the milliseconds-per-inch value given at
 * construction.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using AndroidX.RecyclerView.Widget;

namespace AlmeTix.Android.Controls
{
    public class SmoothLinearLayoutManager : LinearLayoutManager
    {
        Context _context;
        private SmootherLinearSmoothScroller smoothScroller;

        public float MilliSecondsPerInch { get; set; }

        /// <summary>
        /// speed is in milliseconds per inch of scrolling; higher values scroll slower, and the
        /// default is 150.
        /// </summary>
        public SmoothLinearLayoutManager(Context context, int orientation, bool reverseLayout, float speed = 150f) : base(context, orientation, reverseLayout)
        {
            _context = context;
            MilliSecondsPerInch = speed;
            smoothScroller = new SmootherLinearSmoothScroller(_context, this, MilliSecondsPerInch);
        }

        public override void SmoothScrollToPosition(RecyclerView recyclerView, RecyclerView.State state, int position)
        {
            // The same scroller instance gets a new target and is started again on every call.
            smoothScroller.TargetPosition = position;
            StartSmoothScroll(smoothScroller);
        }
    }


    public class SmootherLinearSmoothScroller : LinearSmoothScroller
    {
        LinearLayoutManager _layout;
        float MILLISECONDS_PER_INCH = 210f;

        public SmootherLinearSmoothScroller(Context context, LinearLayoutManager layout, float millisecondsPerInch) : base(context)
        {
            _layout = layout;
            MILLISECONDS_PER_INCH = millisecondsPerInch;
        }

        /// <summary>
        /// Direction comes from the layout manager, which takes its orientation and reverse layout
        /// into account.
        /// </summary>
        public override PointF ComputeScrollVectorForPosition(int targetPosition)
            => _layout.ComputeScrollVectorForPosition(targetPosition);

        /// <summary>
        /// Gives milliseconds per pixel. For example, 150 ms per inch at 420 dpi gives about 0.36
        /// ms, so a 1000 px scroll takes roughly 360 ms.
        /// </summary>
        protected override float CalculateSpeedPerPixel(DisplayMetrics displayMetrics) => MILLISECONDS_PER_INCH / (int)displayMetrics.DensityDpi;
    }
}
