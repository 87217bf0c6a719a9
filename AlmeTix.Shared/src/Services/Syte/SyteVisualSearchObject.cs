namespace AlmeTix.Shared.Services.Syte
{
    /// <summary>
    /// An object the visual search found in a photo: its label, the shop category it maps to and
    /// its centre point in the image.
    /// </summary>
    public class SyteVisualSearchObject
    {
        public string Label { get; set; }
        public string MappedLabel { get; set; }
        public double[] Center { get; set; }
    }
}
