/*
 * Page for a ProductColorSelectorViewModel that sets its layout direction from the client session
 * and passes appear and disappear events to the view model.
 */
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels.ProductColorSelector;

namespace AlmeTix.Shared.Pages
{
    public partial class ColourListPage : BaseContentPage<ProductColorSelectorViewModel>
    {
        public ColourListPage ()
        {
            InitializeComponent ();
            // The new direction is derived from the page's current value and the session resolved
            // from the container.
            FlowDirection = FlowDirectionExtensions.DetermineFlowDirection(FlowDirection,IoCContainer.Current.Resolve<IClientSession>());
        }

        protected override void OnAppearing()
        {
            // The forwarded call is skipped when the binding context is null or another type.
            base.OnAppearing();
            (BindingContext as ProductColorSelectorViewModel)?.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as ProductColorSelectorViewModel)?.OnDisappearing();
        }
    }
}
