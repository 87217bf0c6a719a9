/*
 * Extension methods on IAnalyticsService that report find-similar interactions to Firebase: each
 * builds a parameter dictionary and passes it to SendEventToFirebase under an event name. Most
 * parameter keys come from one IFirebaseStrings resolved from the Ioc container when the class is
 * first used. The container must therefore be set up before any of these methods is first called.
 * The size selector and carousel events share the "PDP" event name and differ only in the
 * "pdp_button" value, while the intel recs and referral events go under "visual_search".
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.FindSimilar
{
    public static class FindSimilarAnalytics
    {
        /// <summary>
        /// GetRequiredService throws if IFirebaseStrings is not registered, and because this is a
        /// static initializer that failure surfaces as a type initialization error on this and
        /// every later call into the class.
        /// </summary>
        private static readonly IFirebaseStrings FirebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();

        public static void TrackSizeSelectorFindSimilar(this IAnalyticsService analyticsService, string itemCode, string itemName)
        {
            var parameters = new Dictionary<object, object>()
            {
                [FirebaseStrings.Action] = "visual_search",
                ["pdp_button"] = "find_similar",
                [FirebaseStrings.ItemId] = string.IsNullOrEmpty(itemCode) ? "" : itemCode,
                [FirebaseStrings.ItemName] = string.IsNullOrEmpty(itemName) ? "" : itemName
            };
            analyticsService.SendEventToFirebase("PDP", parameters);
        }
        
        public static void TrackCarouselFindSimilar(this IAnalyticsService analyticsService, string itemCode, string itemName)
        {
            // Same keys as the size selector event except "pdp_button" = "explore_more", which is
            // the only thing that separates the two "PDP" events.
            var parameters = new Dictionary<object, object>()
            {
                [FirebaseStrings.Action] = "visual_search",
                ["pdp_button"] = "explore_more",
                [FirebaseStrings.ItemId] = string.IsNullOrEmpty(itemCode) ? "" : itemCode,
                [FirebaseStrings.ItemName] = string.IsNullOrEmpty(itemName) ? "" : itemName
            };
            analyticsService.SendEventToFirebase("PDP", parameters);
        }
        
        public static void TrackIntelRecsFindSimilar(this IAnalyticsService analyticsService, string itemCode, string itemName)
        {
            // There is no "pdp_button" key here, and the action "intel_recs" goes under the
            // "visual_search" event instead of "PDP".
            var parameters = new Dictionary<object, object>()
            {
                [FirebaseStrings.Action] = "intel_recs",
                [FirebaseStrings.ItemId] = string.IsNullOrEmpty(itemCode) ? "" : itemCode,
                [FirebaseStrings.ItemName] = string.IsNullOrEmpty(itemName) ? "" : itemName
            };
            analyticsService.SendEventToFirebase("visual_search", parameters);
        }
        
        public static void TrackFindSimilarReferral(this IAnalyticsService analyticsService, FindSimilarReferralSource source, string itemCode)
        {
            string eventName;
            switch (source)
            {
                // The default label shares the Unknown branch, so an enum value outside the listed
                // cases also produces an empty source name.
                default:
                case FindSimilarReferralSource.Unknown:
                    eventName = "";
                    break;
                case FindSimilarReferralSource.SizeSelector:
                    eventName = "size_selector";
                    break;
                case FindSimilarReferralSource.IntelRecs:
                    eventName = "intel_recs";
                    break;
                case FindSimilarReferralSource.ProductImage:
                    eventName = "product_image";
                    break;
                case FindSimilarReferralSource.PressAndHold:
                    eventName = "press_hold";
                    break;
            }

            // C# concatenation treats a null string as empty, so Unknown with "A1" gives " | A1"
            // and PressAndHold with a null itemCode gives "press_hold | ".
            var referralValue = eventName + " | " + itemCode;
            var parameters = new Dictionary<object, object>()
            {
                ["referral"] = referralValue
            };
            analyticsService.SendEventToFirebase("visual_search", parameters);
        }

        public static void TrackFindSimilarResults(this IAnalyticsService analyticsService, IReadOnlyList<BasePlpItem> items)
        {
            var parameters = new Dictionary<object, object>()
            {
                [FirebaseStrings.ListName] = "Similar Items"
            };

            // The items list is passed through untouched to the overload that takes a list name,
            // and "Similar Items" is sent both as that argument and as the ListName parameter.
            analyticsService.SendEventToFirebase(
                FirebaseStrings.ViewItemList,
                "Similar Items",
                items,
                parameters);
        }
    }
}
