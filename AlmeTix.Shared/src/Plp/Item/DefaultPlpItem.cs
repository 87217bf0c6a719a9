using System.Collections.Generic;
using System.Linq;

namespace AlmeTix.Shared.Plp.Item
{
    /// <summary>
    /// Default PLP item data
    /// </summary>
    public class DefaultPlpItem : BasePlpItem
    {
        /// <summary>
        /// TP Style Number - Used to lookup additional data
        /// </summary>
        public string ItemNumber { get; set; }

        /// <summary>
        /// List of item colors
        /// </summary>
        public IList<PlpItemColor> Colors { get; set; } = new List<PlpItemColor>();

        /// <summary>
        /// Item brand name
        /// </summary>
        public string Brand { get; set; }

        /// <summary>
        /// Item category
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Item range
        /// </summary>
        public string Range { get; set; }

        /// <summary>
        /// Full product name including colour name
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// TP style description
        /// </summary>
        public string TPStyleDescription { get; set; }

        /// <summary>
        /// TP Search Description
        /// </summary>
        public string TPSearchDescription { get; set; }

        /// <summary>
        /// uk clearance
        /// </summary>
        public bool IsUkSaleClearance { get; set; }

        /// <summary>
        /// Item set main item
        /// </summary>
        public PlpItemSetItem ItemSetMainItem { get; set; }

        /// <summary>
        /// List of other item set items
        /// </summary>
        public IList<PlpItemSetItem> ItemSetOtherItems { get; set; } = new List<PlpItemSetItem>();

        /// <summary>
        /// Item is an item set
        /// </summary>
        public bool IsItemSet { get; set; }

        /// <summary>
        /// Should the app show color chips
        /// </summary>
        public bool ShouldShowColorChips { get; set; }

        /// <summary>
        /// Null when the index is past the end, e.g. index 2 with two colours, or when there are no
        /// colours.
        /// </summary>
        public PlpItemColor CurrentColor => Colors.ElementAtOrDefault(CurrentColorIndex);

        /// <summary>
        /// Starts on the first colour.
        /// </summary>
        private int _currentColorIndex = 0;

        /// <summary>
        /// Selected color
        /// </summary>
        public int CurrentColorIndex
        {
            get => _currentColorIndex;
            set
            {
                // CurrentColor is computed, so its change is raised here, and only when the index
                // actually changed. Assigning a new Colors list raises nothing.
                if (SetProperty(ref _currentColorIndex, value))
                {
                    OnPropertyChanged(nameof(CurrentColor));
                }
            }
        }
    }
}
