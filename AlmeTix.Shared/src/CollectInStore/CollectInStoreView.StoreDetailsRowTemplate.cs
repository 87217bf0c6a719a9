/*
 * Builds the data template that turns each StoreDetailsRow into a vertical stack of labels,
 * indicators, buttons and a details list, all bound by property name to the row's binding context.
 * Several boolean properties drive paired controls. One control binds the value directly and its
 * partner binds it through an inverted converter, so only one of the pair shows at a time. The row
 * supplies the commands for showing or hiding details and for adding to the bag, so the template
 * holds no state beyond the controls it creates.
 */
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using AlmeTix.Shared.Helpers;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.CollectInStore
{
    public partial class CollectInStoreView : ContentView
    {
        private static DataTemplate CreateStoreDetailsRowTemplate()
        {
            // The factory lambda runs for each row that is created, so each row gets its own
            // controls and its own converter instance.
            return new DataTemplate(() =>
            {
                var invertedBoolConverter = new InvertedBoolConverter();

                var row = new StackLayout();
                row.SetBinding(AutomationProperties.NameProperty, nameof(StoreDetailsRow.AccessibilityLabel), BindingMode.TwoWay);

                var storeNameLabel = new Label();
                storeNameLabel.SetBinding(Label.TextProperty, nameof(StoreDetailsRow.StoreName));

                var stockAvailableIndicator = new BoxView();
                stockAvailableIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(StoreDetailsRow.IsStockAvailable));

                var stockUnavailableIndicator = new BoxView();
                // When IsStockAvailable is false this indicator shows and the available indicator
                // hides, and true gives the reverse.
                stockUnavailableIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(StoreDetailsRow.IsStockAvailable), converter: invertedBoolConverter);

                var closingSoonLabel = new Label();
                closingSoonLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(StoreDetailsRow.IsClosingSoon));
                closingSoonLabel.SetBinding(Label.TextProperty, nameof(StoreDetailsRow.ClosingSoonMessage));

                var openingLabel = new Label();
                // Opening hours show only while the closing-soon message is hidden.
                openingLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(StoreDetailsRow.IsClosingSoon), converter: invertedBoolConverter);
                openingLabel.SetBinding(Label.TextProperty, nameof(StoreDetailsRow.OpeningMessage));

                var distanceLabel = new Label();
                distanceLabel.SetBinding(Label.TextProperty, nameof(StoreDetailsRow.Distance));

                var showStoreDetailsButton = new Button();
                // The show and hide buttons swap on StoreDetailsVisible. False shows this button
                // and keeps the details hidden. True shows the hide button and the details list.
                showStoreDetailsButton.SetBinding(VisualElement.IsVisibleProperty, nameof(StoreDetailsRow.StoreDetailsVisible), BindingMode.TwoWay, invertedBoolConverter);
                showStoreDetailsButton.SetBinding(Button.CommandProperty, nameof(StoreDetailsRow.ShowStoreDetailsCommand));

                var hideStoreDetailsButton = new Button();
                hideStoreDetailsButton.SetBinding(VisualElement.IsVisibleProperty, nameof(StoreDetailsRow.StoreDetailsVisible), BindingMode.TwoWay);
                hideStoreDetailsButton.SetBinding(Button.CommandProperty, nameof(StoreDetailsRow.HideStoreDetailsCommand));

                var storeDetailsLayout = new StackLayout();
                storeDetailsLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(StoreDetailsRow.StoreDetailsVisible), BindingMode.TwoWay);
                // Each detail item is bound with the "." path, so the label's text is the item
                // itself rather than one of its properties.
                BindableLayout.SetItemTemplate(storeDetailsLayout, new DataTemplate(() =>
                {
                    var detailLabel = new Label();
                    detailLabel.SetBinding(Label.TextProperty, ".");
                    return detailLabel;
                }));
                storeDetailsLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(StoreDetailsRow.StoreDetails));

                var addToBagButton = new Button();
                addToBagButton.SetBinding(Button.CommandProperty, nameof(StoreDetailsRow.AddToBagCommand));
                // Adding to the bag is disabled for stores without stock, which matches the
                // unavailable indicator.
                addToBagButton.SetBinding(VisualElement.IsEnabledProperty, nameof(StoreDetailsRow.IsStockAvailable));

                // Children are added in display order, because the StackLayout stacks them from
                // top to bottom.
                row.Children.Add(storeNameLabel);
                row.Children.Add(stockAvailableIndicator);
                row.Children.Add(stockUnavailableIndicator);
                row.Children.Add(closingSoonLabel);
                row.Children.Add(openingLabel);
                row.Children.Add(distanceLabel);
                row.Children.Add(showStoreDetailsButton);
                row.Children.Add(hideStoreDetailsButton);
                row.Children.Add(storeDetailsLayout);
                row.Children.Add(addToBagButton);

                return row;
            });
        }
    }
}
