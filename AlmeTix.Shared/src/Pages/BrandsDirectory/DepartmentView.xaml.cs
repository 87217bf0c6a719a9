/*
 * Drives a picker view's decoration: a chevron rotates to 180 degrees over 250 ms when focus
 * arrives and back to 0 when it leaves. Tapping the image focuses the picker, and flow-direction
 * changes move the picker's 10-unit margin to the leading side.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlmeTix.Shared.Extensions;

namespace AlmeTix.Shared.Pages.BrandsDirectory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DepartmentView : ContentView
    {
        public DepartmentView()
        {
            InitializeComponent();
        }

        void VisualElement_OnFocused(object sender, FocusEventArgs e)
            => Task.Run(async () =>
            {
                return await Chevron.RotateTo(180, 250, Easing.Linear);
            });

        async void VisualElement_OnUnfocused(object sender, FocusEventArgs e)
        {
            // Returns the chevron to its resting angle with the same linear 250 ms timing.
            await Chevron.RotateTo(0, 250, Easing.Linear);
        }

        void OnImageTapped(object sender, System.EventArgs e)
        {
            DepartmentPicker.Focus();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only flow-direction changes recompute the margin; in right-to-left layouts the
            // 10-unit gap sits on the right.
            if (propertyName == nameof(this.FlowDirection))
            {
                PickerStackLayout.Margin = this.IsRtl() ? new Thickness(0, 0, 10, 0) : new Thickness(10, 0, 0, 0);
            }
        }
    }
}
