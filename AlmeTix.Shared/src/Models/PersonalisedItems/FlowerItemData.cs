namespace AlmeTix.Shared.Models.PersonalisedItems
{
    /// <summary>
    /// For a flowers item: the option number that goes with one size code.
    /// </summary>
    public class FlowerItemData
    {
        public string SizeCode { get; set; }
        public string OptionNumber { get; set; }
    }
}
