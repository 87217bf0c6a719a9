using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;

namespace Next.Droid
{
    /// <summary>
    /// Draws and measures the spanned text in one of the app's fonts: a weight of the brand font,
    /// or a font file from the app's assets.
    /// </summary>
    public class TypefaceSpanWithCustomFont : MetricAffectingSpan
    {
        private readonly Typeface _typeface;

        public TypefaceSpanWithCustomFont(ValvaVexFontWeight fontWeight)
        {
            _typeface = Ioc.Default.GetRequiredService<ITypefaceProvider>().GetTypeface(fontWeight);
        }

        public TypefaceSpanWithCustomFont(string fontPath, AssetManager assets)
        {
            _typeface = Typeface.CreateFromAsset(assets, fontPath);
        }

        public override void UpdateDrawState(TextPaint tp)
        {
            tp.SetTypeface(_typeface);
        }

        public override void UpdateMeasureState(TextPaint textPaint)
        {
            textPaint.SetTypeface(_typeface);
        }
    }
}
