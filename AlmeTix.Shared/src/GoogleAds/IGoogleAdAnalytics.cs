/*
 * Receives the three ad outcomes, loaded, clicked and load failed, each with the IGoogleAd
 * involved.
 */
namespace AlmeTix.Shared.GoogleAds
{
    public interface IGoogleAdAnalytics
    {
        void TrackAdLoaded(IGoogleAd googleAd);
        void TrackAdClicked(IGoogleAd googleAd);
        void TrackAdLoadFailed(IGoogleAd googleAd);
    }
}
