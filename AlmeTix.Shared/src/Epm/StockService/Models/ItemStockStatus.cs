namespace AlmeTix.Shared.Epm.StockService.Models
{
    /// <summary>
    /// An item's stock state from the EPM stock service.
    /// </summary>
    public class ItemStockStatus
    {
    }
}
