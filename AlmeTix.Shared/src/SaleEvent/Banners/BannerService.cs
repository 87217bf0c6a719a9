/*
 * Turns the image paths in the current sale event's configuration into absolute CDN URLs and
 * caches them for banner lookups. The cache is rebuilt when the service is built and each time the
 * admin service raises EventsChanged. A change to the CDN setting alone therefore takes effect
 * only at the next event change. The admin service's current slot status picks which home image to
 * return and what a banner tap does: open the slot registration page in a web view, or navigate to
 * the sale department.
 */
using System;
using System.Collections.Generic;
using TinyMessenger;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.SaleEvent.Admin;

namespace AlmeTix.Shared.SaleEvent.Banners
{
    public class BannerService : IBannerService
    {
        private readonly IAdminService _adminService;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly IAsyncDepartmentDataProvider _departmentDataProvider;
        private readonly IClientSession _clientSession;
        /// <summary>
        /// Keys are the configuration key names. A value is null when its path is missing or cannot
        /// be resolved.
        /// </summary>
        private readonly Dictionary<string, string> _imageUrls = new Dictionary<string, string>(StringComparer.Ordinal);

        public BannerService(IAdminService adminService, IClientSession clientSession, ITinyMessengerHub messengerHub, IAsyncDepartmentDataProvider departmentDataProvider)
        {
            _adminService = adminService;
            _adminService.EventsChanged += AdminService_EventsChanged;
            _clientSession = clientSession;
            _messengerHub = messengerHub;
            _departmentDataProvider = departmentDataProvider;

            // Runs only after every field is set, because the update reads the client session.
            UpdateCurrentEvent(_adminService.CurrentSaleEvent);
        }

        private void AdminService_EventsChanged(object sender, EventEventArgs e)
            => UpdateCurrentEvent(e.Event);

        private void UpdateCurrentEvent(Event saleEvent)
        {
            // With no event, every cached URL is dropped, so lookups return null.
            if (saleEvent == null)
            {
                _imageUrls.Clear();
                return;
            }

            // The cache is also emptied when the config is missing, the CDN setting is missing, or
            // the setting is not an absolute URI, so no URLs built from an earlier base remain.
            if (_clientSession.AppConfig?.CdnUrl is not string cdnUrl || !Uri.TryCreate(cdnUrl, UriKind.Absolute, out var cdnUri))
            {
                _imageUrls.Clear();
                return;
            }

            // Each key is overwritten, so a path missing from the new event's configuration leaves
            // null rather than the old URL.
            _imageUrls["TitleImagePath"] = CreateUrl(cdnUri, saleEvent.Configuration.GetValueOrDefault("TitleImagePath"));
            _imageUrls["HomePreviewBookSlotImagePath"] = CreateUrl(cdnUri, saleEvent.Configuration.GetValueOrDefault("HomePreviewBookSlotImagePath"));
            _imageUrls["HomePreviewEditSlotImagePath"] = CreateUrl(cdnUri, saleEvent.Configuration.GetValueOrDefault("HomePreviewEditSlotImagePath"));
            _imageUrls["HomePreviewShopNowImagePath"] = CreateUrl(cdnUri, saleEvent.Configuration.GetValueOrDefault("HomePreviewShopNowImagePath"));
            _imageUrls["SearchShopNowImagePath"] = CreateUrl(cdnUri, saleEvent.Configuration.GetValueOrDefault("SearchShopNowImagePath"));
            _imageUrls["MenuPromotionalImagePath"] = CreateUrl(cdnUri, saleEvent.Configuration.GetValueOrDefault("MenuPromotionalImagePath"));
        }

        private static string CreateUrl(Uri baseUri, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // Relative URI rules apply. With a base ending in "/assets/", "title.png" becomes
            // ".../assets/title.png". Without that trailing slash, the "assets" segment is
            // replaced. A path starting with "/" replaces the whole base path.
            return Uri.TryCreate(baseUri, path, out var uri) ? uri.ToString() : null;
        }

        public string GetCurrentEventImageUrl(string imageName)
        {
            // Unknown names and cached nulls both return null.
            if (_imageUrls.TryGetValue(imageName, out var url) && !string.IsNullOrEmpty(url))
            {
                return url;
            }

            return null;
        }

        public string GetCurrentEventHomeImagePath()
        {
            // Countdown reuses the edit-slot image. An expired shopping slot and any other status
            // have no home image.
            return _adminService.CurrentSaleEventSlotStatus switch
            {
                SaleEventSlotStatus.NoActiveSlot => GetCurrentEventImageUrl("HomePreviewBookSlotImagePath"),
                SaleEventSlotStatus.ActivePreviewSlot => GetCurrentEventImageUrl("HomePreviewEditSlotImagePath"),
                SaleEventSlotStatus.ActiveShoppingSlot => GetCurrentEventImageUrl("HomePreviewShopNowImagePath"),
                SaleEventSlotStatus.CountdownBannerSlot => GetCurrentEventImageUrl("HomePreviewEditSlotImagePath"),
                SaleEventSlotStatus.ExpiredShoppingSlot => null,
                _ => null
            };
        }

        public void ExecuteBannerAction()
        {
            switch (_adminService.CurrentSaleEventSlotStatus)
            {
                case SaleEventSlotStatus.NoActiveSlot:
                case SaleEventSlotStatus.ActivePreviewSlot:
                case SaleEventSlotStatus.CountdownBannerSlot:
                    // The publish is not awaited. The path is appended directly, so the configured
                    // base URL must end with a slash. The built-in fallback applies when the
                    // config or its setting is null.
                    _messengerHub.PublishAsync(new LaunchWebViewMessage($"{_clientSession.AppConfig?.SaleEventOrderServiceBaseUrl ?? "https://sale.retailer.example/"}account/register/slot", ""));
                    break;
                case SaleEventSlotStatus.ActiveShoppingSlot:
                    // Nothing is published when the provider returns no Department. Expired and
                    // other statuses do nothing.
                    if (_departmentDataProvider.GetSaleEventDepartment() is Department repDepartment)
                    {
                        _messengerHub.PublishAsync(new PrimaryNavigationSelectedMessage(repDepartment, false));
                    }

                    break;
            }
        }
    }
}
