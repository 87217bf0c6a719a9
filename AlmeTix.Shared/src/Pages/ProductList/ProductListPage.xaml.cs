/*
 * Code-behind for the product list page. The constructor builds a layout helper from the
 * collection view, header frame and background, sets the flow direction from the resolved client
 * session, and passes the helper and view model to the data template selector. When the binding
 * context becomes a ProductListViewModel, the helper, the selector and the view model's listener
 * registration are updated. Size changes and scroll events are forwarded to the helper.
 */
using System;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Pages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.ProductList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Pages.ProductList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductListPage : BaseContentPage<IProductListViewModel>, IProductListPageListener
    {
        public ProductListPageLayoutProperties LayoutProperties { get; }

        public ProductListPage()
        {
            this.InitializeComponent();

            // If the binding context is not yet a ProductListViewModel, the 'as' casts give null
            // here; OnBindingContextChanged later supplies the view model.
            this.LayoutProperties = new ProductListPageLayoutProperties(this.BindingContext as ProductListViewModel, this.ProductCollectionView, this.HeaderFrame, this.CollectionBackground);

            this.FlowDirection = this.FlowDirection.DetermineFlowDirection(IoCContainer.Current.Resolve<IClientSession>());
            // Must run after the flow direction is assigned, because it reads that value.
            this.FixHeaderRtl();

            this.DataTemplateSelector.LayoutProperties = LayoutProperties;
            this.DataTemplateSelector.ProductList = this.BindingContext as ProductListViewModel;
        }

        private void FixHeaderRtl()
        {
            if(this.FlowDirection == FlowDirection.RightToLeft)
            {
                // Mirrors the header horizontally under right-to-left layout.
                this.HeaderFrame.ScaleX = -1;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if(this.BindingContext is ProductListViewModel vmToListen)
            {
                LayoutProperties.UpdateViewModel(vmToListen);
                this.DataTemplateSelector.ProductList = vmToListen;
                vmToListen.SetProductListPageListener(this);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clears the selection so the same item can be selected again after returning.
            this.ProductCollectionView.SelectedItem = null;
        }

        public void ResetScroll()
        {
            // The scroll is queued on the main thread because the caller may be on another thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Scrolls to item 0 without animation; the -1 group index means no group.
                this.ProductCollectionView.ScrollTo(0, -1, ScrollToPosition.MakeVisible, false);
            });
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            this.LayoutProperties.UpdatePageSize(width, height);
        }

        void CollectionView_Scrolled(System.Object sender, Xamarin.Forms.ItemsViewScrolledEventArgs e)
        {
            if(this.BindingContext is  ProductListViewModel productListVm)
            {
                LayoutProperties.DidScroll(productListVm, e);
            }
        }
    }
}
