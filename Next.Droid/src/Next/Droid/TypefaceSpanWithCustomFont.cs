using Android.Content.Res;
using Android.Graphics;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Renderers;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;

namespace Next.Droid
{
    /// <summary>
    /// Draws and measures the spanned text in one of the app's fonts: a weight of the brand font,
    /// or a font file from the app's assets.
    /// </summary>
    public class TypefaceSpanWithCustomFont : CustomTypefaceSpan
    {
        public TypefaceSpanWithCustomFont(ValvaVexFontWeight fontWeight)
            : base(Ioc.Default.GetRequiredService<ITypefaceProvider>().GetTypeface(fontWeight))
        {
        }

        public TypefaceSpanWithCustomFont(string fontPath, AssetManager assets)
            : base(Typeface.CreateFromAsset(assets, fontPath))
        {
        }
    }
}
