using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Services.NavigationUrlParser;
using TinyMessenger;

namespace AlmeTix.Shared.CmsStorefront
{
    /// <summary>
    /// A link tapped in CMS content goes where a deep link to it would: it is published as a
    /// DeepLinkMessage of the link's navigation type, which the app's deep link handling routes.
    /// </summary>
    public class CmsWebActionService : ICmsWebActionService
    {
        private readonly ITinyMessengerHub _messengerHub;
        private readonly INavigationUrlParserService _navigationUrlParserService;

        public CmsWebActionService(ITinyMessengerHub messengerHub, INavigationUrlParserService navigationUrlParserService)
        {
            _messengerHub = messengerHub;
            _navigationUrlParserService = navigationUrlParserService;
        }

        public void HandleUrl(string url, CmsContentRequestSource requestSource)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return;
            }

            _messengerHub.Publish(new DeepLinkMessage(url, _navigationUrlParserService.GetNavigationUrlType(url)));
        }
    }
}
