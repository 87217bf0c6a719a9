using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    public class ClientInfoView : ContentView
    {
        public ClientInfoView()
        {
            var label = new Label { TextType = TextType.Html, Margin = new Thickness(16, 8) };
            label.SetBinding(Label.TextProperty, nameof(ClientInfoComponentViewModel.HtmlContent));
            this.SetBinding(IsVisibleProperty, nameof(ClientInfoComponentViewModel.IsVisible));
            Content = label;
        }
    }
}
