/*
 * Turns lingerie-pass screen events into Firebase calls through extension methods on
 * IAnalyticsService, each call sending exactly one event and keeping no state between calls. The
 * list and item methods pass recommended items together with an attribute dictionary. The other
 * methods build a text of a kind, an optional field and a value, inserted as given with no
 * escaping.
 */
using System.Linq;
using System.Collections.Generic;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.LingeriePass.Analytics
{
    /// <summary>
    /// Firebase event helpers for the lingerie pass. The "lingerie_pass" events carry one
    /// pipe-separated action string.
    /// </summary>
    public static class LingeriePassAnalyticsExtensions
    {
        public static void TrackViewLingeriePassItemList(this IAnalyticsService analyticsService, MonetateRecommendationList recommendationList)
        {
            // The list name matches the one the recommendation view model adds to its select_item
            // attributes, so both events report the same list.
            var additionalAttibutes = new Dictionary<object, object>
            {
                ["list_name"] = "Lingerie Pass"
            };

            // Items must be non-null. ProcessResponse always sets it.
            analyticsService.SendEventToFirebase("view_item_list", recommendationList.Items.ToList<IRecommendedItem>(), additionalAttibutes);
        }

        /// <summary>
        /// Sends select_item with the caller's items and dictionary unchanged; the view model
        /// passes one item plus currency, price, name, brand, variant, id and category entries.
        /// </summary>
        public static void TrackLingeriePassItem(this IAnalyticsService analyticsService, Dictionary<object, object> additionalAttributes, List<RecommendedItem> recommendedItems)
        {
            analyticsService.SendEventToFirebase("select_item", recommendedItems, additionalAttributes);
        }

        public static void TrackBandSizeSelected(this IAnalyticsService analyticsService, string value)
        {
            // Example: band "34" gives "dropdown | bra_band_size | 34".
            analyticsService.SendEventToFirebase("lingerie_pass", "action", $"dropdown | bra_band_size | {value}");
        }

        /// <summary>
        /// Same shape as the band event, so cup "DD" gives "dropdown | bra_cup_size | DD".
        /// </summary>
        public static void TrackCupSizeSelected(this IAnalyticsService analyticsService, string value)
        {
            analyticsService.SendEventToFirebase("lingerie_pass", "action", $"dropdown | bra_cup_size | {value}");
        }

        /// <summary>
        /// Whatever string the caller passes becomes one segment, even if it holds several styles.
        /// </summary>
        public static void TrackLifestylesSelected(this IAnalyticsService analyticsService, string value)
        {
            analyticsService.SendEventToFirebase("lingerie_pass", "action", $"multiselect | bra_style | {value}");
        }

        public static void TrackSelectionsSubmitted(this IAnalyticsService analyticsService, string bandValue, string cupValue, string lifestyleValue)
        {
            // Example: "submit | 34 | DD | Everyday", with the values sent exactly as passed in.
            analyticsService.SendEventToFirebase("lingerie_pass", "action", $"submit | {bandValue} | {cupValue} | {lifestyleValue}");
        }

        /// <summary>
        /// Carries no value, so the action text is always the fixed "edit_details".
        /// </summary>
        public static void TrackEditDetailsSelected(this IAnalyticsService analyticsService)
        {
            analyticsService.SendEventToFirebase("lingerie_pass", "action", "edit_details");
        }

        /// <summary>
        /// The view model passes the list title text, or an empty string, which gives "view_more |
        /// " with nothing after the bar.
        /// </summary>
        public static void TrackViewMoreSelected(this IAnalyticsService analyticsService, string value)
        {
            analyticsService.SendEventToFirebase("lingerie_pass", "action", $"view_more | {value}");
        }

        public static void TrackSearchPillSelected(this IAnalyticsService analyticsService, string value)
        {
            // Called with the pill's title, or an empty string when the title is missing.
            analyticsService.SendEventToFirebase("lingerie_pass", "action", $"search_pill | {value}");
        }

        public static void TrackPromoCodeEntry(this IAnalyticsService analyticsService, string promoCode, bool isSuccess)
        {
            string state = isSuccess ? "success" : "fail";
            // The entered code is sent as typed, next to "success" or "fail".
            analyticsService.SendEventToFirebase("lingerie_pass", "action", $"lingerie_pass_promo | {state} | {promoCode}");
        }

        /// <summary>
        /// A fixed "back" with no value segment.
        /// </summary>
        public static void TrackBackPressed(this IAnalyticsService analyticsService)
        {
            analyticsService.SendEventToFirebase("lingerie_pass", "action", "back");
        }
    }
}
