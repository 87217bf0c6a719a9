using System.Collections.Generic;

namespace AlmeTix.Shared.SaleEvent.Admin
{
    /// <summary>
    /// A sale event as the admin service reports it.
    /// </summary>
    public class Event
    {
        public string AnalyticsName { get; set; }
        public string Code { get; set; }
        public string BrandingName { get; set; }
        public string Color { get; set; }
        public string SearchProvider { get; set; }
        /// <summary>
        /// The event's settings by name, e.g. "TitleImagePath".
        /// </summary>
        public Dictionary<string, string> Configuration { get; set; } = new Dictionary<string, string>();
    }
}
