namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The enriched product list filters configured for the app.
    /// </summary>
    public class EnrichedFiltersResponse
    {
    }
}
