/*
 * Plain data holder with a title, a link and two menu group identifiers.
 */
namespace AlmeTix.Shared.SaleEvent.Navigation
{
    public class Product
    {
        public string MenuGroupItemId { get; set; }
        public string Title { get; set; }
        public string MenuGroupId { get; set; }
        public string Link { get; set; }
    }
}
