namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// Product page image carousel settings; ImageAspectRatio is width divided by height.
    /// </summary>
    public class ImageCarouselConfig
    {
        public double ImageAspectRatio { get; set; }
    }
}
