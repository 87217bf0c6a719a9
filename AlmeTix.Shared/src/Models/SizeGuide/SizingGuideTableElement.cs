using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Models.SizeGuide
{
    /// <summary>
    /// The sizing guide's screen rows in display order.
    /// </summary>
    public class SizingGuideTableElementList
    {
        public List<SizingGuideTableElement> Elements { get; } = new List<SizingGuideTableElement>();
    }

    /// <summary>
    /// One row of the sizing guide screen: the logo, the unit switches with the table links, a
    /// table, the measuring instructions or the error; TableIDNumber is its position in the list.
    /// </summary>
    public class SizingGuideTableElement
    {
        public SizingGuideTableElement(SizingGuideElementType elementType, int tableIdNumber)
        {
            ElementType = elementType;
            TableIDNumber = tableIdNumber;
        }

        public SizingGuideElementType ElementType { get; }
        public int TableIDNumber { get; }
        public BrandLogo Logo { get; set; }
        public IList<SizeGuideSwitch> Switches { get; set; }
        public IList<SizeGuideLinks> links { get; set; }
        public SizeGuideTable sizeGuideTables { get; set; }
        public HowToMeasure measureInstructions { get; set; }

        /// <summary>
        /// The anchor a table link ("#" + id) scrolls to; null for rows that are not tables.
        /// </summary>
        public string LinkId() => sizeGuideTables?.Id;
    }
}
