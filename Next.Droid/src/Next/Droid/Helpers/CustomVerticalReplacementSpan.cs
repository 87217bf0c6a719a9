using System;
using Android.Graphics;
using Android.Widget;
using Android.Text.Style;
using Android.Text;

namespace Next.Droid.Helpers
{
    /// <summary>
    /// Draws the spanned characters (e.g. the currency symbol on prices) shifted vertically
    /// relative to the given font size.
    /// </summary>
    public class CustomVerticalReplacementSpan : ReplacementSpan
    {
        private float fontSize;
        public CustomVerticalReplacementSpan(float fontSize)
        {
            this.fontSize = fontSize;
        }

        public override void Draw(Canvas canvas, Java.Lang.ICharSequence text, int start, int end, float x, int top, int y, int bottom, Paint paint)
        {
            // The baseline is top + fontSize * 0.75 and ignores the y baseline Android passes
            // in; with top 0 and fontSize 20 the text is drawn at 15.
            canvas.DrawText(text, start, end, x, top + fontSize * 0.75f, paint);
        }

        public override int GetSize(Paint paint, Java.Lang.ICharSequence text, int start, int end, Paint.FontMetricsInt fm)
        {
            // The width is the measured text rounded to whole pixels and fm is left untouched, so
            // the span does not change line height.
            return (int)Math.Round(paint.MeasureText(text, start, end));
        }
    }
}
