namespace AlmeTix.Shared.SaleEvent.Search
{
    /// <summary>
    /// One value within a Facet, with its selection and visibility state.
    /// </summary>
    public class FacetItem
    {
        public string? Title { get; set; }
        public string? Code { get; set; }
        public int Count { get; set; }
        public bool Selected { get; set; }
        /// <summary>
        /// In some cases, with filters selected, we hide some siblings of selected filters.
        /// </summary>
        public bool Hidden { get; set; }
    }
}
