using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A product page's content as the catalogue returns it.
    /// </summary>
    public class Content
    {
        public string ProductName { get; set; }
        public bool RequestFailed { get; set; }
        public ShotMedia Media { get; set; }
        /// <summary>
        /// The shot the page shows: its styles and, for gift cards, the predefined messages.
        /// </summary>
        public Shot Shot { get; set; }
        public ProductStyle Style { get; set; }
        /// <summary>
        /// The colour shown, with the options (sizes) it can be bought in.
        /// </summary>
        public ItemOptionInfo Colour { get; set; }
        /// <summary>
        /// The catalogue's hierarchy down to the product's spreads and shots.
        /// </summary>
        public List<ContentDepartment> Departments { get; set; }
    }

    public class ContentDepartment
    {
        public List<ContentCollection> Collections { get; set; }
    }

    public class ContentCollection
    {
        public List<Story> Stories { get; set; }
    }

    public class Story
    {
        public List<Spread> Spreads { get; set; }
    }
}
