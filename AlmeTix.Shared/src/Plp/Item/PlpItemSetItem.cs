namespace AlmeTix.Shared.Plp.Item
{
    /// <summary>
    /// One item of a product set shown on a product list tile.
    /// </summary>
    public class PlpItemSetItem
    {
        public string ItemNumber { get; set; }
        public string Title { get; set; }
        public string Price { get; set; }
    }
}
