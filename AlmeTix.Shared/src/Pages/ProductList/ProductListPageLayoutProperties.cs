/*
 * Computes the product grid's cell dimensions and keeps the header and a background box in step
 * with the list. UpdatePageSize derives the column count and image size from page width, device
 * idiom and orientation. UpdateRowHeights then adds text-scaled row heights to give a cell height,
 * so it relies on ImageHeight already being set. Text-size changes, cell-type changes and new
 * widths all end in ForceCellUpdate, which re-measures cells and scrolls back to the item that was
 * in view.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using AlmeTix.Shared.Forms;
using AlmeTix.Shared.ViewModels.ProductList;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pages.ProductList
{
    public class ProductListPageLayoutProperties : INotifyPropertyChanged, IProductListPageGridProperties
    {
        private const int CollectionBackgroundOffset = 40;
        private const double PaddingCellTopForFlags = 4.0;
        private const double DefaultFavouriteRowHeight = 36;
        private const double DefaultDescriptionRowHeight = 32;
        private const double DefaultSetItemRowHeight = 24;

        private double _headerHeight;
        private double _cellHeight;
        /// <summary>
        /// Holds the offset from the previous DidScroll call; it is null before the first call and
        /// again after ForceCellUpdate.
        /// </summary>
        private double? _lastVerticalOffset;
        private bool _isPortrait;
        private double _previousWidth;
        private IProductListViewModel _viewModel;
        private int _firstItemIndex;
        private int _centerItemIndex;
        private readonly Frame _headerFrame;
        private readonly BoxView _collectionBackground;
        private readonly CollectionView _productCollectionView;
        private readonly BaseDynamicTypeHelper _dynamicTypeHelper;

        public event PropertyChangedEventHandler PropertyChanged;

        public ProductListPageLayoutProperties(IProductListViewModel viewModel, CollectionView productCollectionView, Frame headerFrame, BoxView collectionBackground)
        {
            _productCollectionView = productCollectionView;
            _headerFrame = headerFrame;
            _collectionBackground = collectionBackground;

            // A null view model here skips both the event subscriptions and the header update,
            // because _viewModel also starts null.
            UpdateViewModel(viewModel);

            _dynamicTypeHelper = IoCContainer.Current.Resolve<BaseDynamicTypeHelper>();
            _dynamicTypeHelper.TextSizeChanged += DynamicTypeHelper_TextSizeChanged;
        }

        public double ColumnOneWidth { get; private set; }

        public double ColumnTwoWidth { get; } = 32;

        public double ImageRowHeight => ImageHeight;

        public double FavouriteRowHeight { get; private set; }

        public double DescriptionRowHeight { get; private set; }

        public double SetItemRowHeight { get; private set; }

        public double VerticalItemSpacing { get; } = 14;

        public int ColumnCount { get; private set; } = 2;

        public double ImageWidth { get; private set; }

        public double ImageHeight { get; private set; }

        public double ColourTouchAreaWidth { get; private set; }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value has not
        /// changed.
        /// </summary>
        public double HeaderHeight
        {
            get => _headerHeight;

            set
            {
                _headerHeight = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HeaderHeight)));
            }
        }

        /// <summary>
        /// Moves both handlers from the old view model to the new one, then recomputes the header
        /// height; passing the same instance again does nothing.
        /// </summary>
        public void UpdateViewModel(IProductListViewModel newViewModel)
        {
            if (_viewModel != newViewModel)
            {
                if (_viewModel != null)
                {
                    _viewModel.CellTypeChanged -= ViewModel_CellTypeChanged;
                    _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
                }

                _viewModel = newViewModel;
                if (_viewModel != null)
                {
                    _viewModel.CellTypeChanged += ViewModel_CellTypeChanged;
                    _viewModel.PropertyChanged += ViewModel_PropertyChanged;
                }
                UpdateHeaderHeight();
            }
        }

        public void UpdatePageSize(double width, double height)
        {
            // Sometimes when rotating, we only get sent one SizeChanged.
            if (_previousWidth == width)
            {
                return;
            }
            // Because _previousWidth starts at 0, a first call with width 0 is also ignored. A
            // square page counts as landscape.
            _previousWidth = width;
            _isPortrait = height > width;

            int columnCount = CalculateColumnCount();
            ColumnCount = CalculateColumnCount();

            const int horizontalPadding = 16;
            int horizontalSpacingTotal = columnCount * (horizontalPadding * 2);

            // A phone in portrait 400 wide gives 2 columns and 2 × 32 = 64 of padding. ImageWidth
            // is (400 - 64) / 2 = 168, ImageHeight 252, the colour touch area 84 and the first
            // column 168 - 32 - 6 = 130.
            ImageWidth = (width - horizontalSpacingTotal) / columnCount;
            ImageHeight = ImageWidth * 1.5;
            ColourTouchAreaWidth = ImageWidth / 2.0;
            ColumnOneWidth = ImageWidth - ColumnTwoWidth - 6;
            
            // The items layout is replaced only when it is not a grid or its span differs, so a
            // new width with the same column count keeps it.
            if ((_productCollectionView.ItemsLayout as GridItemsLayout)?.Span != columnCount)
            {
                _productCollectionView.ItemsLayout = new GridItemsLayout(ColumnCount, ItemsLayoutOrientation.Vertical)
                {
                    VerticalItemSpacing = 0
                };
            }
            
            ForceCellUpdate();
        }
        
        /// <summary>
        /// The favourite and set-item rows never drop below their defaults. If each scaled value
        /// equals its default and ImageHeight is 252, the cell height is 252 + 36 + 32 + 24 + 24 +
        /// 4 + 14 = 386.
        /// </summary>
        public void UpdateRowHeights()
        {
            FavouriteRowHeight = Math.Max(DefaultFavouriteRowHeight, _dynamicTypeHelper.Text.Scale(DefaultFavouriteRowHeight));
            DescriptionRowHeight = _dynamicTypeHelper.Text.Scale(DefaultDescriptionRowHeight);
            SetItemRowHeight = Math.Max(DefaultSetItemRowHeight, _dynamicTypeHelper.Text.Scale(DefaultSetItemRowHeight));
            
            _cellHeight = ImageHeight + FavouriteRowHeight + DescriptionRowHeight + SetItemRowHeight + SetItemRowHeight + PaddingCellTopForFlags + VerticalItemSpacing;
        }

        public void DidScroll(ProductListViewModel viewModel, ItemsViewScrolledEventArgs e)
        {
            _firstItemIndex = e.FirstVisibleItemIndex;
            _centerItemIndex = e.CenterItemIndex;

            // The reported offset is used when there is no earlier one or when it moved less than
            // four times the delta. From 1000 to 1010 with delta 10, the move of 10 is under 40,
            // so 1010 is used. A zero or negative delta never passes this test, so those events
            // use the previous offset plus the delta.
            double vertOffset = _lastVerticalOffset == null || Math.Abs(_lastVerticalOffset.Value - e.VerticalOffset) < PaddingCellTopForFlags * e.VerticalDelta
                ? e.VerticalOffset // Normal scrolling (simple)
                : _lastVerticalOffset.Value + e.VerticalDelta; // Probably scrolled to top or bottom very fast

            _lastVerticalOffset = e.VerticalOffset;

            // For example, 25 products in 2 columns make 13 rows, so the estimated list height is
            // 13 × cell height plus the header.
            int cellCount = (int) Math.Ceiling(viewModel.Products.Count / (double) ColumnCount);
            double listHeight = (cellCount * _cellHeight) + HeaderHeight;

            viewModel.DidScroll(e.VerticalDelta, vertOffset, listHeight, e.LastVisibleItemIndex);

            // With a header of 5, the background starts 45 down and reaches 0, where it stays,
            // after 45 of scrolling.
            double colBackgroundOffset = Math.Max(HeaderHeight + CollectionBackgroundOffset - vertOffset, 0);
            _collectionBackground.TranslationY = colBackgroundOffset;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IProductListViewModel.ShowBranded))
            {
                UpdateHeaderHeight();
                SetHeaderGradient();
            }
            
            if (e.PropertyName == nameof(IProductListViewModel.BrandedHeaderHeight))
            {
                UpdateHeaderHeight();
            }
        }

        private void ViewModel_CellTypeChanged(object sender, EventArgs e)
        {
            // Hands the work to the main thread, since ForceCellUpdate changes and scrolls the
            // CollectionView.
            Device.BeginInvokeOnMainThread(ForceCellUpdate);
        }

        private void SetHeaderGradient()
        {
            // Update gradient behind brand header
            var gradient = new LinearGradientBrush()
            {
                StartPoint = new Point(0, 0.5),
                EndPoint = new Point(0, 1),
                GradientStops = new GradientStopCollection
                {
                    new GradientStop {Color = Color.Transparent, Offset = 0.0f},
                    new GradientStop {Color = _viewModel.ShowBranded ? Color.FromHex("#CC000000") : Color.Transparent, Offset = 1.0f}
                }
            };

            // The brush is built on the calling thread and only assigned on the main thread. It
            // fades from transparent at mid-height to the fixed colour at the bottom when branded,
            // and stays transparent otherwise.
            Device.BeginInvokeOnMainThread(() =>
            {
                _headerFrame.Background = gradient;
            });
        }

        private int CalculateColumnCount()
        {
            // Tablets get 3 columns in portrait and 5 in landscape, phones get 2 and 3, and any
            // other idiom keeps 2.
            int columnCount = 2;
            
            if (Device.Idiom == TargetIdiom.Tablet && _isPortrait)
            {
                columnCount = 3;
            }
            else if (Device.Idiom == TargetIdiom.Tablet && !_isPortrait)
            {
                columnCount = 5;
            }
            else if (Device.Idiom == TargetIdiom.Phone && _isPortrait)
            {
                columnCount = 2;
            }
            else if (Device.Idiom == TargetIdiom.Phone && !_isPortrait)
            {
                columnCount = 3;
            }

            return columnCount;
        }

        private void UpdateHeaderHeight()
        {
            int height = 5;
            if (_viewModel.ShowBranded)
            {
                height = _viewModel.BrandedHeaderHeight;
            }

            // The threshold command is detached while HeaderHeight raises PropertyChanged and the
            // background moves, then restored, so it cannot be invoked in between.
            ICommand preserve = _productCollectionView.RemainingItemsThresholdReachedCommand;
            _productCollectionView.RemainingItemsThresholdReachedCommand = null;
            HeaderHeight = height;
            UpdateCollectionBackgroundMargin(_firstItemIndex);
            _productCollectionView.RemainingItemsThresholdReachedCommand = preserve;
        }
        
        private void DynamicTypeHelper_TextSizeChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(ForceCellUpdate);
        }
        
        private void ForceCellUpdate()
        {
            _lastVerticalOffset = null;
            
            // Near the top, the first visible item is kept at the start; further down, the center
            // item is kept centred. With 2 columns, a first index of 1 scrolls to item 1, while a
            // first index of 10 scrolls to the center item.
            bool scrollToTop = _firstItemIndex <= ColumnCount;
            int itemToScrollTo = scrollToTop ? _firstItemIndex : _centerItemIndex;
            ScrollToPosition scrollPos = scrollToTop ? ScrollToPosition.Start : ScrollToPosition.Center;
            
            // Sizes are recomputed while every item is measured, and measuring then goes back to
            // the first item only.
            _productCollectionView.ItemSizingStrategy = ItemSizingStrategy.MeasureAllItems;
            UpdateHeaderHeight();
            UpdateRowHeights();
            _productCollectionView.ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem;
        
            // With a screen reader on, item 2 is brought into view before the jump to the kept
            // item.
            if (_viewModel.IsScreenReaderEnabled)
            {
                _productCollectionView.ScrollTo(2, -1, ScrollToPosition.MakeVisible, false);
            }

            _productCollectionView.ScrollTo(itemToScrollTo, -1, scrollPos, false);
            UpdateCollectionBackgroundMargin(itemToScrollTo);
        }
        
        private void UpdateCollectionBackgroundMargin(int itemIndex)
        {
            // The row's top is estimated as row × cell height. For example, item 7 with 3 columns
            // is row 2, giving 2 × cell height.
            double row = CalculateRow(itemIndex) * _cellHeight;
            double colBackgroundOffset = Math.Max(HeaderHeight + CollectionBackgroundOffset - row, 0);
            _collectionBackground.TranslationY = colBackgroundOffset;
        }
        
        private int CalculateRow(int itemIndex)
        {
            // This recomputes the count from idiom and orientation instead of reading ColumnCount;
            // both come from CalculateColumnCount.
            int columnCount = CalculateColumnCount();
            return itemIndex / columnCount;
        }
    }
}
