namespace AlmeTix.Shared.Models.CollectInStore
{
    /// <summary>
    /// An item reserved for collection in a store today.
    /// </summary>
    public class CollectInStoreTodayItem
    {
        public string Id { get; set; }
        public string Option { get; set; }
        public string CistStoreId { get; set; }
        public string Chain { get; set; }
        public int Quantity { get; set; }
    }
}
