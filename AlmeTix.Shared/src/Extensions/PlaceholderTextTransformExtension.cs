/*
 * Applies a TextTransform with current-culture casing; None, Default and null text pass through
 * unchanged.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Extensions
{
    public static class PlaceholderTextTransformExtension
    {
        public static string Transform(this string text, TextTransform transform) =>
            transform switch
            {
                TextTransform.Lowercase => text?.ToLower(),
                TextTransform.Uppercase => text?.ToUpper(),
                _ => text
            };
    }
}
