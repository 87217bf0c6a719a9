/*
 * Sends Firebase press-and-hold events through IAnalyticsService for a product peek, one call when
 * it opens and one when it closes. Both events use the same event name and keys from
 * IFirebaseStrings and differ only in the action value, "open" or "close". A null item number or
 * title is sent as an empty string.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.ProductPeek
{
    public static class AnalyticsExtensions
    {
        public static void TrackProductPeekOpen(this IAnalyticsService analyticsService, IFirebaseStrings firebaseStrings, string itemNumber, string itemTitle)
        {
            analyticsService.SendEventToFirebase(firebaseStrings.ItemPressHold, new Dictionary<object, object>
            {
                { firebaseStrings.Action, "open" },
                { firebaseStrings.ItemId, itemNumber ?? "" },
                { firebaseStrings.ItemName, itemTitle ?? "" }
            });
        }

        public static void TrackProductPeekClose(this IAnalyticsService analyticsService, IFirebaseStrings firebaseStrings, string itemNumber, string itemTitle)
        {
            analyticsService.SendEventToFirebase(firebaseStrings.ItemPressHold, new Dictionary<object, object>
            {
                { firebaseStrings.Action, "close" },
                { firebaseStrings.ItemId, itemNumber ?? "" },
                { firebaseStrings.ItemName, itemTitle ?? "" }
            });
        }
    }
}
