using AlmeTix.Shared.Converters;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The bar over the top of the product page: back, the product's title and share. It is
    /// see-through over the images and turns solid, showing the title, once the page is scrolled
    /// down (TitleHeaderComponentViewModel.IsTransparent).
    /// </summary>
    public class TitleHeaderView : ContentView
    {
        public TitleHeaderView()
        {
            AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0, 0, 1, AbsoluteLayout.AutoSize));

            var back = new ImageButton { Source = "pdp_chevron_left", BackgroundColor = Color.Transparent, WidthRequest = 44, HeightRequest = 44 };
            back.SetBinding(ImageButton.CommandProperty, "Shared.BackCommand");
            AutomationProperties.SetName(back, "Back");

            var title = new Label { VerticalOptions = LayoutOptions.Center, LineBreakMode = LineBreakMode.TailTruncation };
            title.SetBinding(Label.TextProperty, nameof(TitleHeaderComponentViewModel.ProductTitle));
            title.SetBinding(IsVisibleProperty, nameof(TitleHeaderComponentViewModel.IsTransparent), converter: new Xamarin.CommunityToolkit.Converters.InvertedBoolConverter());

            var share = new ImageButton { Source = "share", BackgroundColor = Color.Transparent, WidthRequest = 44, HeightRequest = 44 };
            share.SetBinding(ImageButton.CommandProperty, "Shared.Sharing.ShareCommand");
            share.SetBinding(IsVisibleProperty, nameof(TitleHeaderComponentViewModel.ShowShareButton));
            AutomationProperties.SetName(share, "Share");

            var bar = new Grid { ColumnDefinitions = { new ColumnDefinition { Width = 44 }, new ColumnDefinition(), new ColumnDefinition { Width = 44 } } };
            bar.Children.Add(back, 0, 0);
            bar.Children.Add(title, 1, 0);
            bar.Children.Add(share, 2, 0);
            bar.SetBinding(BackgroundColorProperty, nameof(TitleHeaderComponentViewModel.IsTransparent), converter: new BoolToObjectConverter { TrueValue = Color.Transparent, FalseValue = Color.White });
            Content = bar;
        }
    }
}
