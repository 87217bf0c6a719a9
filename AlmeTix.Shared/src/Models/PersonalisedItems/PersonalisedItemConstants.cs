/*
 * Names string identifiers for personalised item messages and callbacks, mixing upper-case
 * underscore values like ADD_TO_CART_CALLBACK with Pascal-case names like MeasurementService.
 */
namespace AlmeTix.Shared.Models.PersonalisedItems
{
    public static class PersonalisedItemConstants
    {
        public const string AddToCartCallback = "ADD_TO_CART_CALLBACK";
        public const string MeasurementService = "MeasurementService";
        public const string ScrollToCallback = "SCROLL_TO";
        public const string FittingService = "FittingService";
        public const string OpenMadeToMeasurePDF = "OPEN_PDF";
        public const string IFrameResize = "IFRAME_RESIZE";
    }
}
