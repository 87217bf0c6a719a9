using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsControl
{
    /// <summary>
    /// The page of a CmsContentViewModel (a page, as the fragment provider hosts it): its storefront
    /// modules stacked as on the home page. The height it is laid out at goes back to the view model.
    /// </summary>
    public class CmsContentView : ContentPage
    {
        public CmsContentView()
        {
            var modules = new CmsStorefrontStackLayout
            {
                ItemTemplateSelector = new CmsStorefrontDataTemplateSelector(),
            };
            modules.SetBinding(CmsStorefrontStackLayout.ItemsSourceProperty, nameof(CmsContentViewModel.CmsStorefrontViewModels));
            Content = new MeasuredFormsContent
            {
                Content = new StackLayout { Spacing = 16, VerticalOptions = LayoutOptions.Start, Children = { modules } },
            };
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (BindingContext is CmsContentViewModel viewModel)
            {
                viewModel.Height = height;
            }
        }
    }
}
