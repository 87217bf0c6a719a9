/*
 * InStock is zero, so a default status reads as in stock.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum StockStatus
    {
        InStock,
        Delayed,
        SoldOut,
        LowStock,
    }
}
