using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.VisualSearch;

/// <summary>
/// Where a visual search was started: the search bar's camera icon, or the camera or photos
/// button of the visual search toolbar.
/// </summary>
public enum VisualSearchIcon
{
    All,
    Camera,
    Photos
}

public static class VisualSearchAnalytics
{
    /// <summary>
    /// Sent when a visual search is started, with the option it was started from.
    /// </summary>
    public static void TrackVisualSearchStart(this IAnalyticsService analyticsService, VisualSearchIcon icon)
    {
        var option = icon switch
        {
            VisualSearchIcon.Camera => AnalyticsConstants.VisualSearch.CameraButtonOption,
            VisualSearchIcon.Photos => AnalyticsConstants.VisualSearch.PhotoButtonOption,
            _ => AnalyticsConstants.VisualSearch.CameraIconOption
        };
        analyticsService.SendEventToFirebase(AnalyticsConstants.VisualSearch.VisualSearchEvent,
            AnalyticsConstants.VisualSearch.VisualSearchAction, option);
    }

    /// <summary>
    /// Sent when no image came back for a visual search: the picker or camera was cancelled or failed.
    /// </summary>
    public static void TrackVisualSearchImageCancel(this IAnalyticsService analyticsService)
    {
        analyticsService.SendEventToFirebase(AnalyticsConstants.VisualSearch.VisualSearchEvent,
            AnalyticsConstants.VisualSearch.ImageAction, AnalyticsConstants.VisualSearch.ImageCancelAction);
    }
}
