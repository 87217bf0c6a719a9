using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.SizingGuide
{
    /// <summary>
    /// The sizing guide's PDP events: opening it, choosing a measurement unit and following a link
    /// to one of its tables.
    /// </summary>
    public static class SizingGuideAnalytics
    {
        public static void TrackSizeGuideOpen(IAnalyticsService analyticsService)
        {
            analyticsService.SendEventToFirebase(AnalyticsConstants.ProductPage.ProductPageEvent, AnalyticsConstants.ProductPage.SizeGuide, AnalyticsConstants.ProductPage.OpenAction);
        }

        public static void TrackSizeGuideMetric(IAnalyticsService analyticsService, string metric)
        {
            analyticsService.SendEventToFirebase(AnalyticsConstants.ProductPage.ProductPageEvent, AnalyticsConstants.ProductPage.SizeGuide, metric ?? string.Empty);
        }

        public static void TrackSizeGuideLink(IAnalyticsService analyticsService, string linkText)
        {
            analyticsService.SendEventToFirebase(AnalyticsConstants.ProductPage.ProductPageEvent, AnalyticsConstants.ProductPage.SizeGuide, linkText ?? string.Empty);
        }
    }
}
