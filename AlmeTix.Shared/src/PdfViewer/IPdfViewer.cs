/*
 * Opens the PDF at a given Uri through one platform-neutral call.
 */
using System;

namespace AlmeTix.Shared.PdfViewer
{
    public interface IPdfViewer
    {
        void OpenPdf(Uri url);
    }
}
