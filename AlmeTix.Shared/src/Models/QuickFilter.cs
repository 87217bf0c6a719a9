namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A one-tap filter shown above a product list: its title, image and the filter URL it applies.
    /// </summary>
    public class QuickFilter
    {
        public string Title { get; set; }
        public string ImageUrl { get; set; }
        public string FilterUrl { get; set; }
    }
}
