/*
 * Holds one titled block of text for an information page.
 */
namespace TelmeZo.Models.SBChairs
{
    public class SBCInfoPageSection
    {
        public string PageSectionTitle { get; set; }
        public string PageSectionText { get; set; }
    }
}
