using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Services.Order;
using BranchXamarinSDK;
using Xamarin.Essentials;

namespace AlmeTix.Shared.Providers
{
    /// <summary>
    /// What every platform's analytics service shares: hit timestamps, the customer data put on
    /// Branch purchase events, the device orientation event and the OSA click tracking call.
    /// </summary>
    public abstract class BaseAnalyticsService
    {
        private static readonly HttpClient OsaHttpClient = new HttpClient();

        protected BaseAnalyticsService(IClientSession clientSession)
        {
            ClientSession = clientSession;
        }

        protected IClientSession ClientSession { get; }

        /// <summary>Milliseconds since the Unix epoch, stamped on each hit to tell apart hits sent at the same time.</summary>
        protected long TimestampInMilliseconds => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        /// <summary>
        /// Puts the order on a Branch event: the transaction id, and as custom data the currency,
        /// order value, shipping, item count and, when known, whether the customer is new.
        /// </summary>
        protected void AttachBranchCustomerData(SessionBag sessionBag, string transactionID, bool? newCustomer, BranchEvent branchEvent)
        {
            branchEvent.SetTransactionID(transactionID ?? string.Empty);
            if (sessionBag == null) return;

            branchEvent.AddCustomData("currency", sessionBag.Currency ?? string.Empty);
            branchEvent.AddCustomData("revenue", sessionBag.FinalOrderValue.ToString(CultureInfo.InvariantCulture));
            branchEvent.AddCustomData("shipping", sessionBag.DeliveryCharge.ToString(CultureInfo.InvariantCulture));
            branchEvent.AddCustomData("item_count", sessionBag.ItemCount.ToString(CultureInfo.InvariantCulture));
            if (newCustomer != null)
                branchEvent.AddCustomData("new_customer", newCustomer.Value ? "true" : "false");
        }

        /// <summary>
        /// The action and label of an orientation event: "orientation" for the first detection,
        /// "orientation_change" afterwards, and "portrait" or "landscape".
        /// </summary>
        protected (string, string) GetDeviceOrientationAndEvent(bool isFirstOrientationDetected)
        {
            var action = isFirstOrientationDetected
                ? AnalyticsConstants.DeviceOrientation.Orientation
                : AnalyticsConstants.DeviceOrientation.OrientationChange;
            var label = DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape
                ? AnalyticsConstants.DeviceOrientation.LandscapeOrientation
                : AnalyticsConstants.DeviceOrientation.PortraitOrientation;
            return (action, label);
        }

        /// <summary>
        /// Reports an OSA (on-site advert) click by calling its click tracking URL; a missing URL
        /// or a failing call is ignored, as tracking must never disturb the user.
        /// </summary>
        protected void TrackOsaEvent(string clickUrl)
        {
            if (string.IsNullOrWhiteSpace(clickUrl) || !Uri.TryCreate(clickUrl, UriKind.Absolute, out var uri))
                return;

            _ = Task.Run(async () =>
            {
                try
                {
                    using var response = await OsaHttpClient.GetAsync(uri).ConfigureAwait(false);
                }
                catch (Exception)
                {
                }
            });
        }
    }
}
