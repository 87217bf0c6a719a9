/*
 * Resolves Android typefaces for font weights: the injected font provider maps each weight to a
 * font path, and the injected typeface loader loads that path. A path-based lookup maps the known
 * font file names back to weight-specific methods, so the path passed in only picks the weight and
 * the loaded file comes from the font provider. Both services are fetched from the default
 * container when an instance is constructed, so they must be registered beforehand.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers;
using Typeface = Android.Graphics.Typeface;

namespace Next.Droid.Providers
{
    [Obsolete("To be replaced by use of styles and style applicators.")]
    public class TypefaceProvider : ITypefaceProvider
    {
        /// <summary>
        /// These asset paths serve only as switch keys in GetTypeface(string); the file actually
        /// loaded for each weight comes from the font provider.
        /// </summary>
        private const string DefaultTypefaceName = "Fonts/AzoSans-Regular.otf";
        private const string BoldTypefaceName = "Fonts/AzoSans-Bold.otf";
        private const string ThinTypefaceName = "Fonts/AzoSans-Thin.otf";
        private const string ThinItalicTypefaceName = "Fonts/AzoSans-ThinItalic.otf";
        private const string LightTypefaceName = "Fonts/AzoSans-Light.otf";
        private const string LightItalicTypefaceName = "Fonts/AzoSans-LightItalic.otf";
        private const string MediumTypefaceName = "Fonts/AzoSans-Medium.otf";

        /// <summary>
        /// Field initializers run at construction, and GetRequiredService throws if the service is
        /// not registered.
        /// </summary>
        private readonly ITypefaceLoadingProvider _typefaceLoader =
            Ioc.Default.GetRequiredService<ITypefaceLoadingProvider>();

        private readonly IFontProvider _fontProvider =
            Ioc.Default.GetRequiredService<IFontProvider>();

        public TypefaceProvider() { }

        /// <summary>
        /// Takes the same route as the named weight methods, loading whatever path the font
        /// provider gives for the weight.
        /// </summary>
        public Android.Graphics.Typeface GetTypeface(ValvaVexFontWeight fontWeight)
        {
            return _typefaceLoader.GetFont(GetFontPath(fontWeight));
        }

        /// <summary>
        /// Any path that matches none of the constants, including null, falls to the default label
        /// and yields the regular weight.
        /// </summary>
        public Android.Graphics.Typeface GetTypeface(string typefacePath)
        {
            switch (typefacePath)
            {
                case BoldTypefaceName:
                    return BoldTypeface();

                case ThinTypefaceName:
                    return ThinTypeface();

                case ThinItalicTypefaceName:
                    return ThinItalicTypeface();

                case LightTypefaceName:
                    return LightTypeface();

                case LightItalicTypefaceName:
                    return LightItalicTypeface();

                case MediumTypefaceName:
                    return MediumTypeface();

                default:
                case DefaultTypefaceName:
                    return RegularTypeface();
            }
        }

        /// <summary>
        /// Passes an empty string as the second argument; only the FontPath of the returned font is
        /// used.
        /// </summary>
        private string GetFontPath(ValvaVexFontWeight fontWeight)
            => _fontProvider.GetFont(fontWeight, "").FontPath;

        public Android.Graphics.Typeface BoldTypeface() =>
            _typefaceLoader.GetFont(GetFontPath(ValvaVexFontWeight.Bold));

        public Android.Graphics.Typeface LightTypeface() =>
            _typefaceLoader.GetFont(GetFontPath(ValvaVexFontWeight.Light));

        public Android.Graphics.Typeface LightItalicTypeface() =>
            _typefaceLoader.GetFont(GetFontPath(ValvaVexFontWeight.LightItalic));

        public Android.Graphics.Typeface MediumTypeface() =>
            _typefaceLoader.GetFont(GetFontPath(ValvaVexFontWeight.Medium));

        public Android.Graphics.Typeface RegularTypeface() =>
            _typefaceLoader.GetFont(GetFontPath(ValvaVexFontWeight.Regular));

        public Android.Graphics.Typeface ThinTypeface() =>
            _typefaceLoader.GetFont(GetFontPath(ValvaVexFontWeight.Thin));

        public Android.Graphics.Typeface ThinItalicTypeface() =>
            _typefaceLoader.GetFont(GetFontPath(ValvaVexFontWeight.ThinItalic));
    }
}
