using Xamarin.Forms;

namespace AlmeTix.Shared.SizeSelector
{
    /// <summary>
    /// The size list shown inside the size selection sheet: each size with its stock, the chosen
    /// one selected; stock check and add to bag below.
    /// </summary>
    public class SizeSelectorReducedPage : ContentView
    {
        public SizeSelectorReducedPage()
        {
            var sizes = new CollectionView
            {
                SelectionMode = SelectionMode.Single,
                ItemTemplate = new DataTemplate(() =>
                {
                    var text = new Label { VerticalOptions = LayoutOptions.Center };
                    text.SetBinding(Label.TextProperty, nameof(SizeOption.Text));
                    var status = new Label { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.EndAndExpand };
                    status.SetBinding(Label.TextProperty, nameof(SizeOption.Status));
                    var findSimilar = new Button { Text = "Find Similar" };
                    findSimilar.SetBinding(IsVisibleProperty, nameof(SizeOption.CanFindSimilar));
                    findSimilar.SetBinding(Button.CommandProperty, nameof(SizeOption.FindSimilarCommand));
                    findSimilar.SetBinding(Button.CommandParameterProperty, ".");
                    var row = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(16, 12), Children = { text, status, findSimilar } };
                    row.SetBinding(OpacityProperty, nameof(SizeOption.IsEnabled), converter: new Converters.BoolToObjectConverter { TrueValue = 1d, FalseValue = 0.4d });
                    return row;
                })
            };
            sizes.SetBinding(ItemsView.ItemsSourceProperty, nameof(SizeSelectorReducedViewModel.SizeOptions));
            sizes.SetBinding(SelectableItemsView.SelectedItemProperty, nameof(SizeSelectorReducedViewModel.SelectedSizeOption), BindingMode.TwoWay);

            var stockCheck = new Button { Text = "Stock Check & Reserve" };
            stockCheck.SetBinding(Button.CommandProperty, nameof(SizeSelectorReducedViewModel.StockCheckCommand));
            var addToBag = new Button { Text = "Add To Bag" };
            addToBag.SetBinding(Button.CommandProperty, nameof(SizeSelectorReducedViewModel.AddToBagCommand));

            Content = new StackLayout { Children = { sizes, stockCheck, addToBag } };
        }
    }
}
