using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The storefront of a home, landing or sale/clearance page: its images, one per orientation.
    /// </summary>
    public class HomePageContentStorefront
    {
        public List<StorefrontContent> StorefrontContent { get; set; }
    }
}
