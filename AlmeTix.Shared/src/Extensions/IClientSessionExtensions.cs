/*
 * Builds an order-tracking URL by moving the current host onto an account subdomain and appending
 * the country code as a path segment when the host lacks it. It then adds the scheme, the first
 * two letters of the language code and the target path.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using AlmeTix.Shared.Providers;


namespace AlmeTix.Shared.Extensions
{
    public static class IClientSessionExtensions
    {
        public static string GetInternationalOrderTrackingUrl(this IClientSession clientSession, Uri uri, string targetUrl)
        {
            // For country "GB" the pattern is `[\-\.](gb)\-?`, which matches ".gb" or "-gb" in the
            // host.
            var rgPattern = @"[\-\.](" + clientSession?.Country?.CountryCodeAlpha2.ToLower() + @")\-?";
            string orderTrackingHost = uri?.Authority?.Replace("www", "account", StringComparison.OrdinalIgnoreCase);
            if (!orderTrackingHost.Contains("account", StringComparison.OrdinalIgnoreCase))
            {
                // Preprod hosts containing "lordetro" take the prefix with no dash. All other
                // hosts take "account-".
                if (orderTrackingHost.Contains("preprod", StringComparison.OrdinalIgnoreCase) &&
                    orderTrackingHost.Contains("lordetro", StringComparison.OrdinalIgnoreCase))
                {
                    orderTrackingHost = "account" + orderTrackingHost;
                }
                else
                {
                    orderTrackingHost = "account-" + orderTrackingHost;
                }
            }
            orderTrackingHost = CheckCountryCode(clientSession, orderTrackingHost, rgPattern);
            // Outside the live environment the scheme is always http, whatever the incoming uri
            // uses.
            var scheme = clientSession.ApplicationSettingsProvider.IsLiveEnvironment ? uri.Scheme : "http";
            return $"{scheme}://{orderTrackingHost}/{clientSession?.Country?.SelectedLanguage?.LanguageCode.Substring(0, 2)}/{targetUrl}";
        }

        public static string CheckCountryCode(IClientSession clientSession, string orderTrackingHost, string rgPattern)
        {
            var r = new Regex(rgPattern);
            // Matching starts at index 1, so a separator at the very first character is ignored.
            Match m = r.Match(orderTrackingHost, 1);
            if (!m.Success)
            {
                // For example, "account.example.com" with code "DE" becomes
                // "account.example.com/DE", keeping the code's original casing.
                orderTrackingHost = orderTrackingHost + "/" + clientSession?.Country?.CountryCodeAlpha2;
            }

            return orderTrackingHost;
        }
    }
}
