/*
 * Turns a tap on a storefront image into navigation. StorefrontTapped tests each rect or poly map
 * area against the tap through the image map provider. For every area hit, NavigateByMapTapped
 * classifies that area's URL and publishes the matching message on the shared messenger hub.
 * Category and keyword URLs become category-selected and keyword-search messages that carry a CMS
 * category URL. Storefront URLs send a Firebase analytics event and then publish a CMS storefront
 * message, but only when a page id is found and the session includes the CMSStorefronts feature.
 * The service holds no mutable state, and all its collaborators are injected and read-only.
 */
using System;
using System.Drawing;
using System.Linq;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services.NavigationUrlParser;
using TelmeZo.Models;

namespace TelmeZo.Services.Storefront
{
    public class StorefrontService : IStorefrontService
    {
        /// <summary>
        /// Only map areas whose Shape equals one of these two keys exactly, with matching case, are
        /// hit-tested. Areas with any other shape are skipped.
        /// </summary>
        private const string PolyKey = "poly";
        private const string RectKey = "rect";
        private readonly IAnalyticsService _analytics;
        private readonly ITinyMessengerHub _messageHubPublisherService;
        private readonly INavigationUrlParserService _navigationUrlParserService;
        private readonly ICmsUrlProvider _cmsUrlProvider;
        private readonly IImageMapProvider _imageMapProvider;

        public StorefrontService(ITinyMessengerHub messageHubPublisherService,
                                 INavigationUrlParserService navigationUrlParserService,
                                 ICmsUrlProvider cmsUrlProvider,
                                 IImageMapProvider imageMapProvider,
                                 IAnalyticsService analyticsService)
        {
            _messageHubPublisherService = messageHubPublisherService;
            _navigationUrlParserService = navigationUrlParserService;
            _cmsUrlProvider = cmsUrlProvider;
            _imageMapProvider = imageMapProvider;
            _analytics = analyticsService;
        }

        /// <summary>
        /// Every map area the tap hits triggers navigation, because the loop never stops after the
        /// first hit. Overlapping hotspots therefore each publish their own message.
        /// </summary>
        public void StorefrontTapped(Point point, Rectangle rect, StorefrontContent storefrontContent)
        {
            if(storefrontContent is null)
            {
                return;
            }

            // Only the first ImageSizes entry is used, and it must parse as an integer. An empty
            // list throws InvalidOperationException, and non-numeric text throws FormatException.
            // For example, "750" gives 750, which is passed to every hotspot test.
            var imageSize = int.Parse(storefrontContent.ImageSizes.First());

            foreach (MapArea map in storefrontContent.Map)
            {
                if (map.Shape == RectKey || map.Shape == PolyKey)
                {
                    // The shape and its raw coordinate string go in as a tuple, together with the
                    // tap point, the on-screen rectangle and the parsed image size.
                    if (_imageMapProvider.WasAnyHotspotTapped(point, rect, new Tuple<string, string>(map.Shape, map.Coords), imageSize))
                    {
                        NavigateByMapTapped(map);
                    }
                }
            }
        }
        

        /// <summary>
        /// Areas with a null, empty or whitespace URL are ignored. URL types other than the three
        /// handled cases fall through the switch and do nothing.
        /// </summary>
        public void NavigateByMapTapped(MapArea map)
        {
            if (string.IsNullOrWhiteSpace(map.Url))
                return;

            switch (_navigationUrlParserService.GetNavigationUrlType(map.Url))
            {
                case NavigationUrlType.ProductListPageCategory:
                    this.NavigateToProductListPageCategory(map.Url);
                    break;
                case NavigationUrlType.ProductListPageKeyword:
                    this.NavigateToProductListPageKeyword(map.Url);
                    break;
                case NavigationUrlType.CMSStorefront:
                    this.NavigateToCMSStorefront(map.Url);
                    break;
            }
        }

        private void NavigateToProductListPageCategory(string url)
        {

            // SearchType.Category is passed both to the CMS URL helper and to the message. The
            // keyword path below mirrors this with SearchType.Keyword.
            var categorySelectedMessage = new CategorySelectedMessage(_cmsUrlProvider.GetCMSCategoryUrl(url, SearchType.Category), SearchType.Category);
            _messageHubPublisherService.PublishMessage(categorySelectedMessage);
        }

        private void NavigateToProductListPageKeyword(string url)
        {
            var performKeywordSearchMessage = new PerformKeywordSearchMessage(_cmsUrlProvider.GetCMSCategoryUrl(url, SearchType.Keyword), null, SearchType.Keyword); ;
            _messageHubPublisherService.PublishMessage(performKeywordSearchMessage);
        }

        private void NavigateToCMSStorefront(string url)
        {
            var pageId = _cmsUrlProvider.GetCMSStorefront(url);
            // Both conditions must hold. A blank page id, or a session without the CMSStorefronts
            // feature, means the tap has no effect and sends no analytics event.
            if (!string.IsNullOrWhiteSpace(pageId) && ClientSession.Current.FeatureIncluded("CMSStorefronts"))
            {
                //// navigate to CMS Storefront
                var cmsStorefrontMessage = new CMSStorefrontSelectedMessage { PageId = pageId };

                // The analytics event is sent before the message is published and uses the page id
                // as its value.
                _analytics.SendEventToFirebase("menu", "mission storefront", pageId);
                _messageHubPublisherService.PublishMessage<CMSStorefrontSelectedMessage>(cmsStorefrontMessage);
            }
        }
    }
}
