using System.Collections.Generic;

namespace AlmeTix.Shared.Services.Order
{
    /// <summary>
    /// A free gift offer shown under the bag items it applies to: ItemsNumberOption lists them as
    /// item number and option number joined.
    /// </summary>
    public class Promotion
    {
        public List<string> ItemsNumberOption { get; set; }
        public string DisplayMessage { get; set; }
        public string PromotionUrl { get; set; }
    }
}
