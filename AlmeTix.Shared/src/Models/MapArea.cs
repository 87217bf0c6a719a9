namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A tappable area of an image map: its shape, coordinates and where it links to.
    /// </summary>
    public class MapArea
    {
        public string Shape { get; set; }
        public string Coords { get; set; }
        public string Url { get; set; }
        public string ApiUrl { get; set; }
        public string Alt { get; set; }
    }
}
