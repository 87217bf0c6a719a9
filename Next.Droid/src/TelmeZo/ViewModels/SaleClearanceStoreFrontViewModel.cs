/*
 * Drives a sale or clearance storefront screen, choosing one of four banner image URLs from
 * whether SearchType is a sale and whether the image is shown in landscape, and sending a
 * page-view event to Facebook when that service is ready. The screen and pixel names are fixed at
 * construction and do not change with SearchType.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.ViewModels
{
    public class SaleClearanceStoreFrontViewModel : BaseViewModel
    {
        private readonly IFacebookService _facebookService;

        private static readonly string clearanceBanner = "https://mcdn.retailer.example/mobile/mSite/SaleAndClearance/clearance-banner.png";
        private static readonly string clearanceBannerLandscape = "https://mcdn.retailer.example/mobile/mSite/SaleAndClearance/clearance-banner-landscape.png";
        private static readonly string saleBanner = "https://mcdn.retailer.example/mobile/mSite/SaleAndClearance/sale-banner.png";
        private static readonly string saleBannerLandscape = "https://mcdn.retailer.example/mobile/mSite/SaleAndClearance/sale-banner-landscape.png";

        private Orientation imageOrientation;

        public SaleClearanceStoreFrontViewModel(
            IFacebookService facebookService)
        {
            ScreenName = "Sale Clearance Storefront";
            PixelScreenName = "clearance";
            _facebookService = facebookService;
        }

        public SearchType SearchType { get; set; }
        
        public Orientation ImageOrientation
        {
            get => imageOrientation;
            set => RaiseAndUpdate(ref imageOrientation, value); 
        } 
        
        public string BannerImageUrl
        {
            get
            {
                // Any SearchType for which IsSale is false, including its default value, gets the
                // clearance banners.
                if (SearchType.IsSale())
                {
                    return ImageOrientation is Orientation.Landscape ? saleBannerLandscape : saleBanner;
                }

                return ImageOrientation is Orientation.Landscape ? clearanceBannerLandscape : clearanceBanner;
            }
        }

        public void SendFbPageViewedEventIfInitialized()
        {
            // When the service is not initialized, the event is dropped, not queued for later.
            if (!_facebookService.IsInitialized)
            {
                return;
            }

            // The page type is always "Clearance", even when the screen shows the sale banner.
            var parameters = new Dictionary<string, object>
            {
                {"page_type", "Clearance" },
            };
            _facebookService.SendEvent("ViewPage", parameters);
        }

    }
}
