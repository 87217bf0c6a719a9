namespace AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels
{
    /// <summary>
    /// The price block of a colourway in a product list search result.
    /// </summary>
    public class ColourwayItemPrice
    {
        public ColourwayPrice Price { get; set; }
    }

    /// <summary>
    /// Price range of a colourway; MinPrice is the lowest price among its sizes.
    /// </summary>
    public class ColourwayPrice
    {
        public double MinPrice { get; set; }
    }
}
