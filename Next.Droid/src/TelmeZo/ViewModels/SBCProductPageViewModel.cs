/*
 * Drives the SBC product page. InitAsync loads content from TargetAPIUrl into the shared
 * SBCDataContext. Once that load completes without faulting, it reports a product view to pixel
 * analytics, to two realtime services and, when initialised, to Facebook. The other methods read
 * the same shared context to build zoom and thumbnail image addresses, pick an option section's
 * image by its name, relabel option titles and attach terms sections to an info page. TargetAPIUrl
 * is empty until a caller sets it, and InitAsync loads whatever it holds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeZo.DataContext;
using TelmeZo.Models.SBChairs;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.ImageManagement;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.ViewModels
{
    public class SBCProductPageViewModel : ProductPageViewModel
    {
        public string TargetAPIUrl { get; set; }

        /// <summary>
        /// ImagePath value marking a lifestyle image, whose zoom and thumbnail addresses are made
        /// by suffixing the file name inside Image instead of using the stored fields.
        /// </summary>
        const string lifestyle = "LifestyleImage";
        const string itemProduct = "Item_Product";

        readonly IFacebookService _facebookService;
        readonly IClientSession _clientSession;
        readonly IAnalyticsService _analyticsService;
        readonly IAkamaiImageryHelper _akamaiImageryHelper;
        readonly AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService.IRealtimePersonalisationService _realtimePersonalisationService;
        readonly AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService.IRealtimeIngressService _realtimeIngressService;
        readonly IAppValueProvider _appValueProvider;

        public bool FirstTimeFabricSelect;

        public SBCProductPageViewModel(ILoggingProvider loggingProvider,
                                       IClientSession clientSession,
                                       IAppValueProvider valueProvider,
                                       IStringProvider stringProvider,
                                       ITranslationProvider translationProvider,
                                       IAnalyticsService analyticsService,
                                       IFirebaseStrings firebaseStrings,
                                       IMonetateService monetateService,
                                       IFeatureService featureService,
                                       IExponeaTrackingService exponeaTrackingService,
                                       Services.Interfaces.ICatalogueService catalogueService,
                                       IAkamaiImageryHelper akamaiImageryHelper,
                                       IItemCodeFormatProvider itemCodeFormatProvider,
                                       IFacebookService facebookService,
                                       AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService.IRealtimePersonalisationService realtimePersonalisationService,
                                       AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService.IRealtimeIngressService realtimeIngressService) : base(loggingProvider, clientSession, valueProvider, stringProvider, translationProvider, analyticsService, firebaseStrings, monetateService, featureService, exponeaTrackingService, catalogueService, akamaiImageryHelper, itemCodeFormatProvider)
        {
            ScreenName = "SBC Product Page";
            TargetAPIUrl = string.Empty;
            _facebookService = facebookService;
            _clientSession = clientSession;
            _analyticsService = analyticsService;
            _akamaiImageryHelper = akamaiImageryHelper;
            _realtimePersonalisationService = realtimePersonalisationService;
            _realtimeIngressService = realtimeIngressService;
            _appValueProvider = valueProvider;
        }

        public override async Task InitAsync()
        {
            // The awaited task is the continuation, not the load, so a failed load does not throw
            // out of InitAsync. A cancelled load also counts as completed and not faulted, so only
            // a faulted load skips tracking.
            await SBCDataContext.Current.UpdateContentWithURL(TargetAPIUrl)
                .ContinueWith(obj =>
                {
                    if (obj?.IsCompleted == true && !obj.IsFaulted)
                    {
                        TrackProductViewed();
                    }
                });
        }

        /// <summary>
        /// Will construct image url with image type and return it.
        /// </summary>
        /// <returns>The image.</returns>
        /// <param name="item">Item.</param>
        /// <param name="imageType">Image type.</param>
        public string ConstructImageUrl(ItemImagery item, ValidImageType imageType)
        {
            // Example: with ImagePath "LifestyleImage", ImageFilename "sofa1" and Image
            // ".../sofa1.jpg", full gives ".../sofa1_Zoom.jpg" and thumb gives
            // ".../sofa1_Thumb.jpg". Other paths use the stored ImageZoom or ImageThumb, and any
            // other type returns Image as it is. Replace changes every occurrence of the file name
            // in Image.
            return imageType switch
            {
                ValidImageType.full => item.ImagePath == lifestyle ? item.Image.Replace(item.ImageFilename, item.ImageFilename + "_Zoom") : item.ImageZoom,
                ValidImageType.thumb => item.ImagePath == lifestyle ? item.Image.Replace(item.ImageFilename, item.ImageFilename + "_Thumb") : item.ImageThumb,
                _ => item.Image,
            };
        }

        public void TrackProductViewed()
        {
            // The item comes from the shared context that InitAsync just filled. With no item, or
            // an empty item number, nothing is tracked.
            var selectedItem = SBCDataContext.Current?.Content?.SelectedItem;
            var productID = selectedItem?.ItemNumber;

            if (string.IsNullOrEmpty(productID))
            {
                return;
            }

            var pixelParamDict = new Dictionary<string, string>
            {
                { "ProductID", productID },
                { "Source", SourceContextType.SBC.ToString() },
            };

            // ProductSKU joins item number and option code with no separator: item "123456" with
            // option "01" gives "12345601", and a null option code leaves just the number.
            var pixelData = new PixelTrackData(PixelTrackType.ProductViewed, true, selectedItem.Title ?? string.Empty, PixelTrackType.ProductViewed.ToString())
            {
                ProductID = productID,
                ProductName = selectedItem.Title ?? string.Empty,
                ProductSKU = productID + selectedItem.OptionCode,
            };

            _analyticsService.PixelSearchTrack(pixelData);

            // Neither realtime task is awaited here. Each one is handed to FireAndForget with this
            // method's name.
            _realtimeIngressService.TrackEventAsync("view_item", new List<string> { productID ?? string.Empty })
                .FireAndForget(null, nameof(TrackProductViewed));
            _realtimePersonalisationService.RetrieveMasIdAsync()
                .FireAndForget(null, nameof(TrackProductViewed));

            // The content-view event goes out only when the Facebook service reports that it is
            // initialised, and the pixel and realtime calls above run either way.
            if (_facebookService.IsInitialized)
            {
                var fbEventParamsDict = GetFacebookPdpEventData(productID);
                _facebookService.SendEvent("fb_mobile_content_view", fbEventParamsDict);
            }
        }

        IReadOnlyDictionary<string, object> GetFacebookPdpEventData(string itemNumber)
        {
            // A missing content config or currency sends an empty currency code, and the field is
            // still included.
            var currencyCode = _clientSession.ContentConfig?.Currency?.Code ?? string.Empty;

            return new Dictionary<string, object>
            {
                { "page_type", "Product_Page" },
                { "fb_content_type", "product_group" },
                { "fb_content_id", itemNumber.NormalizeItemNumber() },
                { "fb_currency", currencyCode },
            };
        }

        /// <summary>
        /// Picks an image for an option section by testing its lower-cased name for fabric, style,
        /// size, then range or feet, in that order, and the first match wins. A name matching none
        /// of these returns an empty string. Every branch except fabric indexes Content.Options
        /// with currentIndex.
        /// </summary>
        public string GetOptionImageUrl(string sectionName, int currentIndex)
        {
            var sectionNameL = sectionName.ToLower();
            var imageUrl = "";

            if (sectionNameL.Contains("fabric"))
            {
                // Fabric ignores currentIndex and uses the thumbnail of the imagery entry keyed
                // SideTabSwatchImage.
                imageUrl = SBCDataContext.Current?.Content.ItemImagery?.Find(x => x.Key == "SideTabSwatchImage")?.ImageThumb ?? "";
            }
            else if (sectionNameL.Contains("style"))
            {
                // Style always takes the first item of the option's first section, whatever is
                // currently selected.
                imageUrl = SBCDataContext.Current?.Content.Options[currentIndex].OptionSections[0].Items[0].ImageFileName ?? "";
            }
            else if (sectionNameL.Contains("size"))
            {
                var sizeImageUrl = _appValueProvider.CdnUrl + "/searchCategoryThumbnails/pdp/sofasize/medium/";
                // Example: the selection "3 Seater" becomes "3Seater", giving CdnUrl +
                // "/searchCategoryThumbnails/pdp/sofasize/medium/3Seater.png".
                var currentSelection = SBCDataContext.Current?.Content.Options[currentIndex].CurrentSelection.Replace(" ", "") ?? "";
                imageUrl = sizeImageUrl + currentSelection + ".png";
            }
            else if (sectionNameL.Contains("range") || sectionNameL.Contains("feet"))
            {
                var currentSelection = SBCDataContext.Current?.Content.Options[currentIndex].CurrentSelection ?? "";
                // Range and feet look up the first-section item whose Title equals the current
                // selection exactly, and no match gives an empty string.
                imageUrl = SBCDataContext.Current?.Content.Options[currentIndex].OptionSections[0].Items?.Find(x => x.Title == currentSelection)?.ImageFileName ?? "";
            }

            return imageUrl;
        }

        /// <summary>
        /// Maps the raw titles Size and Fabric to their display labels. Any other title, including
        /// a differently cased one, comes back unchanged.
        /// </summary>
        public string GetOptionTitle(string title)
        {
            switch (title)
            {
                case "Size": title = "Size & Shape";
                    break;
                case "Fabric": title = "Colour & Fabric";
                    break;
            }

            return title;
        }

        /// <summary>
        /// Fills TAndCSections from the shared context's product terms only for a
        /// terms-and-conditions page. It returns the same instance it was given, changed in place.
        /// </summary>
        public SBCInfoPages LoadPageContent(SBCInfoPages selectedPage)
        {
            if (selectedPage.IsTermsAndConditions)
            {
                selectedPage.TAndCSections = SBCDataContext.Current.Content.ProductTerms;
            }

            return selectedPage;
        }
    }
}
