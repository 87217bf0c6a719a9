using System.Collections.Generic;
using System.Linq;
using SBCContent = Catalogue.Entities.SofasBedsChairs.Content;

namespace TelmeZo.Models.SBChairs
{
    /// <summary>
    /// A configurable sofa, bed or chair as the catalogue returns it: the style, the current
    /// choice, the option steps and the imagery. The data context adds the sort and filter choices
    /// of the response and the addresses it was loaded from.
    /// </summary>
    public class SBCData
    {
        public string StyleTitle { get; set; }
        public SelectedItem SelectedItem { get; set; }
        public List<Options> Options { get; set; }
        public List<ItemImagery> PrimaryImagery { get; set; }
        public List<ItemImagery> ItemImagery { get; set; }
        public List<SBCContent> ProductTerms { get; set; }
        public SBCProperties Properties { get; set; }

        public List<FilterAndSortOptions> SortOptions { get; set; }
        public List<FilterAndSortOptions> FilterOptions { get; set; }
        public string CurrentUrl { get; set; }
        public string SortFilterUrl { get; set; }
        public string AvailabilityFilterUrl { get; set; }

        public IEnumerable<string> OptionsDisplayNames(IEnumerable<FilterAndSortOptions> options) =>
            options?.Select(o => o.DisplayName) ?? Enumerable.Empty<string>();
    }

    /// <summary>
    /// File links of the product; fileSofaDimensions is the dimensions drawing.
    /// </summary>
    public class SBCProperties
    {
        public string fileSofaDimensions { get; set; }
    }
}
