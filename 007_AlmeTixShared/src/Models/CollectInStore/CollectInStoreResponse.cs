namespace AlmeTix.Shared.Models.CollectInStore
{
    /// <summary>
    /// Stores near a postcode and the item's stock in each.
    /// </summary>
    public class CollectInStoreResponse
    {
    }
}
