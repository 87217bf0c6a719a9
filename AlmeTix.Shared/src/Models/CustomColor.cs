using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// One colourway of a product page style, with its images, prices and price history.
    /// </summary>
    public class CustomColor
    {
        public string ItemNumber { get; set; }
        public string RawItemNumber { get; set; }
        public string Colour { get; set; }
        public string Brand { get; set; }
        public string SearchDescription { get; set; }
        public string ImageUrl { get; set; }
        /// <summary>
        /// The colour's product page path on the web site (shared with the item number after "#").
        /// </summary>
        public string ApiUrl { get; set; }
        public string SwatchImageUrl { get; set; }
        public string[] AltImageImageURLs { get; set; }
        public string WasPrice { get; set; }
        public bool IsDiscounted { get; set; }
        public bool IsInStock { get; set; }
        public string FormattedCost { get; set; }
        /// <summary>
        /// Screen reader label, written by IPdpAccessibilityService.UpdateActiveColorAccessibilityLabel.
        /// </summary>
        public string AccessibilityLabel { get; set; }
        public bool IsFavouriteNoOption { get; set; }
        public ShotMedia Media { get; set; }
        public IList<PriceHistory> PriceHistory { get; set; }
        public List<LegalWarningLogo> LegalWarningLogos { get; set; }
    }
}
