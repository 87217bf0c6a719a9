/*
 * Decides whether a sale event banner appears, and with which image and accessibility label. It
 * re-checks this on every SaleEventStatusChangedMessage published on the messenger hub. Tapping
 * the banner runs the banner service's action and sends a "homepage" analytics event. That event
 * describes the event branding and slot status, and adds a destination path when the user is not
 * in an active shopping slot.
 */
using System.Collections.Generic;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using TinyMessenger;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SaleEvent;
using AlmeTix.Shared.SaleEvent.Admin;
using AlmeTix.Shared.SaleEvent.Banners;
using AlmeTix.Shared.Services.Interfaces;
using IBannerService = AlmeTix.Shared.SaleEvent.Banners.IBannerService;

namespace AlmeTix.Shared.CmsStorefront.SaleEventBanner
{
    public class SaleEventBannerViewModel : ObservableObject, ICmsStorefrontViewModel
    {
        private readonly IBannerService _bannerService;
        private readonly IAdminService _adminService;
        private readonly IFeatureService _featureService;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly IAnalyticsService _analyticsService;
        private string _saleEventBannerUrl;
        private bool _isSaleEventBannerVisible;
        private string _accessibilityLabel;

        public string SaleEventBannerUrl
        {
            get => _saleEventBannerUrl;
            set => SetProperty(ref _saleEventBannerUrl, value);
        }

        public bool IsSaleEventBannerVisible
        {
            get => _isSaleEventBannerVisible;
            set => SetProperty(ref _isSaleEventBannerVisible, value);
        }

        public string AccessibilityLabel
        {
            get => _accessibilityLabel;
            set => SetProperty(ref _accessibilityLabel, value);
        }

        public ICommand BannerTappedCommand { get; }

        public SaleEventBannerViewModel(IBannerService bannerService, IFeatureService featureService, IAdminService adminService, ITinyMessengerHub messengerHub, IAnalyticsService analyticsService)
        {
            _bannerService = bannerService;
            _featureService = featureService;
            _adminService = adminService;
            _messengerHub = messengerHub;
            _analyticsService = analyticsService;
            // Subscribed before the first setup so later status changes recompute the banner
            // properties.
            _messengerHub.Subscribe<SaleEventStatusChangedMessage>(SaleEventStatusChangedMessageReceived);

            BannerTappedCommand = new RelayCommand(SaleEventBannerTapped);
            // Sets the banner state right away, so the properties are valid before any message
            // arrives.
            SetUpSaleEventBanner();
        }

        private void SaleEventStatusChangedMessageReceived(SaleEventStatusChangedMessage obj)
        {
            SetUpSaleEventBanner();
        }

        private void SetUpSaleEventBanner()
        {
            // The banner shows only with the "SaleEventService" flag on, a sale event active and a
            // non-empty image path; the path is read once to test it and again to assign it.
            if (_featureService.IsFeatureActive("SaleEventService") && _adminService.IsSaleEventActive && 
                !string.IsNullOrEmpty(_bannerService.GetCurrentEventHomeImagePath()))
            {
                SaleEventBannerUrl = _bannerService.GetCurrentEventHomeImagePath();
                IsSaleEventBannerVisible = true;
                AccessibilityLabel = _adminService.SaleEventBrandingName;
            }
            else
            {
                // Only visibility changes here; the last URL and label stay as they were.
                IsSaleEventBannerVisible = false;
            }
        }

        private void SaleEventBannerTapped()
        {
            _bannerService.ExecuteBannerAction();
            // Payload keys are fixed strings; the status value is the enum itself, not text.
            var contentPayload = new Dictionary<object, object>
            {
                {"content_type", _adminService.SaleEventBrandingName },
                {"sale_event_status", _adminService.CurrentSaleEventSlotStatus }
            };

            // Every status except ActiveShoppingSlot adds the registration-slot path, so a user
            // already in an active slot sends two keys and all others send three.
            if (_adminService.CurrentSaleEventSlotStatus != SaleEventSlotStatus.ActiveShoppingSlot)
            {
                contentPayload.Add("destination_url", "account/register/slot");
            }
            // All taps are logged under the same "homepage" event name, whatever the status.
            _analyticsService.SendEventToFirebase("homepage", contentPayload);
        }
    }
}
