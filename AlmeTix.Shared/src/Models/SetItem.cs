namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// One piece of a product set (e.g. suit jacket and trousers) shown on the product page.
    /// </summary>
    public class SetItem
    {
        public string ItemNumber { get; set; }
        public string Name { get; set; }
        public string Brand { get; set; }
        public string Price { get; set; }
    }
}
