/*
 * Builds accessibility text for the product page: the Update methods set labels on colour, fit and
 * coord items, while the Get methods return strings.
 */
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Pdp
{
    public interface IPdpAccessibilityService
    {
        void UpdateColourAccessibilityLabel(ItemViewModel<CustomColor> color);

        void UpdateFitAccessibilityLabel(ItemViewModel<SubStyle> subStyle);

        void UpdateCoordAccessibilityLabel(ItemViewModel<Coord> coord);

        /// <summary>
        /// The carousel label and automation id take the same position and total, for example 2 of
        /// 5.
        /// </summary>
        string GetImageCarouselAccessibilityLabel(int position, int total);

        string GetExpandableViewAccessibilityLabel(string view, bool isExpanded);

        string GetImageCarouselAutomationId(int position, int total);

        void UpdateActiveColorAccessibilityLabel(CustomColor color);
    }
}
