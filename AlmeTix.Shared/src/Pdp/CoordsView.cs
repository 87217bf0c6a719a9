using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// View of CoordsComponentViewModel, shown while it is visible.
    /// </summary>
    public class CoordsView : ContentView
    {
        public CoordsView()
        {
            this.SetBinding(IsVisibleProperty, nameof(CoordsComponentViewModel.IsVisible));
        }
    }
}
