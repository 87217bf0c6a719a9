using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The e-voucher's design (opens the design selector) and its value picker.
    /// </summary>
    public class EvoucherOptionsView : ContentView
    {
        public EvoucherOptionsView()
        {
            var design = new Button();
            design.SetBinding(Button.TextProperty, nameof(EvoucherOptionsComponentViewModel.SelectedDesign));
            design.SetBinding(Button.CommandProperty, nameof(EvoucherOptionsComponentViewModel.DesignSelectionCommand));

            var value = new Picker { ItemDisplayBinding = new Binding("Name") };
            value.SetBinding(Picker.ItemsSourceProperty, nameof(EvoucherOptionsComponentViewModel.ValueOptions));
            value.SetBinding(Picker.SelectedItemProperty, nameof(EvoucherOptionsComponentViewModel.SelectedOption));

            this.SetBinding(IsVisibleProperty, nameof(EvoucherOptionsComponentViewModel.IsVisible));
            Content = new StackLayout { Padding = new Thickness(16, 8), Children = { design, value } };
        }
    }
}
