/*
 * Maps a PDF Uri to the Uri to use when displaying it.
 */
using System;

namespace AlmeTix.Shared.PdfViewer
{
    public interface IPdfUrlService
    {
        Uri GetUrlForDisplay(Uri url);
    }
}
