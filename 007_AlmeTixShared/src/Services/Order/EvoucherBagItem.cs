namespace AlmeTix.Shared.Services.Order
{
    /// <summary>
    /// An e-voucher added to the bag.
    /// </summary>
    public class EvoucherBagItem
    {
        public string Id { get; set; }
        public string OptionNumber { get; set; }
    }
}
