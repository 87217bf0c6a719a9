/*
 * Rotates the chevron icon whenever this view's flow direction changes: -180 degrees under
 * right-to-left, 0 otherwise, via an animated rotation.
 */
using AlmeTix.Shared.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Pdp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LinkView : ContentView
    {
        public LinkView()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged(
            [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (propertyName == nameof(FlowDirection))
            {
                // The rotation task is discarded, so the change does not wait for the animation to
                // finish.
                _ = ChevronIcon.RotateTo(this.IsRtl() ? -180 : 0);
            }

            base.OnPropertyChanged(propertyName);
        }
    }
}
