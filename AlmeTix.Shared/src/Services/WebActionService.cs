using System;
using System.Collections.Generic;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.PdfViewer;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.NavigationUrlParser;
using TinyMessenger;
using Xamarin.Essentials;

namespace AlmeTix.Shared.Services
{
    /// <summary>
    /// Classifies a link and carries out the kinds that leave the app: web pages open through the
    /// external URL message, PDFs in the PDF viewer, and phone, mail, store and browser links on the
    /// platform. Only kinds in supportedUrlTypes are carried out (every kind when none is given);
    /// the kind is returned either way, so callers can handle in-app links themselves.
    /// </summary>
    public class WebActionService : IWebActionService
    {
        private readonly INavigationUrlParserService _navigationUrlParserService;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly IPdfViewer _pdfViewer;

        public WebActionService(INavigationUrlParserService navigationUrlParserService, ITinyMessengerHub messengerHub, IPdfViewer pdfViewer)
        {
            _navigationUrlParserService = navigationUrlParserService;
            _messengerHub = messengerHub;
            _pdfViewer = pdfViewer;
        }

        public NavigationUrlType HandleUrl(string url, IReadOnlyCollection<NavigationUrlType> supportedUrlTypes = null)
        {
            var urlType = _navigationUrlParserService.GetNavigationUrlType(url, true);
            if (supportedUrlTypes != null && !System.Linq.Enumerable.Contains(supportedUrlTypes, urlType))
            {
                return urlType;
            }

            switch (urlType)
            {
                case NavigationUrlType.ExternalWeb:
                    _messengerHub.PublishAsync(new LaunchExternalUrlMessage(this, url));
                    break;
                case NavigationUrlType.PDF:
                    if (Uri.TryCreate(url, UriKind.Absolute, out var pdfUri))
                    {
                        _pdfViewer.OpenPdf(pdfUri);
                    }
                    break;
                case NavigationUrlType.Telephone:
                case NavigationUrlType.Email:
                case NavigationUrlType.AppStore:
                case NavigationUrlType.Browser:
                    Launcher.OpenAsync(url).FireAndForget();
                    break;
            }

            return urlType;
        }
    }
}
