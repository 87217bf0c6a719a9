/*
 * Builds in code the row that a collect-in-store list shows for each store, as a data template
 * whose factory returns a new grid bound to the row's item. Each row stacks a store name with a
 * stock badge, an opening or closing-soon message, a distance with a show or hide details link, an
 * expandable details list and an add-to-bag button, with a thin divider at the top. Pairs of
 * controls share a grid cell and bind visibility to one boolean, one of them through
 * InvertedBoolConverter, so the two alternate. Styles, colours and converters come from
 * FindResource, and visible text passes through Translate.
 */
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Effects;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.CollectInStore
{
    public partial class CollectInStoreView
    {
        private DataTemplate CreateStoreRowTemplate()
        {
            // The template gets the method group, not a built view, so each realized row runs the
            // factory and gets its own set of controls.
            return new DataTemplate(CreateStoreRowView);
        }

        private object CreateStoreRowView()
        {
            var rowGrid = new Grid();
            // The effect sits on the outer grid that the template returns, so it covers the whole
            // cell, divider included.
            rowGrid.Effects.Add(new CollectionViewCellShiftFixRoutingEffect());

            var contentGrid = new Grid
            {
                Padding = new Thickness(16),
                AutomationId = "CollectInStoreList",
                RowSpacing = 0
            };
            // The content grid joins the accessibility tree with its name bound to the item's
            // AccessibilityLabel, so a screen reader reads the row with that one label.
            AutomationProperties.SetIsInAccessibleTree(contentGrid, true);
            contentGrid.SetBinding(AutomationProperties.NameProperty, "AccessibilityLabel");
            // Rows 0 to 2 have fixed heights (21, 37, 37), so the name, message and distance lines
            // are the same height in every row. Rows 3 and 4 are Auto, so the details list and the
            // button take only the space their content needs.
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = 21 });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = 37 });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = 37 });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var storeNameGrid = new Grid
            {
                AutomationId = "StoreNameGrid",
                Padding = new Thickness(0),
                ColumnSpacing = 8
            };
            Grid.SetRow(storeNameGrid, 0);
            // The star column gives the store name all the width that the auto-sized badge column
            // leaves.
            storeNameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            storeNameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            AutomationProperties.SetIsInAccessibleTree(storeNameGrid, true);

            var storeNameLabel = new Label
            {
                FontFamily = (OnPlatform<string>)FindResource("FontMedium")
            };
            Grid.SetColumn(storeNameLabel, 0);
            storeNameLabel.SetBinding(Label.TextProperty, "StoreName");
            storeNameGrid.Children.Add(storeNameLabel);

            var inStockLabel = new Label
            {
                TextColor = (Color)FindResource("SuccessMainColor"),
                AutomationId = "InStockLabel",
                Text = Translate("In Stock")
            };
            // Both stock labels sit in column 1. This one binds to IsStockAvailable directly and
            // the next through the inverter, so only the matching badge shows.
            Grid.SetColumn(inStockLabel, 1);
            inStockLabel.SetBinding(VisualElement.IsVisibleProperty, "IsStockAvailable");
            storeNameGrid.Children.Add(inStockLabel);

            var noStockLabel = new Label
            {
                TextColor = (Color)FindResource("ErrorMainColor"),
                AutomationId = "NoStockLabel",
                Text = Translate("Sorry - No Stock")
            };
            Grid.SetColumn(noStockLabel, 1);
            noStockLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsStockAvailable", converter: (IValueConverter)FindResource("InvertedBoolConverter")));
            storeNameGrid.Children.Add(noStockLabel);

            contentGrid.Children.Add(storeNameGrid);

            var closingSoonLabel = new Label
            {
                Margin = new Thickness(0, 16, 0, 0)
            };
            closingSoonLabel.SetBinding(VisualElement.IsVisibleProperty, "IsClosingSoon");
            Grid.SetRow(closingSoonLabel, 1);
            // The message is set through the Format attached properties rather than
            // Label.TextProperty, with ErrorTextStyle as the asterisk style.
            closingSoonLabel.SetValue(Format.AsteriskStyleProperty, FindResource("ErrorTextStyle"));
            closingSoonLabel.SetBinding(Format.TextProperty, "ClosingSoonMessage");
            contentGrid.Children.Add(closingSoonLabel);

            var openingLabel = new Label
            {
                Margin = new Thickness(0, 16, 0, 0)
            };
            openingLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsClosingSoon", converter: (IValueConverter)FindResource("InvertedBoolConverter")));
            // Shares row 1 with the closing-soon label. IsClosingSoon decides which of the two is
            // visible.
            Grid.SetRow(openingLabel, 1);
            openingLabel.SetBinding(Label.TextProperty, "OpeningMessage");
            contentGrid.Children.Add(openingLabel);

            var distanceLabel = new Label
            {
                FontFamily = (OnPlatform<string>)FindResource("FontMedium"),
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 16, 0, 0)
            };
            Grid.SetRow(distanceLabel, 2);
            // Distance is not shown raw. DistanceValueConverter turns it into the label text.
            distanceLabel.SetBinding(Label.TextProperty, new Binding("Distance", converter: (IValueConverter)FindResource("DistanceValueConverter")));
            contentGrid.Children.Add(distanceLabel);

            var showDetailsLabel = new Label
            {
                Margin = new Thickness(0, 16, 0, 0),
                HorizontalOptions = LayoutOptions.End,
                TextDecorations = TextDecorations.Underline,
                AutomationId = "ViewStoreInformationLabel",
                TextColor = (Color)FindResource("PrimaryDarkColor"),
                Text = Translate("View Store Information")
            };
            // The distance label is aligned Start and the details links End in the same row, so
            // they share one line. StoreDetailsVisible chooses which link shows, and each tap runs
            // a command on the item.
            Grid.SetRow(showDetailsLabel, 2);
            showDetailsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("StoreDetailsVisible", converter: (IValueConverter)FindResource("InvertedBoolConverter")));
            var showDetailsTap = new TapGestureRecognizer();
            showDetailsTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowStoreDetailsCommand");
            showDetailsLabel.GestureRecognizers.Add(showDetailsTap);
            contentGrid.Children.Add(showDetailsLabel);

            var hideDetailsLabel = new Label
            {
                Margin = new Thickness(0, 16, 0, 0),
                HorizontalOptions = LayoutOptions.End,
                TextDecorations = TextDecorations.Underline,
                AutomationId = "HideStoreInformationLabel",
                TextColor = (Color)FindResource("PrimaryDarkColor"),
                Text = Translate("Hide Store Information")
            };
            Grid.SetRow(hideDetailsLabel, 2);
            hideDetailsLabel.SetBinding(VisualElement.IsVisibleProperty, "StoreDetailsVisible");
            var hideDetailsTap = new TapGestureRecognizer();
            hideDetailsTap.SetBinding(TapGestureRecognizer.CommandProperty, "HideStoreDetailsCommand");
            hideDetailsLabel.GestureRecognizers.Add(hideDetailsTap);
            contentGrid.Children.Add(hideDetailsLabel);

            var detailsContainer = new AnimatedHideContainer
            {
                Margin = new Thickness(0, 16, 0, 0),
                AutomationId = "StoreDetailsContainer"
            };
            Grid.SetRow(detailsContainer, 3);
            // The container shows only while StoreDetailsVisible is true. BindableLayout makes one
            // child per item in StoreDetails from StoreDetailLineDataTemplate.
            detailsContainer.SetBinding(VisualElement.IsVisibleProperty, "StoreDetailsVisible");
            var detailsStack = new StackLayout();
            detailsStack.SetBinding(BindableLayout.ItemsSourceProperty, "StoreDetails");
            detailsStack.SetValue(BindableLayout.ItemTemplateProperty, FindResource("StoreDetailLineDataTemplate"));
            detailsContainer.Children.Add(detailsStack);
            contentGrid.Children.Add(detailsContainer);

            var addToBagButton = new Button
            {
                Margin = new Thickness(0, 16, 0, 0),
                AutomationId = "AddToBagButton",
                Text = Translate("Add To Bag"),
                Style = (Style)FindResource("PrimaryButtonStyle")
            };
            Grid.SetRow(addToBagButton, 4);
            addToBagButton.SetBinding(Button.CommandProperty, "AddToBagCommand");
            // The button is hidden when the store has no stock, matching the no-stock badge.
            addToBagButton.SetBinding(VisualElement.IsVisibleProperty, "IsStockAvailable");
            contentGrid.Children.Add(addToBagButton);

            rowGrid.Children.Add(contentGrid);

            // The divider goes into row 0 of the outer grid, which has no row definitions, so it
            // overlaps the content. Start alignment and a height of 1 pin it to the top edge of
            // each cell.
            var divider = new BoxView
            {
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = (Color)FindResource("OtherDividerColor")
            };
            rowGrid.Children.Add(divider);

            return rowGrid;
        }

        /// <summary>
        /// Searches only the view's own Resources, then the application's. The application indexer
        /// throws if the key is in neither, and the callers' casts throw if the value has another
        /// type.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }

        private static string Translate(string text)
        {
            // The extension is used from code, so ProvideValue gets a null service provider. The
            // cast to the generic interface makes the call return a string.
            return ((IMarkupExtension<string>)new TranslateExtension { Text = text }).ProvideValue(null);
        }
    }
}
