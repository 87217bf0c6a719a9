using System.Collections.Generic;

namespace AlmeTix.Shared.SaleEvent.Order
{
    /// <summary>
    /// The sale-event bag as the order service returns it; null when the user has not signed in
    /// to the sale event.
    /// </summary>
    public class SaleEventBagResponse
    {
        public List<SaleEventShoppingBasketItem> BasketItems { get; set; }
    }

    /// <summary>
    /// The order service's answer to a bag update or count request.
    /// </summary>
    public class SaleEventBagCountResponse
    {
    }

    public class SaleEventAddItemToBagRequest
    {
        public string ItemNumber { get; set; }
        public string ItemSize { get; set; }
    }

    /// <summary>
    /// Changes the size or quantity of a bag line (IsUpateRequest), or removes it (size and
    /// quantity "0").
    /// </summary>
    public class SaleEventBagUpdateRequest
    {
        public string ItemId { get; set; }
        public string ItemNumber { get; set; }
        public string ItemSize { get; set; }
        public string Quantity { get; set; }
        public bool IsUpateRequest { get; set; }
    }
}
