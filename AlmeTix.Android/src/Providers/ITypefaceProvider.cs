using Android.Graphics;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Android.Providers
{
    /// <summary>
    /// The app's typefaces by weight or by font path.
    /// </summary>
    public interface ITypefaceProvider
    {
        Typeface GetTypeface(ValvaVexFontWeight fontWeight);

        Typeface GetTypeface(string typefacePath);

        Typeface BoldTypeface();

        Typeface LightTypeface();

        Typeface LightItalicTypeface();

        Typeface MediumTypeface();

        Typeface RegularTypeface();

        Typeface ThinTypeface();

        Typeface ThinItalicTypeface();
    }
}
