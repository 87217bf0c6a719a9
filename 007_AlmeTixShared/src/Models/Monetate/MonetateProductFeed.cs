namespace AlmeTix.Shared.Models.Monetate
{
    /// <summary>
    /// A recommended product in a Monetate recommendation list.
    /// </summary>
    public class MonetateProductFeed
    {
    }
}
