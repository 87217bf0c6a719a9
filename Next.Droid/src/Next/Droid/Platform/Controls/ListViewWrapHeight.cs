/*
 * List view that always measures at the full height of its rows, whatever height its parent
 * offers.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Next.Droid.Platform.Controls
{
    public class ListViewWrapHeight : ListView
    {
        public ListViewWrapHeight(Context context) : base(context)
        {
        }

        public ListViewWrapHeight(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ListViewWrapHeight(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        {
        }

        public ListViewWrapHeight(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
            context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ListViewWrapHeight(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Shifting by 2 gives the largest size that fits beside the mode bits of a measure
            // spec; AT_MOST with that size lets ListView measure every row and use their total.
            // The incoming height spec is ignored.
            var expandSpec = MeasureSpec.MakeMeasureSpec(int.MaxValue >> 2, MeasureSpecMode.AtMost);
            base.OnMeasure(widthMeasureSpec, expandSpec);
        }
    }
}
