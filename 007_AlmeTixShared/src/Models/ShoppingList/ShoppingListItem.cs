namespace AlmeTix.Shared.Models.ShoppingList
{
    /// <summary>
    /// One item of a customer's shopping list (favourites), with the size chosen for it.
    /// </summary>
    public class ShoppingListItem
    {
        public int ListId { get; set; }
        public string ItemNumber { get; set; }
        public string LinkedItemNumber { get; set; }
        public string OptionCode { get; set; }
        public string ItemDescription { get; set; }
        public string Brand { get; set; }
        public string Department { get; set; }
        public string LegalWarning { get; set; }
    }
}
