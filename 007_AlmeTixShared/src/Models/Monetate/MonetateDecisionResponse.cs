namespace AlmeTix.Shared.Models.Monetate
{
    /// <summary>
    /// A Monetate decision response.
    /// </summary>
    public class MonetateDecisionResponse
    {
    }
}
