/*
 * Wraps a PDF address in an embedded Google Docs viewer link, escaping the original URL string and
 * appending it as the viewer's url parameter.
 */
using System;
using AlmeTix.Shared.PdfViewer;

namespace AlmeTix.Android.PdfViewer
{
    public class PdfUrlService : IPdfUrlService
    {
        private const string GoogleViewer = "https://docs.google.com/viewer?embedded=true&url=";

        public Uri GetUrlForDisplay(Uri url)
        {
            var builder = new UriBuilder(GoogleViewer);
            builder.Query = builder.Query + Uri.EscapeDataString(url.OriginalString);

            return builder.Uri;
        }
    }
}
