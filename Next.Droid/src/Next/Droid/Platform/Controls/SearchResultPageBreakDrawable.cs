/*
 * Draws the page-break label shown between search result pages: a line across the middle of its
 * bounds, a white rectangle that hides the line behind the text, then the text centred on top. The
 * two-argument constructor takes its colours from colour resources; the other constructor takes
 * them from the caller. A single Paint is reused, and each step resets its colour and stroke
 * width, so the three drawing steps depend on their order. Sizes in dp are converted to pixels
 * through the IoC converter on every Draw call.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;

namespace Next.Droid.Platform.Controls
{
    public class SearchResultPageBreakDrawable : Drawable
    {
        private Context context;
        private string breakText;
        private Paint paint;
        private Color textColor;
        private Color divideColor;

        public SearchResultPageBreakDrawable(Context context, string breakText, Color textColor, Color divideColor)
        {
            this.context = context;
            this.breakText = breakText;
            paint = new Paint();
            this.textColor = textColor;
            this.divideColor = divideColor;
        }

        public SearchResultPageBreakDrawable(Context context, string breakText)
        {
            divideColor = new Color(ContextCompat.GetColor(context, Next.Droid.Resource.Color.search_results_colour_divider));
            textColor = new Color(ContextCompat.GetColor(context, Next.Droid.Resource.Color.search_results_colour_selected));

            this.context = context;
            this.breakText = breakText;
            paint = new Paint();
        }

        /// <summary>
        /// Reports the drawable as translucent, so views behind it are still drawn.
        /// </summary>
        public override int Opacity => (int)Format.Translucent;

        public override void Draw(Canvas canvas)
        {
            IPixelDipConverterProvider pixelDipConverterProvider = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();

            int breakTextHeightOffsetPx = pixelDipConverterProvider.GetPixelFromDips(10);
            int textCenterOffsetPx = pixelDipConverterProvider.GetPixelFromDips(5);
            Paint.FontMetrics fontMetrics = new Paint.FontMetrics();

            //text size
            paint.TextSize = pixelDipConverterProvider.GetPixelFromDips(14);
            paint.GetFontMetrics(fontMetrics);

            //line divider
            paint.Color = divideColor;
            paint.StrokeWidth = pixelDipConverterProvider.GetPixelFromDips(1);
            // The divider line runs the full width at the vertical midpoint of the bounds.
            canvas.DrawLine(Bounds.Left, Bounds.Top + (Bounds.Height() / 2), Bounds.Right, Bounds.Top + (Bounds.Height() / 2), paint);

            //Replace the line with a rectangle
            paint.Color = Color.White;
            paint.StrokeWidth = 0;
            // The white rectangle spans the text width plus breakTextHeightOffsetPx on each side,
            // for the full height of the bounds. With Left 0, width 1000, text 200 and offset 30,
            // it covers 370 to 630, so the line shows only outside the label.
            canvas.DrawRect(Bounds.Left + (Bounds.Width() / 2 - paint.MeasureText(breakText) / 2) - breakTextHeightOffsetPx, Bounds.Top, Bounds.Right - (Bounds.Width() / 2 - paint.MeasureText(breakText) / 2 - breakTextHeightOffsetPx), Bounds.Bottom, paint);

            //the text
            paint.Color = textColor;
            paint.StrokeWidth = 0;
            // The text starts half its measured width left of centre. Its baseline sits 5dp below
            // the midline, which roughly centres 14dp text vertically.
            canvas.DrawText(breakText, Bounds.Left + ((Bounds.Width() / 2) - (paint.MeasureText(breakText) / 2)), Bounds.Top + ((Bounds.Height() / 2) + textCenterOffsetPx), paint);
        }

        public override void SetAlpha(int alpha)
        {
            paint.Alpha = alpha;
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
            paint.SetColorFilter(colorFilter);
        }
    }
}
