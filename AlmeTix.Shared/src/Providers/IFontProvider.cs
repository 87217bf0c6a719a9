/*
 * Resolves font descriptors by weight and family. FontPaths maps each family name to a per-weight
 * array of path strings, and GetFont's fontFamily argument defaults to an empty string when
 * omitted.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;

namespace AlmeTix.Shared.Providers
{
    public interface IFontProvider
    {
        Dictionary<string, Dictionary<ValvaVexFontWeight, string[]>> FontPaths { get; }
        string DefaultFontFamily { get; }
        string CMSDefaultFontFamily { get; }

        FontDescriptor GetDefaultFont();
        FontDescriptor GetFont(ValvaVexFontWeight fontWeight, string fontFamily = "");
    }
}
