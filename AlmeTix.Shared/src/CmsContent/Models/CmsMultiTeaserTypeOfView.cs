/*
 * Layout options for a multi-teaser; None is the zero default.
 */
namespace AlmeTix.Shared.CmsContent.Models
{
    public enum CmsMultiTeaserTypeOfView
    {
        None,
        Stack,
        Swipe,
        SwipeableOverlay,
        Carousel,
    }
}
