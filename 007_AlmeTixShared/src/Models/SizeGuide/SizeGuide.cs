namespace AlmeTix.Shared.Models.SizeGuide
{
    /// <summary>
    /// A product's size guide.
    /// </summary>
    public class SizeGuide
    {
    }
}
