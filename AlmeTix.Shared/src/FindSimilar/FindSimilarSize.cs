namespace AlmeTix.Shared.FindSimilar
{
    /// <summary>
    /// The size the customer chose, so similar items can be looked for in that size.
    /// </summary>
    public class FindSimilarSize
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
