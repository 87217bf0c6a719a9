using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// Quantity chooser: minus, the quantity, plus.
    /// </summary>
    public class TransactionsView : ContentView
    {
        public TransactionsView()
        {
            var decrease = new Button { Text = "-", WidthRequest = 44 };
            decrease.SetBinding(Button.CommandProperty, nameof(TransactionsComponentViewModel.DecreaseQuantityCommand));
            var quantity = new Label { VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, WidthRequest = 44 };
            quantity.SetBinding(Label.TextProperty, nameof(TransactionsComponentViewModel.Quantity));
            var increase = new Button { Text = "+", WidthRequest = 44 };
            increase.SetBinding(Button.CommandProperty, nameof(TransactionsComponentViewModel.IncreaseQuantityCommand));
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { decrease, quantity, increase } };
        }
    }
}
