using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// One colourway of a product list tile: what the tile shows while that colour is selected.
    /// </summary>
    public class PlpItemColor
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Department { get; set; }
        public string ImageUrl { get; set; }
        public string CurrentPrice { get; set; }
        public string WasPrice { get; set; }
        public string AverageRating { get; set; }
        public string AccessibilityLabel { get; set; }
        public bool IsDiscountedItem { get; set; }
        public bool IsSpecialOffer { get; set; }
        public bool IsBrandedMarkdownItem { get; set; }
        public bool IsFurtherReductions { get; set; }
        public bool IsNewIn { get; set; }
        public bool IsPetite { get; set; }
        public bool IsTall { get; set; }
        public bool IsFavourite { get; set; }
        public bool ShowIsFavourite { get; set; }
        public bool ShowRating { get; set; }
        public TransitionImageData ImageViewMetaData { get; set; }
    }
}
