/*
 * Maps text alignment to the CSS values start, end or center, with start as the fallback, and
 * gives "rtl" only when the selected language is right-to-left, otherwise "ltr".
 */
using AlmeTix.Shared.Providers;
using Xamarin.Forms;

namespace AlmeTix.Shared.Extensions
{
    public static class TextDirectionExtensions
    {
        private const string End = "end";
        private const string Start = "start";
        private const string Center = "center";

        public static string GetHtmlTextAlignment(this TextAlignment textAlignment) =>
            textAlignment switch
            {
                TextAlignment.Start => Start,
                TextAlignment.End => End,
                TextAlignment.Center => Center,
                _ => Start
            };

        public static string GetHtmlDirection(this IClientSession clientSession)
            => clientSession.Country?.SelectedLanguage is { IsRightToLeft: true } ? "rtl" : "ltr";
    }
}
