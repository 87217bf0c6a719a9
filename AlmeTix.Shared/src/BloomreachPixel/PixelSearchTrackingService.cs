using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.BloomreachPixel
{
    public interface IPixelTrackingService
    {
        /// <summary>
        /// Fires the event at the pixel and returns at once; a failed send is dropped.
        /// </summary>
        void Track(PixelTrackData pixelTrackData);
    }

    /// <summary>
    /// Sends Bloomreach pixel events: a GET of the pixel on the app config's pixel domain, with
    /// the content config's account, the user's Bloomreach cookie and the event's fields as query
    /// parameters. Nothing is sent while the domain or account is unset.
    /// </summary>
    public class PixelSearchTrackingService : IPixelTrackingService
    {
        private static readonly HttpClient HttpClient = new HttpClient();
        private readonly IClientSession _clientSession;

        public PixelSearchTrackingService(IClientSession clientSession)
        {
            _clientSession = clientSession;
        }

        public void Track(PixelTrackData pixelTrackData)
        {
            var domain = _clientSession.AppConfig?.BloomReachPixelTrackDomain;
            var account = _clientSession.ContentConfig?.BloomReachAccountID;
            if (pixelTrackData == null || string.IsNullOrEmpty(domain) || string.IsNullOrEmpty(account))
            {
                return;
            }

            var isEvent = pixelTrackData.EventType != null;
            var parameters = new Dictionary<string, string>
            {
                ["acct_id"] = account,
                ["cookie2"] = _clientSession.BloomReachUserID,
                ["rand"] = new Random().Next().ToString(),
                ["type"] = isEvent ? "event" : "pageview",
                ["ptype"] = pixelTrackData.Type.ToString().ToLowerInvariant(),
                ["url"] = pixelTrackData.Url,
                ["group"] = pixelTrackData.GroupType,
                ["etype"] = pixelTrackData.EventType,
                ["q"] = pixelTrackData.SearchTerm,
                ["search_term"] = pixelTrackData.TypedSearch ?? pixelTrackData.SearchTerm,
                ["prod_id"] = pixelTrackData.ProductID,
                ["prod_name"] = pixelTrackData.ProductName,
                ["sku"] = pixelTrackData.ProductSKU,
                ["cat"] = pixelTrackData.Category,
                ["cat_id"] = pixelTrackData.CategoryID,
                ["order_id"] = pixelTrackData.OrderID
            };
            var query = string.Join("&", parameters.Where(p => !string.IsNullOrEmpty(p.Value))
                .Select(p => $"{p.Key}={Uri.EscapeDataString(p.Value)}"));
            var baseUrl = domain.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? domain : "https://" + domain;
            HttpClient.GetAsync($"{baseUrl.TrimEnd('/')}/pix.gif?{query}").ContinueWith(task => _ = task.Exception);
        }
    }
}
