/*
 * Holds data for one colour option in the product colour selector: colour name, current and
 * previous prices, image URLs, item number, a special-event flag and a screen-reader label.
 */
namespace AlmeTix.Shared.ViewModels.ProductColorSelector
{
    public class ProductColorSelectListItem
    {
        public string Color { get; set; }
        public string CurrentPrice { get; set; }
        public string WasPrice { get; set; }
        public string FallbackImageUrl { get; set; }
        public string ImageUrl { get; set; }
        public string ItemNumber { get; set; }
        public bool IsSpecialEvent { get; set; }

        public string AccessibilityLabel { get; set; }
    }
}
