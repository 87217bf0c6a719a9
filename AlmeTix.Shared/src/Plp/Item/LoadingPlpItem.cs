namespace AlmeTix.Shared.Plp.Item
{
    /// <summary>
    /// Loading PLP item data. Represents an item that is loading more items
    /// </summary>
    public class LoadingPlpColorChipsItem : BasePlpItem
    {
    }

    /// <summary>
    /// Loading PLP item data. Represents an item that is loading more items
    /// </summary>
    public class LoadingPlpItem : BasePlpItem
    {
    }

    /// <summary>
    /// Loading SaleEvent PLP item data. Represents an item that is loading more items
    /// </summary>
    public class LoadingSaleEventPlpItem : LoadingPlpItem
    {
    }
}
