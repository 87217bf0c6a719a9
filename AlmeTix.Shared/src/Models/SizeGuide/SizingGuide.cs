using System.Collections.Generic;

namespace AlmeTix.Shared.Models.SizeGuide
{
    /// <summary>
    /// A product's sizing guide as the catalogue returns it: the brand's logo, switches between
    /// measurement units (cm/inches...), links to its tables, the tables and how to measure.
    /// Nothing of it is shown unless Valid.
    /// </summary>
    public class SizingGuide
    {
        public bool Valid { get; set; }
        public IList<SizeGuideLinks> Links { get; set; }
        public HowToMeasure MeasureInstructions { get; set; }
        public BrandLogo Logo { get; set; }
        public IList<SizeGuideSwitch> Switches { get; set; }
        public IList<SizeGuideTable> SizeGuideTables { get; set; }
    }

    /// <summary>
    /// A link to one table of the guide; Url is the table's anchor ("#...").
    /// </summary>
    public class SizeGuideLinks
    {
        public string Text { get; set; }
        public string Url { get; set; }
    }

    /// <summary>
    /// A measurement unit the tables can be shown in: Title is the key of the cells' measurements,
    /// Value the switch's label.
    /// </summary>
    public class SizeGuideSwitch
    {
        public string Title { get; set; }
        public string Value { get; set; }
        public bool Selected { get; set; }
    }

    public class BrandLogo
    {
        public string ImageUrl { get; set; }
        public string BackgroundColour { get; set; }
    }

    public class HowToMeasure
    {
        public string Header { get; set; }
        public string ImageUrl { get; set; }
        public IList<HowToMeasureInstruction> Instructions { get; set; }
    }

    /// <summary>
    /// One numbered step of how to measure.
    /// </summary>
    public class HowToMeasureInstruction
    {
        public int Index { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }

    public class SizeGuideTable
    {
        /// <summary>
        /// The table's anchor, which its link's Url names after "#".
        /// </summary>
        public string Id { get; set; }
        public string Title { get; set; }
        public IList<SizingGuideRow> Rows { get; set; }
    }

    public class SizingGuideRow
    {
        public bool IsHeader { get; set; }
        public IList<SizingGuideCell> Cells { get; set; }
    }

    /// <summary>
    /// A cell shows its Title, followed by its measurement in the selected unit (keyed by the
    /// switch's Title).
    /// </summary>
    public class SizingGuideCell
    {
        public string Title { get; set; }
        public Dictionary<string, string> Measurements { get; set; }
    }
}
