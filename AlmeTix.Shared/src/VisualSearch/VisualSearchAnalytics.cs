using System.Collections.Generic;
using AlmeTix.Shared.Providers.Interfaces;
using static AlmeTix.Shared.Constants.AnalyticsConstants.VisualSearch;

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

/// <summary>
/// The visual search analytics events, named as AnalyticsConstants.VisualSearch names them.
/// </summary>
public static class VisualSearchAnalytics
{
    public static void TrackVisualSearchStart(IAnalyticsService analyticsService, VisualSearchIcon icon)
    {
        var option = icon switch
        {
            VisualSearchIcon.Camera => CameraButtonOption,
            VisualSearchIcon.Photos => PhotoButtonOption,
            _ => CameraIconOption
        };
        analyticsService.SendEventToFirebase(VisualSearchEvent, new Dictionary<object, object> { { "action", VisualSearchAction }, { Option, option } });
    }

    public static void TrackVisualSearchImageCancel(IAnalyticsService analyticsService)
    {
        analyticsService.SendEventToFirebase(VisualSearchEvent, new Dictionary<object, object> { { "action", ImageCancelAction } });
    }
}
