namespace AlmeTix.Shared.Converters
{
    /// <summary>
    /// The colours-to-chip-images conversion under the name the image chips were first bound with.
    /// </summary>
    public class ImageChipsConverter : ProductListItemColorImageConverter
    {
    }
}
