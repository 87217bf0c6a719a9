/*
 * Pairs an Id with navigation content held as one string.
 */
namespace AlmeTix.Shared.SaleEvent.Navigation
{
    public class Navigation
    {
        public string Id { get; set; }
        public string NavigationData { get; set; }
    }
}
