using System.Collections.Generic;
using AlmeTix.Shared.GoogleAds;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using static AlmeTix.Shared.Constants.AnalyticsConstants;

namespace AlmeTix.Android.GoogleAds
{
    /// <summary>
    /// Sends the advert's impression and click as ad_banner events to Firebase; a failed load is
    /// logged as an error with its message.
    /// </summary>
    public class GoogleAdAnalytics : IGoogleAdAnalytics
    {
        private readonly IAnalyticsService _analyticsService;
        private readonly ILoggingProvider _loggingProvider;

        public GoogleAdAnalytics(IAnalyticsService analyticsService, ILoggingProvider loggingProvider)
        {
            _analyticsService = analyticsService;
            _loggingProvider = loggingProvider;
        }

        public void TrackAdLoaded(IGoogleAd googleAd) => TrackBannerEvent(googleAd, NextAds.BannerImpression);

        public void TrackAdClicked(IGoogleAd googleAd) => TrackBannerEvent(googleAd, NextAds.Select);

        public void TrackAdLoadFailed(IGoogleAd googleAd)
        {
            _loggingProvider.TrackError(nameof(TrackAdLoadFailed), googleAd.AdUnitId, googleAd.LoadFailedErrorMessage);
        }

        private void TrackBannerEvent(IGoogleAd googleAd, string action)
        {
            _analyticsService.SendEventToFirebase(NextAds.Banner, new Dictionary<object, object>
            {
                { NextAds.BannerAction, action },
                { NextAds.BannerId, googleAd.AdUnitId },
                { NextAds.BannerPosition, googleAd.Position.ToString().ToLowerInvariant() }
            });
        }
    }
}
