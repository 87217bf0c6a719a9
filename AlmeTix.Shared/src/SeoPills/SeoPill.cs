using System.Collections.Generic;
using System.Windows.Input;

namespace AlmeTix.Shared.SeoPills
{
    /// <summary>
    /// A related search ("pill") offered for a search result.
    /// </summary>
    public class SeoPill
    {
        public string Title { get; set; }
    }

    /// <summary>
    /// One pill as a PLP tile shows it: the pill, the search it relates to (shown after the
    /// pill's title) and the command a tap runs, with the option as parameter.
    /// </summary>
    public class SeoPillTileOption
    {
        public SeoPill Pill { get; set; }
        public string SearchTitle { get; set; }
        public ICommand Command { get; set; }
    }

    /// <summary>
    /// A tile of pills that ISeoPillContext makes to put into a product list.
    /// </summary>
    public class SeoPillTile
    {
        public IReadOnlyList<SeoPillTileOption> Options { get; set; }
    }
}
