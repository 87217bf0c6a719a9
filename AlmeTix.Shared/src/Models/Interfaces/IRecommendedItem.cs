/*
 * Describes a recommended product; title, description and URL are settable, the rest read-only,
 * and both prices are nullable.
 */
namespace AlmeTix.Shared.Models.Interfaces
{
    public interface IRecommendedItem
    {
        string ProductTitle { get; set; }
        string Description { get; set; }
        string ProductImage { get; }
        string ProductType { get; }
        string FormattedPrice { get; }
        double? Price { get; }
        double? SalePrice { get; }
        string ItemNumber { get; }
        string Url { get; set; }
    }
}
