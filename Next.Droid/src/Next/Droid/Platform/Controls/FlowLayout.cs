using System;
using Android.Content;
using Android.Util;
using Android.Views;
using AlmeTix.Shared.Models;

namespace Next.Droid.Platform.Controls
{
    /// <summary>
    /// Lays its chips out left to right and wraps onto a new row when the next chip does not fit
    /// the width.
    /// </summary>
    public class FlowLayout : ViewGroup
    {
        public FlowLayout(Context context) : base(context)
        {
        }

        public FlowLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int maxWidth = MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Unspecified
                ? int.MaxValue
                : MeasureSpec.GetSize(widthMeasureSpec) - PaddingLeft - PaddingRight;
            int x = 0, rowHeight = 0, height = 0, width = 0;

            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone) continue;

                MeasureChildWithMargins(child, widthMeasureSpec, 0, heightMeasureSpec, 0);
                var (childWidth, childHeight) = Size(child);
                if (x > 0 && x + childWidth > maxWidth)
                {
                    height += rowHeight;
                    x = rowHeight = 0;
                }

                x += childWidth;
                width = Math.Max(width, x);
                rowHeight = Math.Max(rowHeight, childHeight);
            }

            height += rowHeight;
            SetMeasuredDimension(ResolveSize(width + PaddingLeft + PaddingRight, widthMeasureSpec), ResolveSize(height + PaddingTop + PaddingBottom, heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int maxRight = r - l - PaddingRight;
            int x = PaddingLeft, y = PaddingTop, rowHeight = 0;

            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone) continue;

                var (childWidth, childHeight) = Size(child);
                if (x > PaddingLeft && x + childWidth > maxRight)
                {
                    y += rowHeight;
                    x = PaddingLeft;
                    rowHeight = 0;
                }

                var margins = child.LayoutParameters as MarginLayoutParams;
                int left = x + (margins?.LeftMargin ?? 0), top = y + (margins?.TopMargin ?? 0);
                child.Layout(left, top, left + child.MeasuredWidth, top + child.MeasuredHeight);
                x += childWidth;
                rowHeight = Math.Max(rowHeight, childHeight);
            }
        }

        /// <summary>
        /// Marks the colour chip of the given colour as selected and every other chip as not
        /// selected; colours match on their item number, as when the chips are made.
        /// </summary>
        public void DeselectAllExcept(CustomColor colour)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is ColourChip chip)
                {
                    chip.UpdateSelection(colour?.RawItemNumber != null && colour.RawItemNumber.Equals(chip.SelectedCustomColour?.RawItemNumber, StringComparison.OrdinalIgnoreCase));
                }
            }
        }

        private static (int Width, int Height) Size(View child)
        {
            var margins = child.LayoutParameters as MarginLayoutParams;
            return (child.MeasuredWidth + (margins?.LeftMargin + margins?.RightMargin ?? 0),
                child.MeasuredHeight + (margins?.TopMargin + margins?.BottomMargin ?? 0));
        }
    }
}
