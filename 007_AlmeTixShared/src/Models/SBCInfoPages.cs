namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// An information page of the sofas, beds and chairs section.
    /// </summary>
    public class SBCInfoPages
    {
        public string PageTitle { get; set; }
        public bool IsTermsAndConditions { get; set; }
    }
}
