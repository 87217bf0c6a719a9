namespace AlmeTix.Shared.Models.AZBrands
{
    /// <summary>
    /// The A to Z brands directory.
    /// </summary>
    public class BrandsResponse
    {
    }
}
