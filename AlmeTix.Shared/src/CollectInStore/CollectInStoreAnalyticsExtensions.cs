using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.CollectInStore
{
    /// <summary>
    /// Firebase events of the store stock search: one "stock_checker" event per action, the action
    /// text under the Action parameter.
    /// </summary>
    public static class CollectInStoreAnalyticsExtensions
    {
        public static void TrackCollectInStoreSearchEvent(this IAnalyticsService analyticsService, IFirebaseStrings firebaseStrings, string action)
        {
            analyticsService.SendEventToFirebase("stock_checker", firebaseStrings.Action, action);
        }
    }
}
