/*
 * Holds the display state of one product tile; the mapping service fills it in and views read it.
 * Only IsFavourite and AccessibilityLabel raise PropertyChanged, so bound views see later changes
 * to those two alone. Views must be refreshed some other way for changes to any other property.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    public class ProductListItem : INotifyPropertyChanged
    {
        private bool _isFavourite;
        private string _accessibilityLabel;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A single shared default instance: IsLoaded is false and both lists are empty. Because it
        /// is static, any change made to it shows up everywhere it is used.
        /// </summary>
        public static ProductListItem LoadingProductListItem { get; } = new ProductListItem();
        public string ImageUrl { get; set; }
        public string ItemNumber { get; set; }
        public string Title { get; set; }
        public double? AverageRating { get; set; }
        public string CurrentPrice { get; set; }
        public string WasPrice { get; set; }
        public ProductListItemColor Color { get; set; }
        /// <summary>
        /// Each read produces a new lazy sequence. When Color is set it comes first, so Color plus
        /// two OtherColors yields three entries.
        /// </summary>
        public IEnumerable<ProductListItemColor> AllColors
        {
            get
            {
                if (Color != null)
                {
                    return OtherColors.Prepend(Color);
                }
                return OtherColors;
            }
        }
        public bool IsItemSet { get; set; }
        public bool IsLoaded { get; set; }
        public bool IsDiscountedItem { get; set; }
        public bool IsPetite { get; set; }
        public bool IsTall { get; set; }
        public bool IsNewIn { get; set; }
        public bool IsFurtherReductions { get; set; }
        public bool IsSpecialOffer { get; set; }
        public bool IsSpecialEventItem { get; set; }
        public bool ShowIsFavourite { get; set; }
        public bool ShowRating { get; set; }

        /// <summary>
        /// Both lists start empty, so callers can Add to them and count them without null checks.
        /// </summary>
        public IList<ProductListItemColor> OtherColors { get; set; } = new List<ProductListItemColor>();
        public IList<ProductListItemSetItem> ItemSetOtherItems { get; set; } = new List<ProductListItemSetItem>();

        public ProductListItemSetItem ItemSetMainItem { get; set; }

        public bool IsFavourite
        {
            get
            {
                return _isFavourite;
            }
            set
            {
                // The notification fires on every set, even when the value is unchanged.
                _isFavourite = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsFavourite)));
            }
        }

        public string AccessibilityLabel
        {
            get
            {
                return _accessibilityLabel;
            }
            set
            {
                _accessibilityLabel = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AccessibilityLabel)));
            }
        }
    }
}
