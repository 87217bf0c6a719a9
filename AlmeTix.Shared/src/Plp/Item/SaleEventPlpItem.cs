using AlmeTix.Shared.Models;
using System.Collections.Generic;
using System.Linq;

namespace AlmeTix.Shared.Plp.Item
{
    /// <summary>
    /// SaleEvent PLP item data
    /// </summary>
    public class SaleEventPlpItem : DefaultPlpItem
    {
        /// <summary>
        /// List of item options
        /// </summary>
        public IReadOnlyList<ItemInfoOption> Options { get; set; }

        /// <summary>
        /// Starts true, so add to bag is available until the item says otherwise.
        /// SaleEventPlpItemView listens for changes to this property.
        /// </summary>
        private bool _isAddToBagEnabled = true;
        public bool IsAddToBagEnabled
        {
            get => _isAddToBagEnabled;
            set => SetProperty(ref _isAddToBagEnabled, value);
        }

        /// <summary>
        /// Size summary
        /// </summary>
        public string SizeSummary { get; set; }

        /// <summary>
        /// Selected options for price and inventory. Can be null
        /// </summary>
        private ItemInfoOption _activeOption;
        /// <summary>
        /// Along with IsAddToBagEnabled and CurrentColorIndex, this raises change notifications.
        /// The plain auto properties do not.
        /// </summary>
        public ItemInfoOption ActiveOption
        {
            get => _activeOption;
            set => SetProperty(ref _activeOption, value);
        }

        /// <summary>
        /// Material composition
        /// </summary>
        public string Composition { get; set; }

        /// <summary>
        /// Special offer indicator of the first color
        /// </summary>
        public bool IsSpecialOffer => Colors.FirstOrDefault()?.IsSpecialOffer ?? false;

        /// <summary>
        /// Item price history
        /// </summary>
        public IReadOnlyList<PriceHistory> PriceHistory { get; set; }
    }
}
