using System.Collections.Generic;
using System.IO;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;

namespace AlmeTix.Shared.Providers
{
    /// <summary>
    /// The app's font: Azo Sans, from the font files the Android code loads (Fonts/AzoSans-*.otf).
    /// Weights without a file of their own use the nearest face that has one. The same family
    /// serves CMS content.
    /// </summary>
    public class FontProvider : IFontProvider
    {
        private const string AzoSans = "AzoSans";

        private static string[] Face(string style) => new[] { $"Fonts/{AzoSans}-{style}.otf" };

        public Dictionary<string, Dictionary<ValvaVexFontWeight, string[]>> FontPaths { get; } =
            new Dictionary<string, Dictionary<ValvaVexFontWeight, string[]>>
            {
                [AzoSans] = new Dictionary<ValvaVexFontWeight, string[]>
                {
                    [ValvaVexFontWeight.Regular] = Face("Regular"),
                    [ValvaVexFontWeight.RegularItalic] = Face("Regular"),
                    [ValvaVexFontWeight.Thin] = Face("Thin"),
                    [ValvaVexFontWeight.ThinItalic] = Face("ThinItalic"),
                    [ValvaVexFontWeight.Light] = Face("Light"),
                    [ValvaVexFontWeight.LightItalic] = Face("LightItalic"),
                    [ValvaVexFontWeight.Medium] = Face("Medium"),
                    [ValvaVexFontWeight.MediumItalic] = Face("Medium"),
                    [ValvaVexFontWeight.Bold] = Face("Bold"),
                    [ValvaVexFontWeight.BoldItalic] = Face("Bold"),
                    [ValvaVexFontWeight.Black] = Face("Bold"),
                    [ValvaVexFontWeight.BlackItalic] = Face("Bold"),
                    [ValvaVexFontWeight.CompressedMedium] = Face("Medium"),
                    [ValvaVexFontWeight.Normal] = Face("Regular"),
                    [ValvaVexFontWeight.Heading1] = Face("Medium"),
                }
            };

        public string DefaultFontFamily => AzoSans;

        public string CMSDefaultFontFamily => AzoSans;

        public FontDescriptor GetDefaultFont() => GetFont(ValvaVexFontWeight.Regular);

        /// <summary>
        /// An empty family means the default one. A family or weight the provider does not have
        /// gives null.
        /// </summary>
        public FontDescriptor GetFont(ValvaVexFontWeight fontWeight, string fontFamily = "")
        {
            var family = string.IsNullOrEmpty(fontFamily) ? DefaultFontFamily : fontFamily;
            if (!FontPaths.TryGetValue(family, out var weights) || !weights.TryGetValue(fontWeight, out var paths))
            {
                return null;
            }

            return new FontDescriptor(paths[0], Path.GetFileNameWithoutExtension(paths[0]), family);
        }
    }
}
