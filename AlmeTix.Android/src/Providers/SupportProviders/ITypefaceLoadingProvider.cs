using Android.Graphics;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public interface ITypefaceLoadingProvider
    {
        /// <summary>
        /// The typeface of the font file at the given assets path.
        /// </summary>
        Typeface GetFont(string typefacePath);
    }
}
