using System.Linq;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Providers;

namespace NorvaVio.Shared.Pdp
{
    /// <summary>
    /// Screen reader labels for the product page: choices read "name, stock, selection", images
    /// read "Image 2 of 5". Parts that are empty are left out of a label.
    /// </summary>
    public class PdpAccessibilityService : IPdpAccessibilityService
    {
        private readonly ITranslationProvider _translationProvider;

        public PdpAccessibilityService(ITranslationProvider translationProvider)
        {
            _translationProvider = translationProvider;
        }

        public void UpdateColourAccessibilityLabel(ItemViewModel<CustomColor> color)
        {
            color.AccessibilityLabel = Join(color.Item?.Colour, GetStockText(color.Item?.IsInStock ?? false), GetIsSelectedText(color.IsSelected));
        }

        public void UpdateFitAccessibilityLabel(ItemViewModel<SubStyle> subStyle)
        {
            subStyle.AccessibilityLabel = Join(subStyle.Item?.Fit, GetIsSelectedText(subStyle.IsSelected));
        }

        public void UpdateCoordAccessibilityLabel(ItemViewModel<Coord> coord)
        {
            coord.AccessibilityLabel = Join(_translationProvider.Translate("Coordinating item"), GetIsSelectedText(coord.IsSelected));
        }

        /// <summary>
        /// Position is zero-based; the label counts from one.
        /// </summary>
        public string GetImageCarouselAccessibilityLabel(int position, int total) =>
            string.Format(_translationProvider.Translate("Image {0} of {1}"), position + 1, total);

        public string GetExpandableViewAccessibilityLabel(string view, bool isExpanded) =>
            Join(view, _translationProvider.Translate(isExpanded ? "Expanded" : "Collapsed"));

        /// <summary>
        /// Not translated, so UI tests find the same id in every language.
        /// </summary>
        public string GetImageCarouselAutomationId(int position, int total) =>
            $"PdpImageCarouselImage{position + 1}Of{total}";

        public void UpdateActiveColorAccessibilityLabel(CustomColor color)
        {
            if (color == null)
            {
                return;
            }

            color.AccessibilityLabel = Join(_translationProvider.Translate("Colour"), color.Colour, GetStockText(color.IsInStock));
        }

        private string GetStockText(bool isInStock) =>
            isInStock ? null : _translationProvider.Translate("Currently Unavailable");

        private string GetIsSelectedText(bool isSelected) =>
            _translationProvider.Translate(isSelected ? "Is selected" : "Is not selected");

        private static string Join(params string[] parts) =>
            string.Join(", ", parts.Where(part => !string.IsNullOrEmpty(part)));
    }
}
