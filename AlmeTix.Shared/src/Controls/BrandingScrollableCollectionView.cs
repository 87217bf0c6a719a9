/*
 * Publishes the first letter of the brand group at the top of a grouped, scrolling brand list, and
 * scrolls to a group when a group index is set. On each scroll, OnScrolled measures one laid-out
 * group header and one brand label and corrects the offset on Android. FindVisibleBrand then adds
 * up group heights until the total passes that offset. OnSizeAllocated records orientation and a
 * rotation flag, picks the column count on iOS, and stores any height drop that the Android
 * correction later subtracts.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using AlmeTix.Shared.Models.BrandsDirectory;
using Xamarin.Essentials;
using Xamarin.Forms;
using AlmeTix.Shared.Models.AZBrands;

namespace AlmeTix.Shared.Controls
{
    public class BrandingScrollableCollectionView : StickyHeaderCollectionView
    {
        /// <summary>
        /// Current and previous allocated heights, kept by VerticalScrollOffsetFix to detect the
        /// view shrinking.
        /// </summary>
        private double _height;
        private double _oldHeight;
        /// <summary>
        /// Size of the last height drop; on Android in portrait before any rotation it is
        /// subtracted from the scroll offset.
        /// </summary>
        private double _scrollOffset;
        /// <summary>
        /// Orientation seen at the last size allocation, compared with the new one to spot a
        /// landscape-to-portrait turn.
        /// </summary>
        private DisplayOrientation _orientation;
        private bool _wasRotated;
        /// <summary>
        /// Two-way, so a bound view model receives the first letter of the group at the top, or
        /// null when no group is found.
        /// </summary>
        public static readonly BindableProperty FirstCharacterVisibleProperty = BindableProperty.Create(nameof(FirstCharacterVisible), typeof(string),
                                                                                           typeof(AutoScrollableCollectionView), null,
                                                                                           BindingMode.TwoWay);

        public static readonly BindableProperty ScrollToGroupIndexProperty = BindableProperty.Create(nameof(ScrollToGroupIndex), typeof(int),
                                                                                           typeof(AutoScrollableCollectionView), null,
                                                                                           BindingMode.TwoWay);

        public static readonly BindableProperty ScrollToItemIndexProperty = BindableProperty.Create(nameof(ScrollToItemIndex), typeof(int),
                                                                                           typeof(AutoScrollableCollectionView), null,
                                                                                           BindingMode.TwoWay);

        public static readonly BindableProperty HandleRotationProperty = BindableProperty.Create(nameof(HandleRotation), typeof(bool),
                                                                                           typeof(AutoScrollableCollectionView),
                                                                                           null, BindingMode.TwoWay);
        /// <summary>
        /// Grid column count set by SetColumns on iOS; FindVisibleBrand uses it there to turn a
        /// group's item count into rows.
        /// </summary>
        public int Columns { get; set; }

        public string FirstCharacterVisible
        {
            get => (string)GetValue(FirstCharacterVisibleProperty);
            set => SetValue(FirstCharacterVisibleProperty, value);
        }

        public int ScrollToGroupIndex
        {
            get => (int)GetValue(ScrollToGroupIndexProperty);
            set => SetValue(ScrollToGroupIndexProperty, value);
        }

        public int ScrollToItemIndex
        {
            get => (int)GetValue(ScrollToItemIndexProperty);
            set => SetValue(ScrollToItemIndexProperty, value);
        }

        public bool HandleRotation
        {
            get
            {
                // Reading returns the stored flag and clears it at once, so a true value is seen
                // only by the first read after it is set.
                var value = (bool)GetValue(HandleRotationProperty);
                HandleRotation = false;
                return value;
            }
            set => SetValue(HandleRotationProperty, value);
        }

        protected override void OnScrolled(ItemsViewScrolledEventArgs e)
        {
            var brands = ItemsSource as ObservableCollection<BrandLettersGroup>;

            // Heights come from the first StackLayout and the first Label with a height above 1,
            // which skips children not yet laid out; both fall back to 0.
            var headerBrand = LogicalChildren.FirstOrDefault(l => l is StackLayout && ((VisualElement) l).Height > 1) as StackLayout;
            var labelBrand = LogicalChildren.FirstOrDefault(l => l is Label && ((VisualElement) l).Height > 1) as Label;

            var groupHeaderHeight = headerBrand?.Height ?? 0;
            var rowHeight = labelBrand?.Height ?? 0;
            var scrollOffset = e.VerticalOffset;

            // On Android in portrait with no landscape-to-portrait turn seen, the last height drop
            // is taken off and 1 added: offset 500 after a 60 drop becomes 441. Landscape, or any
            // time after such a turn, uses the raw offset.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                if (_orientation == DisplayOrientation.Landscape)
                {
                    scrollOffset = e.VerticalOffset;
                }
                else if (_wasRotated)
                {
                    scrollOffset = e.VerticalOffset;
                }
                else
                {
                    scrollOffset = e.VerticalOffset - _scrollOffset + 1;
                }
            }
            
            var visibleBrand = FindVisibleBrand(scrollOffset, brands, rowHeight, groupHeaderHeight);
            // Null when no group is found; otherwise the first character of the first brand name
            // in that group.
            FirstCharacterVisible = visibleBrand?.Name.FirstOrDefault().ToString();

            base.OnScrolled(e);
        }

        /// <summary>
        /// Adds each group's content height plus one header height per group passed, and stops once
        /// that total plus four rows reaches the offset or the groups run out. The first brand of
        /// the last group visited is returned. On iOS with row 40, header 30, 3 columns, offset 500
        /// and groups of 5, 4 and 7 brands, 340 exceeds 110 and 220 but not 370, so the third group
        /// is chosen. On platforms other than Android and iOS, only header heights count.
        /// </summary>
        private BrandLabelModel FindVisibleBrand(double scrollOffset, ObservableCollection<BrandLettersGroup> brands,
                                                                double rowHeight, double groupHeaderHeight)
        {
            var allScrolledBrandsHeight = 0d;
            var i = 0;
            BrandLabelModel currentBrand;

            if (brands == null || brands.Count == 0)
            {
                return null;
            }

            do
            {
                currentBrand = brands[i]?.FirstOrDefault();

                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    allScrolledBrandsHeight += brands[i].Count * rowHeight;
                }
                else if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    var rowsCount = AllScrolledRows(brands[i].Count, Columns);
                    allScrolledBrandsHeight += rowsCount * rowHeight;
                }
                
                i++;
                
            } while (scrollOffset - rowHeight*4 > allScrolledBrandsHeight + groupHeaderHeight * i && i < brands.Count);

            return currentBrand;
        }

        /// <summary>
        /// Ceiling division: 7 brands in 3 columns gives 2 full rows plus 1 for the remainder, so
        /// 3. Needs a non-zero column count, which SetColumns always provides.
        /// </summary>
        private static double AllScrolledRows(int brandsCount, int columns)
        {
            var rows = Math.Floor((double) brandsCount / columns);

            if (brandsCount % columns > 0)
            {
                return rows + 1;
            }
            
            return rows;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Only a landscape-to-portrait turn sets the flag; this class never clears it, so once
            // set the Android offset correction stays off.
            if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait
                && _orientation == DisplayOrientation.Landscape)
            {
                _wasRotated = true;
            }

            _orientation = DeviceDisplay.MainDisplayInfo.Orientation;

            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                SetColumns();
            }
            else if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                ItemSizingStrategy = ItemSizingStrategy.MeasureAllItems;
            }
            
            VerticalScrollOffsetFix(height);
        }

        /// <summary>
        /// Only a shrink from a positive height updates _scrollOffset: 800 to 740 stores 60.
        /// Growth, or a first allocation, leaves it as it was.
        /// </summary>
        private void VerticalScrollOffsetFix(double height)
        {
            _oldHeight = _height;
            _height = height;

            if (_oldHeight > _height && _oldHeight > 0)
            {
                _scrollOffset = Math.Abs(_oldHeight - _height);
            }
        }

        /// <summary>
        /// Tablets get 3 columns in portrait when the display width is at least 768, and 4 in
        /// landscape when it is at least 1024; every other case, phones included, gets 1. A new
        /// grid layout replaces the old one on every call.
        /// </summary>
        private void SetColumns()
        {
            ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem;

            var width = DeviceDisplay.MainDisplayInfo.Width;

            var indexColumns = DeviceDisplay.MainDisplayInfo.Orientation switch
            {
                DisplayOrientation.Portrait
                    when DeviceInfo.Idiom == DeviceIdiom.Tablet && width >= 768 => 3,
                DisplayOrientation.Landscape
                    when DeviceInfo.Idiom == DeviceIdiom.Tablet && width >= 1024 => 4,
                _ => 1
            };

            Columns = indexColumns;

            ItemsLayout = new GridItemsLayout(indexColumns, ItemsLayoutOrientation.Vertical);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // A letter chosen in the selector brings its group to the top.
            if (propertyName == nameof(ScrollToGroupIndex))
            {
                // Scrolls to item 0 of the chosen group and aligns it with the start of the view.
                ScrollTo(0, ScrollToGroupIndex, ScrollToPosition.Start);
            }
        }

        /// <summary>
        /// Uses the same label lookup as OnScrolled, so it returns 0 until a brand label has been
        /// laid out.
        /// </summary>
        public double BrandLabelHeight
        {
            get
            {
                var brandItem = LogicalChildren.FirstOrDefault(l => l is Label && ((VisualElement) l).Height > 1) as Label;
                var brandItemHeight = brandItem?.Height ?? 0;

                return brandItemHeight;
            }
        }

        /// <summary>
        /// Uses the same header lookup as OnScrolled, so it returns 0 until a group header has been
        /// laid out.
        /// </summary>
        public double GroupHeaderHeight
        {
            get
            {
                var brandGroupHeader = LogicalChildren.FirstOrDefault(l =>
                    l is StackLayout && ((VisualElement) l).Height > 1) as StackLayout;
                var brandGroupHeight = brandGroupHeader?.Height ?? 0;

                return brandGroupHeight;
            }
        }
    }
}
