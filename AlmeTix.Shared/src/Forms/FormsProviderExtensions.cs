/*
 * Adds font resources for one weight to a Xamarin.Forms ResourceDictionary, each stored as an
 * OnPlatform<string>. On Android the value resolves to "path#family" and on iOS to the PostScript
 * name. Both methods return the same dictionary so calls can be chained. ResourceDictionary.Add
 * rejects a key that is already present, so each weight or family pair can be registered only once
 * per dictionary.
 */
using System;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers;
using Xamarin.Forms;

namespace AlmeTix.Shared.Forms
{
    public static class FormsProviderExtensions
    {
        public static ResourceDictionary AddFont(this ResourceDictionary resources, IFontProvider fontProvider, ValvaVexFontWeight fontWeight)
        {
            // An empty family asks the provider for its default font, and the result is stored
            // under a key built only from the weight, e.g. Bold gives "FontBold".
            var font = fontProvider.GetFont(fontWeight, "");

            var fontResourceName = $"Font{fontWeight}";
            var fontPlatformProperty = new OnPlatform<string>()
            {
                Platforms =
                {
                    new On { Platform = new[] { "Android" }, Value = $"{font.FontPath}#{font.FontFamilyName}" },
                    new On { Platform = new[] { "iOS" }, Value = font.FontPostScriptName },
                }
            };
            resources.Add(fontResourceName, fontPlatformProperty);

            return resources;
        }

        public static ResourceDictionary AddAdditionalFontFamily(this ResourceDictionary resources, IFontProvider fontProvider,
            ValvaVexFontWeight fontWeight, string fontFamily)
        {
            var font = fontProvider.GetFont(fontWeight, fontFamily);

            // When the provider has no font for this family and weight, nothing is added and the
            // dictionary comes back unchanged.
            if (font != null)
            {
                // The key combines family and weight, e.g. "Serif" with Bold gives "SerifBold".
                var fontResourceName = $"{fontFamily}{fontWeight}";
                var fontPlatformProperty = new OnPlatform<string>()
                {
                    Platforms =
                    {
                        new On { Platform = new[] { "Android" }, Value = $"{font.FontPath}#{font.FontFamilyName}" },
                        new On { Platform = new[] { "iOS" }, Value = font.FontPostScriptName },
                    }
                };
                resources.Add(fontResourceName, fontPlatformProperty);
                
                // When the family matches the provider's CMS default, ignoring case, the same
                // OnPlatform instance is also registered as "CMSFont{weight}", so both keys
                // resolve to one object.
                if (fontFamily.Equals(fontProvider.CMSDefaultFontFamily, StringComparison.OrdinalIgnoreCase))
                {
                    var defaultResourceName = $"CMSFont{fontWeight}";
                    resources.Add(defaultResourceName, fontPlatformProperty);
                }
            }

            return resources;
        }
    }
}
