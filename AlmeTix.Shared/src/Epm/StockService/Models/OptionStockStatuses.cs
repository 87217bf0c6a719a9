namespace AlmeTix.Shared.Epm.StockService.Models
{
    /// <summary>
    /// The stock state of each size option of an item, from the EPM stock service.
    /// </summary>
    public class OptionStockStatuses
    {
    }
}
