namespace AlmeTix.Shared.Models.SizeGuide
{
    /// <summary>
    /// A product's sizing guide as the catalogue returns it.
    /// </summary>
    public class SizingGuide
    {
    }
}
