/*
 * Holds the Navigation object returned by the Navigation/Fetch call.
 */
namespace AlmeTix.Shared.SaleEvent.Navigation
{
    public class NavigationResponse
    {
        public Navigation Navigation { get; set; }
    }
}
