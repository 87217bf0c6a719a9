using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    public class EvoucherDescriptionView : ContentView
    {
        public EvoucherDescriptionView()
        {
            var label = new Label { TextType = TextType.Html, Margin = new Thickness(16, 8) };
            label.SetBinding(Label.TextProperty, nameof(EvoucherDescriptionComponentViewModel.Description));
            this.SetBinding(IsVisibleProperty, nameof(EvoucherDescriptionComponentViewModel.IsVisible));
            Content = label;
        }
    }
}
