/*
 * Groups a few English display strings in nested static classes; because Obsolete on the outer
 * class lacks the error flag, any use compiles but raises a warning.
 */
using System;

namespace AlmeTix.Shared.Constants
{
    [Obsolete("Move to StringProvider, or come up with a better way to handle string translation keys in general")]
    public static class TranslatedStringConstants
    {
        public static class BrandedMarkdown
        {
            public const string BrandedMarkdownTitle = "Offer";
        }

        public static class ProductPage
        {
            public const string AddToBagText = "ADD TO BAG";
            public const string AddToBagLiveEditText = "PERSONALISE & ADD TO BAG";
        }
    }
}
