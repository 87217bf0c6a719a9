using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// Writes the lead style's information sections, in the order of the fields given, as one text:
    /// HTML (a paragraph each, headed by its translated name) or plain text (a line each).
    /// Empty sections are left out.
    /// </summary>
    public class DescriptionGenerator
    {
        private readonly ITranslationProvider _translationProvider;
        private readonly IClientSession _clientSession;

        public DescriptionGenerator(ITranslationProvider translationProvider, IClientSession clientSession, ITPCatalogueProvider catalogueProvider)
        {
            _translationProvider = translationProvider;
            _clientSession = clientSession;
        }

        public string Generate(IPdpContext context, bool showHtml, IReadOnlyList<DescriptionField> fields)
        {
            var style = context?.LeadStyle;
            if (style == null || fields == null)
            {
                return string.Empty;
            }

            var sections = fields
                .Select(field => Section(field, style, showHtml))
                .Where(section => !string.IsNullOrWhiteSpace(section));
            return string.Join(showHtml ? string.Empty : "\n", sections);
        }

        private string Section(DescriptionField field, ProductStyle style, bool showHtml)
        {
            switch (field)
            {
                case DescriptionField.ToneOfVoice:
                    return Paragraph(null, style.Description, showHtml);
                case DescriptionField.Multibuy:
                    return Paragraph(null, style.Multibuy, showHtml);
                case DescriptionField.Measurements:
                    return Paragraph("Measurements", style.Measurements, showHtml);
                case DescriptionField.WashingInstructions:
                    return Paragraph("Washing Instructions", style.WashingInstructions, showHtml);
                case DescriptionField.Composition:
                    return Paragraph("Composition", style.Composition, showHtml);
                case DescriptionField.CountryOfOrigin:
                    return Paragraph("Country of Origin", style.CountryOfOrigin, showHtml);
                case DescriptionField.CareInstructions:
                    return Paragraph("Care Instructions", style.CareInstructions, showHtml);
                case DescriptionField.CompositionData:
                    return Paragraph("Composition", style.CompositionData, showHtml);
                case DescriptionField.TermsAndConditions:
                    return Paragraph("Terms and Conditions", style.TermsAndConditions, showHtml);
                case DescriptionField.ProductInformationList:
                    return List(style.ProductInformationList, showHtml);
                case DescriptionField.Logos:
                    return List(style.Logos?.Select(logo => showHtml
                        ? $"<img src=\"{ImageUrl(logo.Img)}\" alt=\"{logo.Description}\" />"
                        : logo.Description).ToList(), showHtml);
                case DescriptionField.Links:
                    return List(style.Links?.Select(link => showHtml
                        ? $"<a href=\"{link.Value}\">{link.Key}</a>"
                        : link.Key).ToList(), showHtml);
                default:
                    return null;
            }
        }

        private string Paragraph(string title, string text, bool showHtml)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            if (title == null)
            {
                return showHtml ? $"<p>{text}</p>" : text;
            }

            title = _translationProvider.Translate(title);
            return showHtml ? $"<p><b>{title}</b><br/>{text}</p>" : $"{title}: {text}";
        }

        private static string List(IReadOnlyList<string> items, bool showHtml)
        {
            if (items == null || items.Count == 0)
            {
                return null;
            }

            return showHtml
                ? "<ul>" + string.Concat(items.Select(item => $"<li>{item}</li>")) + "</ul>"
                : string.Join("\n", items);
        }

        /// <summary>
        /// Logo images given as a path are served from the app's CDN.
        /// </summary>
        private string ImageUrl(string image) =>
            image == null || image.StartsWith("http") ? image : _clientSession.AppConfig?.CdnUrl + "/" + image.TrimStart('/');
    }
}
