/*
 * Collects fixed strings and one time span for product page code: add-to-bag button texts, a
 * markdown title, e-voucher description keys, book codes for e-vouchers and gift cards, component
 * identifiers, a sold-out status, and the key and frequency for the side add-to-bag animation.
 */
using System;

namespace AlmeTix.Shared.Constants
{
    public class ProductPageConstants
    {
        public const string AddToBagLiveEditText = "PERSONALISE & ADD TO BAG";
        public const string AddToBagText = "ADD TO BAG";
        public const string BrandedMarkdownSaleTitle = "Offer";
        public const string EvoucherMessageDescription = "PredefinedMessageDescription";
        public const string EvoucherMessageDescriptionShort = "PredefinedMessageShortDescription";
        public const string EvoucherBook = "E00";
        public const string GiftCardsBook = "G00";
        public const string LegacyRecsComponent = "legacy_recs";
        public const string NotInUse = "NOT_IN_USE";
        public const string ReviewsStar = "Reviews Star";
        public const string SideAddToBagAnimationTimeElapsedKey = "SideAddToBagAnimation";
        /// <summary>
        /// Static readonly rather than const, because a TimeSpan cannot be a compile-time constant.
        /// </summary>
        public static readonly TimeSpan SideAddToBagAnimationFrequency = TimeSpan.FromDays(1);
        public const string SoldOutStockOptionStatus = "SoldOut";
        public const string StyleWithMonetateComponent = "apps_style_with";
    }
}
