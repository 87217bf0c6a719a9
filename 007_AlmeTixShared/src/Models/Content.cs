namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A product page's content as the catalogue returns it.
    /// </summary>
    public class Content
    {
        public string ProductName { get; set; }
        public bool RequestFailed { get; set; }
        public ShotMedia Media { get; set; }
        public ProductStyle Style { get; set; }
    }
}
