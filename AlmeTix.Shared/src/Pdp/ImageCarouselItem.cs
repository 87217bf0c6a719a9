using AlmeTix.Shared.FindSimilar;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// One page of the product image carousel: the image (and the one to load if it fails), its
    /// screen reader label and UI test id, what a tap or a long press passes on, and, for a
    /// find-similar page, the item to find similar ones for. A video page also carries the
    /// video's URL.
    /// </summary>
    public class ImageCarouselItem
    {
        public ImageCarouselItem(string image,
                                 string fallbackImage,
                                 string accessibilityLabel,
                                 string automationId,
                                 object imageTappedCommandParameter = null,
                                 object imageLongPressCommandParameter = null,
                                 bool isVideo = false,
                                 string videoUrl = null)
        {
            Image = image;
            FallbackImage = fallbackImage;
            AccessibilityLabel = accessibilityLabel;
            AutomationId = automationId;
            ImageTappedCommandParameter = imageTappedCommandParameter;
            ImageLongPressCommandParameter = imageLongPressCommandParameter;
            IsVideo = isVideo;
            VideoUrl = videoUrl;
        }

        public string Image { get; }
        public string FallbackImage { get; }
        public string AccessibilityLabel { get; }
        public string AutomationId { get; }
        public object ImageTappedCommandParameter { get; }
        public object ImageLongPressCommandParameter { get; }
        public IFindSimilarItemContext FindSimilarItemContext { get; set; }
        public bool IsVideo { get; }
        public string VideoUrl { get; }
    }
}
