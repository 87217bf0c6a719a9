namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The on-screen advert placements configured for the shopping bag.
    /// </summary>
    public class NextAdsConfig
    {
        public string ShoppingBagOsa { get; set; }
        public string SkinnyAdsBagOsa { get; set; }
    }
}
