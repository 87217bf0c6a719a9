namespace TelmeZo.Models.Monetate
{
    /// <summary>
    /// One event of a decision engine request; eventType names its kind in the engine's terms.
    /// </summary>
    public abstract class MonetateEvent
    {
        public abstract string eventType { get; }
    }

    /// <summary>
    /// Asks for the decisions of the given action types.
    /// </summary>
    public class MonetateDecisionEvent : MonetateEvent
    {
        public override string eventType => "monetate:decision:DecisionRequest";
        public string account { get; set; }
        public string domain { get; set; }
        public string instance { get; set; }
        public string requestId { get; set; }
        public string[] actionTypes { get; set; }
    }

    public class MonetateCustomVariables
    {
        public string variable { get; set; }
        public string value { get; set; }
    }

    public class MonetateCustomVariablesEvent : MonetateEvent
    {
        public override string eventType => "monetate:context:CustomVariables";
        public MonetateCustomVariables[] customVariables { get; set; }
    }

    public class MonetatePageViewEvent : MonetateEvent
    {
        public override string eventType => "monetate:context:PageView";
        public string url { get; set; }
        public string path { get; set; }
        public string pageType { get; set; }
    }

    /// <summary>
    /// Products seen in a list, by item code.
    /// </summary>
    public class MonetateProductViewEvent : MonetateEvent
    {
        public override string eventType => "monetate:context:ProductThumbnailView";
        public string[] products { get; set; }
    }

    public class MonetateProductModel
    {
        public string productId { get; set; }
    }

    public class MonetateProductDetailEvent : MonetateEvent
    {
        public override string eventType => "monetate:context:ProductDetailView";
        public MonetateProductModel[] products { get; set; }
    }

    public class MonetateCartLine
    {
        public string pid { get; set; }
        public string sku { get; set; }
        public int quantity { get; set; }
        public string value { get; set; }
        public string currency { get; set; }
    }

    public class MonetateCartEvent : MonetateEvent
    {
        public override string eventType => "monetate:context:Cart";
        public MonetateCartLine[] cartLines { get; set; }
    }

    public class MonetatePurchaseLine
    {
        public string pid { get; set; }
        public string sku { get; set; }
        public int quantity { get; set; }
        public string value { get; set; }
        public string currency { get; set; }
    }

    public class MonetatePurchaseEvent : MonetateEvent
    {
        public override string eventType => "monetate:context:Purchase";
        public string purchaseId { get; set; }
        public MonetatePurchaseLine[] purchaseLines { get; set; }
    }
}
