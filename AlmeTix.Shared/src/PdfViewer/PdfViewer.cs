using System;
using AlmeTix.Shared.Extensions;
using Xamarin.Essentials;

namespace AlmeTix.Shared.PdfViewer
{
    /// <summary>
    /// Hands the PDF's address to the platform, which opens it in the app that shows PDFs.
    /// </summary>
    public class PdfViewer : IPdfViewer
    {
        public void OpenPdf(Uri url)
        {
            if (url != null)
            {
                Launcher.OpenAsync(url.ToString()).FireAndForget();
            }
        }
    }
}
