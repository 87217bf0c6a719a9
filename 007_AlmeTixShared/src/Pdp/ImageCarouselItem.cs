using AlmeTix.Shared.FindSimilar;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// One page of the product image carousel: the image (and the one to load if it fails), its
    /// screen reader label and UI test id, what a tap passes on, and, for a find-similar page, the
    /// item to find similar ones for. A video page also carries the video's URL.
    /// </summary>
    public class ImageCarouselItem
    {
        public ImageCarouselItem(string image,
                                 string fallbackImage,
                                 string accessibilityLabel,
                                 string automationId,
                                 object imageTappedCommandParameter = null,
                                 IFindSimilarItemContext findSimilarItemContext = null,
                                 bool isVideo = false,
                                 string videoUrl = null)
        {
            Image = image;
            FallbackImage = fallbackImage;
            AccessibilityLabel = accessibilityLabel;
            AutomationId = automationId;
            ImageTappedCommandParameter = imageTappedCommandParameter;
            FindSimilarItemContext = findSimilarItemContext;
            IsVideo = isVideo;
            VideoUrl = videoUrl;
        }

        public string Image { get; }
        public string FallbackImage { get; }
        public string AccessibilityLabel { get; }
        public string AutomationId { get; }
        public object ImageTappedCommandParameter { get; }
        public IFindSimilarItemContext FindSimilarItemContext { get; }
        public bool IsVideo { get; }
        public string VideoUrl { get; }
    }
}
