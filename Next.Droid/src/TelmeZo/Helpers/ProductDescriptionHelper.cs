using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;

namespace TelmeZo.Helpers
{
    public interface IProductDescriptionHelper
    {
        /// <summary>
        /// A whole HTML page for the description web view, laid out right to left when asked.
        /// </summary>
        string GenerateProductDescriptionInHtml(ProductStyle activeStyle, SubStyle activeSubStyle, CustomColor customColor, bool isTablet, bool isRightToLeft);
    }

    /// <summary>
    /// Builds the product page's description page: the colour's description (or the style's),
    /// then fit and range, measurements, composition, washing and care instructions, country of
    /// origin, the information list and terms, each under its translated heading and left out
    /// when empty. Style text may hold markup and goes in as it is.
    /// </summary>
    public class ProductDescriptionHelper : IProductDescriptionHelper
    {
        private readonly ITranslationProvider _translationProvider;

        public ProductDescriptionHelper(ITranslationProvider translationProvider)
        {
            _translationProvider = translationProvider;
        }

        public string GenerateProductDescriptionInHtml(ProductStyle activeStyle, SubStyle activeSubStyle, CustomColor customColor, bool isTablet, bool isRightToLeft)
        {
            var body = new StringBuilder();
            Section(body, null, customColor?.SearchDescription ?? activeStyle?.Description);
            Section(body, "Fit", activeSubStyle?.Fit);
            Section(body, "Range", activeSubStyle?.Range);
            Section(body, "Measurements", activeStyle?.Measurements);
            Section(body, "Composition", activeStyle?.Composition);
            Section(body, "Washing Instructions", activeStyle?.WashingInstructions);
            Section(body, "Care Instructions", activeStyle?.CareInstructions);
            Section(body, "Country of Origin", activeStyle?.CountryOfOrigin);
            var information = activeStyle?.ProductInformationList?.Where(line => !string.IsNullOrWhiteSpace(line)).ToList();
            if (information?.Count > 0)
            {
                body.Append("<ul>").Append(string.Concat(information.Select(line => $"<li>{line}</li>"))).Append("</ul>");
            }
            Section(body, "Terms and Conditions", activeStyle?.TermsAndConditions);

            return "<!DOCTYPE html><html dir=\"" + (isRightToLeft ? "rtl" : "ltr") + "\"><head><meta charset=\"utf-8\">"
                + "<meta name=\"viewport\" content=\"width=device-width, initial-scale=1\">"
                + $"<style>body{{font-family:sans-serif;font-size:{(isTablet ? 16 : 14)}px;margin:16px;}}h3{{font-size:1em;margin:16px 0 4px;}}</style>"
                + "</head><body>" + body + "</body></html>";
        }

        private void Section(StringBuilder body, string title, string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            if (title != null)
            {
                body.Append("<h3>").Append(WebUtility.HtmlEncode(_translationProvider.Translate(title))).Append("</h3>");
            }
            body.Append("<p>").Append(text).Append("</p>");
        }
    }
}
