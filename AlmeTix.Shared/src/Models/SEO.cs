namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The SEO part of a catalogue reply: the page's canonical URL and the title shown under the
    /// results.
    /// </summary>
    public class SEO
    {
        public string Canonical { get; set; }
        public string FooterTitle { get; set; }
    }
}
