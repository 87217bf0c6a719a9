using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// View of BrowseOnlyModeComponentViewModel, shown while it is visible.
    /// </summary>
    public class BrowseOnlyModeView : ContentView
    {
        public BrowseOnlyModeView()
        {
            this.SetBinding(IsVisibleProperty, nameof(BrowseOnlyModeComponentViewModel.IsVisible));
        }
    }
}
