/*
 * Holds what one color choice in the color popup shows: color name, current and was prices, image
 * and fallback image URLs, item number, stock, selection, the markdown flag and an accessibility
 * label.
 */
namespace AlmeTix.Shared.ColorPopup
{
    public class ColorPopupOption
    {
        public string Color { get; set; }

        public string CurrentPrice { get; set; }

        public string WasPrice { get; set; }

        public string FallbackImageUrl { get; set; }

        public string ImageUrl { get; set; }

        public string ItemNumber { get; set; }

        public bool IsBrandedMarkdownItem { get; set; }

        public string AccessibilityLabel { get; set; }

        public bool IsSelected { get; set; }

        public bool InStock { get; set; }
    }
}
