using AlmeTix.Shared.Controls;
using Xamarin.Forms;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// The page the app shows for a product list view model: a branded title and the quick filter
    /// chips above the tiles, two to a row, each drawn by the brand's template selector. Nearing
    /// the end of the loaded tiles asks the view model for more, and scrolling is reported to it.
    /// </summary>
    public class PlpPage : ContentPage, IPlpPageListener
    {
        private const int ColumnCount = 2;
        private readonly CollectionView _collectionView;

        public PlpPage(IPlpDataTemplateSelector dataTemplateSelector)
        {
            var title = new Label { FontAttributes = FontAttributes.Bold, Margin = new Thickness(16, 8) };
            title.SetBinding(Label.TextProperty, nameof(IPlpViewModel.BrandedTitle));
            title.SetBinding(IsVisibleProperty, nameof(IPlpViewModel.ShowBranded));

            var quickFilters = new QuickFiltersView();
            quickFilters.SetBinding(QuickFiltersView.ShowQuickFilterImagesProperty, nameof(IPlpViewModel.ShowQuickFilterImages));
            quickFilters.SetBinding(QuickFiltersView.QuickFiltersProperty, nameof(IPlpViewModel.QuickFilters));
            quickFilters.SetBinding(QuickFiltersView.QuickFilterSelectedCommandProperty, nameof(IPlpViewModel.QuickFilterSelected));

            _collectionView = new CollectionView
            {
                Header = new StackLayout { Children = { title, quickFilters } },
                ItemsLayout = new GridItemsLayout(ColumnCount, ItemsLayoutOrientation.Vertical),
                ItemTemplate = dataTemplateSelector as DataTemplateSelector
            };
            _collectionView.SetBinding(ItemsView.ItemsSourceProperty, $"{nameof(IPlpViewModel.Products)}.{nameof(IProductCollection.List)}");
            _collectionView.SetBinding(ItemsView.RemainingItemsThresholdProperty, nameof(IPlpViewModel.GetMoreProductsThreshold));
            _collectionView.SetBinding(ItemsView.RemainingItemsThresholdReachedCommandProperty, nameof(IPlpViewModel.GetMoreProductsCommand));
            _collectionView.Scrolled += CollectionView_Scrolled;

            Content = _collectionView;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            (BindingContext as IPlpViewModel)?.SetProductListPageListener(this);
        }

        public void ResetScroll(bool isAnimated)
            => Device.BeginInvokeOnMainThread(() => _collectionView.ScrollTo(0, -1, Xamarin.Forms.ScrollToPosition.Start, isAnimated));

        public void ScrollToPosition(int position)
            => Device.BeginInvokeOnMainThread(() => _collectionView.ScrollTo(position, -1, Xamarin.Forms.ScrollToPosition.Start, false));

        /// <summary>
        /// The list's full height is taken from the rows scrolled through so far: their average
        /// height times the rows of all loaded tiles.
        /// </summary>
        private void CollectionView_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            if (!(BindingContext is IPlpViewModel viewModel))
            {
                return;
            }

            var rowsSeen = e.LastVisibleItemIndex / ColumnCount + 1;
            var rows = (viewModel.Products.List.Count + ColumnCount - 1) / ColumnCount;
            var contentHeight = (e.VerticalOffset + _collectionView.Height) / rowsSeen * rows;
            viewModel.DidScroll(e.VerticalDelta, e.VerticalOffset, contentHeight, e.LastVisibleItemIndex);
        }
    }
}
