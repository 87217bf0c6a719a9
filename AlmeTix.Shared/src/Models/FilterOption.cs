namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// One option of a search filter (a size, a price band, a brand...) as the search API sends
    /// it. Every value is text: Count is the number of products as sent, and Selected and Disabled
    /// are "true" or "false" (or empty).
    /// </summary>
    public class FilterOption
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
        public string Count { get; set; }
        public string Selected { get; set; }
        public string Disabled { get; set; }
        public string Url { get; set; }
        public string ApiUrl { get; set; }
    }
}
