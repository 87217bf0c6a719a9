using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AlmeTix.Shared.ProductPeek
{
    /// <summary>
    /// The product peek popup: its ProductPeekLayout places the carousel area (named
    /// CarouselLayout) and the options (OptionsLayout: the item number and close) for the
    /// orientation; the page fades while closing.
    /// </summary>
    public class ProductPeekPage : ContentPage
    {
        public ProductPeekPage()
        {
            BackgroundColor = Color.Transparent;

            var carouselLayout = new ContentView { BackgroundColor = Color.White };
            var itemNumber = new Label { VerticalOptions = LayoutOptions.Center };
            itemNumber.SetBinding(Label.TextProperty, nameof(ProductPeekViewModel.ItemNumber));
            var close = new Button { Text = "Close", HorizontalOptions = LayoutOptions.EndAndExpand };
            close.SetBinding(Button.CommandProperty, nameof(ProductPeekViewModel.CloseCommand));
            var optionsLayout = new StackLayout { Orientation = StackOrientation.Horizontal, BackgroundColor = Color.White, Children = { itemNumber, close } };

            var layout = new ProductPeekLayout { Children = { carouselLayout, optionsLayout } };
            INameScope nameScope = new NameScope();
            NameScope.SetNameScope(layout, nameScope);
            nameScope.RegisterName("CarouselLayout", carouselLayout);
            nameScope.RegisterName("OptionsLayout", optionsLayout);

            layout.SetBinding(OpacityProperty, nameof(ProductPeekViewModel.IsClosing), converter: new Converters.BoolToObjectConverter { TrueValue = 0d, FalseValue = 1d });
            Content = layout;
        }
    }
}
