namespace AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels
{
    /// <summary>
    /// One option of an EPM search filter: its label, the value sent back when it is chosen, how
    /// many products it has, and whether it is chosen now.
    /// </summary>
    public class FilterOption
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public int Count { get; set; }
        public bool Selected { get; set; }
    }
}
