namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A catalogue item as the catalogue API returns it.
    /// </summary>
    public class ItemResponse
    {
    }
}
