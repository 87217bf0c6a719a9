/*
 * A TextView that draws its text turned a quarter turn, reading top to bottom when topDown is set
 * and bottom to top otherwise.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Widget;

namespace AlmeTix.Android.Controls
{
    public class VerticalTextView : TextView
    {
        private readonly bool _topDown;

        public VerticalTextView(Context context, bool topDown)
            : base(context)
        {
            _topDown = topDown;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Measures as unrotated text with the width and height specs swapped, then swaps the
            // result back; text 200 wide and 50 tall reports 50 by 200.
            base.OnMeasure(heightMeasureSpec, widthMeasureSpec);
            SetMeasuredDimension(MeasuredHeight, MeasuredWidth);
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (Layout == null)
            {
                return;
            }

            TextPaint textPaint = Paint;
            textPaint.Color = new Color(CurrentTextColor);
            textPaint.DrawableState = GetDrawableState();

            canvas.Save();

            if (_topDown)
            {
                // Moving the origin to the right edge before a 90° turn keeps the text inside the
                // view; the other branch does the same from the bottom edge with −90°.
                canvas.Translate(Width, 0);
                canvas.Rotate(90);
            }
            else
            {
                canvas.Translate(0, Height);
                canvas.Rotate(-90);
            }

            // Padding is applied after the rotation, in the text's own frame.
            canvas.Translate(CompoundPaddingLeft, CompoundPaddingTop);
            Layout.Draw(canvas);
            canvas.Restore();
        }
    }
}
