namespace AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels
{
    /// <summary>
    /// One colourway of a product list search result.
    /// </summary>
    public class Colourway
    {
        public string ItemNumber { get; set; }
        public string Title { get; set; }
        public string Colour { get; set; }
        public string Url { get; set; }
        public int SearchPosition { get; set; }
        public ColourwayItemPrice ItemPrice { get; set; }
    }
}
