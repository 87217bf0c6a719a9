using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.VisualSearch;

public static class VisualSearchAnalytics
{
    /// <summary>
    /// Sent when no image came back for a visual search: the picker or camera was cancelled or failed.
    /// </summary>
    public static void TrackVisualSearchImageCancel(this IAnalyticsService analyticsService)
    {
        analyticsService.SendEventToFirebase(AnalyticsConstants.VisualSearch.VisualSearchEvent,
            AnalyticsConstants.VisualSearch.ImageAction, AnalyticsConstants.VisualSearch.ImageCancelAction);
    }
}
