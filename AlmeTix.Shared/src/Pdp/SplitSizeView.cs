using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// View of SplitSizeComponentViewModel, shown while it is visible.
    /// </summary>
    public class SplitSizeView : ContentView
    {
        public SplitSizeView()
        {
            this.SetBinding(IsVisibleProperty, nameof(SplitSizeComponentViewModel.IsVisible));
        }
    }
}
