namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// An information page of the sofas, beds and chairs section.
    /// </summary>
    public class SBCInfoPages
    {
        public string PageTitle { get; set; }
        public bool IsTermsAndConditions { get; set; }
        /// <summary>
        /// A terms page's sections, filled from the product's terms when the page is opened.
        /// </summary>
        public System.Collections.Generic.List<Catalogue.Entities.SofasBedsChairs.Content> TAndCSections { get; set; }
    }
}
