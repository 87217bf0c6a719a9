/*
 * Carries a deep link as a lower-cased canonical URL, plus attribution fields the sender fills in
 * afterwards. When no URL type is given and the URL contains "http", the constructor resolves the
 * type through INavigationUrlParserService from the default Ioc container. That service must
 * therefore be registered before such a message is built.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using System;
using TinyMessenger;
using AlmeTix.Shared.Services.NavigationUrlParser;

namespace AlmeTix.Shared.Messages
{
    public class DeepLinkMessage : ITinyMessage
    {
        public object Sender { get; private set; }
        public NavigationUrlType UrlType { get; }
        public string CanonicalUrl { get; set; }
        public bool ForcedLogIn { get; set; }
        public string CampaignTitle { get; set; }
        public string DeepLinkType { get; set; }
        public string DeepLinkChannel { get; set; }
        public string DeepLinkFeature { get; set; }
        public string ClickIdentifierType { get; set; }
        public bool ReplaceInNavigationStack { get; set; }

        public DeepLinkMessage(string canonicalUrl, NavigationUrlType navigationUrlType = NavigationUrlType.Unknown)
        {
            UrlType = navigationUrlType;
            // A null or empty URL leaves CanonicalUrl null and UrlType as passed.
            if (!string.IsNullOrEmpty(canonicalUrl))
            {
                CanonicalUrl = canonicalUrl.ToLower();
                if (CanonicalUrl.Contains("http") && UrlType == NavigationUrlType.Unknown)
                {
                    var navigationUrlParserService = Ioc.Default.GetRequiredService<INavigationUrlParserService>();
                    UrlType = navigationUrlParserService.GetNavigationUrlType(CanonicalUrl, true);
                }
            }
        }
    }
}
