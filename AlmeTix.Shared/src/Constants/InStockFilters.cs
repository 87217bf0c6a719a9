/*
 * Holds in-stock filter labels as lower-case, space-separated strings; BrandedMarkdown's value is
 * "offer".
 */
namespace AlmeTix.Shared.Constants
{
    public class InStockFilters
    {
        public const string NewIn = "new in";
        public const string BackInStock = "back in stock";
        public const string BrandedMarkdown = "offer";
        public const string InStock = "in stock";
        public const string Sale = "sale";
    }
}
