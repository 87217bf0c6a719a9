namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// How and when a gift card is delivered.
    /// </summary>
    public class GiftCardDeliveryDetails
    {
    }
}
