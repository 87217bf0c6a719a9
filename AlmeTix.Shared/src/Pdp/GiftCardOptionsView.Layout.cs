/*
 * Builds the gift card options view in code: value, recipient details and delivery date rows, each
 * showing bound placeholder or selected text over a command button, then a quantity view and a
 * limit note.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Effects;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Pdp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GiftCardOptionsView : ContentView
    {
        private Picker ValueOptionPicker;

        /// <summary>
        /// Resources is replaced before any lookup, so the local opacity converter is found by
        /// GetStaticResource.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            Resources.Add("PdpDropDownImageOpacityConverter", new BoolToObjectConverter
            {
                TrueObject = "1",
                FalseObject = "0.26"
            });

            var optionsLayout = new StackLayout
            {
                Style = (Style)GetStaticResource("PdpEvoucherOptionsGroupLayoutStyle"),
                Spacing = 0d
            };

            // Value row
            var valueGrid = new Grid
            {
                Style = (Style)GetStaticResource("PdpEvoucherOptionLayoutStyle")
            };
            Grid.SetRow(valueGrid, 0);

            var valueLabel = new Label
            {
                Text = Translate("Value"),
                Style = (Style)GetStaticResource("PdpEvoucherOptionLabelStyle")
            };
            Grid.SetColumn(valueLabel, 0);
            valueGrid.Children.Add(valueLabel);

            var valueButton = new Button
            {
                Text = "",
                Style = (Style)GetStaticResource("PdpEvoucherDropDownButtonStyle"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            valueButton.SetBinding(Button.CommandProperty, "ValueSelectionCommand");
            Grid.SetColumn(valueButton, 1);
            valueGrid.Children.Add(valueButton);

            ValueOptionPicker = new Picker
            {
                StyleId = "ValueOptionPicker",
                ItemDisplayBinding = new Binding("Name"),
                Opacity = 0d,
                InputTransparent = true
            };
            ValueOptionPicker.SetBinding(Picker.ItemsSourceProperty, "ValueOptions");
            ValueOptionPicker.SetBinding(Picker.SelectedItemProperty, "SelectedOption");
            Grid.SetColumn(ValueOptionPicker, 1);
            valueGrid.Children.Add(ValueOptionPicker);

            var valuePlaceholderLabel = new Label
            {
                Text = Translate("Select a Value")
            };
            AutomationProperties.SetIsInAccessibleTree(valuePlaceholderLabel, true);
            valuePlaceholderLabel.SetValue(Accessibility.IsAccessibilityButtonProperty, true);
            valuePlaceholderLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("SelectedOption", converter: (IValueConverter)GetStaticResource("IsNullConverter")));
            valuePlaceholderLabel.Style = (Style)GetStaticResource("PdpEvoucherDropDownPlaceholderLabelStyle");
            valuePlaceholderLabel.InputTransparent = true;
            Grid.SetColumn(valuePlaceholderLabel, 1);
            valueGrid.Children.Add(valuePlaceholderLabel);

            var valueSelectedLabel = new Label();
            valueSelectedLabel.SetBinding(Label.TextProperty, "SelectedOption.Name");
            AutomationProperties.SetIsInAccessibleTree(valueSelectedLabel, true);
            AutomationProperties.SetHelpText(valueSelectedLabel, Translate("Is Selected"));
            valueSelectedLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("SelectedOption", converter: (IValueConverter)GetStaticResource("IsNotNullConverter")));
            valueSelectedLabel.Style = (Style)GetStaticResource("PdpEvoucherDropDownLabelStyle");
            valueSelectedLabel.InputTransparent = true;
            Grid.SetColumn(valueSelectedLabel, 1);
            valueGrid.Children.Add(valueSelectedLabel);

            var valueChevron = new Image
            {
                WidthRequest = 44d,
                HeightRequest = 44d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Source = "pdp_chevron_down"
            };
            valueChevron.SetBinding(AutomationProperties.IsInAccessibleTreeProperty,
                new Binding("SelectedOption", converter: (IValueConverter)GetStaticResource("IsNotNullConverter")));
            valueChevron.SetValue(Accessibility.IsAccessibilityButtonProperty, true);
            AutomationProperties.SetName(valueChevron, Translate("Change Value"));
            valueChevron.InputTransparent = true;
            Grid.SetColumn(valueChevron, 1);
            valueGrid.Children.Add(valueChevron);

            optionsLayout.Children.Add(valueGrid);

            // Recipient details row
            var detailsGrid = new Grid
            {
                Style = (Style)GetStaticResource("PdpEvoucherOptionLayoutStyle")
            };
            Grid.SetRow(detailsGrid, 1);

            var detailsLabel = new Label
            {
                Text = Translate("Details")
            };
            Grid.SetColumn(detailsLabel, 0);
            detailsLabel.Style = (Style)GetStaticResource("PdpEvoucherOptionLabelStyle");
            detailsGrid.Children.Add(detailsLabel);

            var detailsButton = new Button
            {
                Text = "",
                Style = (Style)GetStaticResource("PdpEvoucherDropDownButtonStyle"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            detailsButton.SetBinding(Button.CommandProperty, "DetailsSelectionCommand");
            Grid.SetColumn(detailsButton, 1);
            detailsGrid.Children.Add(detailsButton);

            var detailsPlaceholderLabel = new Label
            {
                Text = Translate("Enter Recipient Details")
            };
            AutomationProperties.SetIsInAccessibleTree(detailsPlaceholderLabel, true);
            detailsPlaceholderLabel.SetValue(Accessibility.IsAccessibilityButtonProperty, true);
            detailsPlaceholderLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("AddressLine1", converter: (IValueConverter)GetStaticResource("IsStringNullOrEmptyConverter")));
            detailsPlaceholderLabel.Style = (Style)GetStaticResource("PdpEvoucherDropDownPlaceholderLabelStyle");
            detailsPlaceholderLabel.InputTransparent = true;
            Grid.SetColumn(detailsPlaceholderLabel, 1);
            detailsGrid.Children.Add(detailsPlaceholderLabel);

            var detailsSelectedLabel = new Label();
            detailsSelectedLabel.SetBinding(Label.TextProperty, "AddressLine1");
            AutomationProperties.SetIsInAccessibleTree(detailsSelectedLabel, true);
            AutomationProperties.SetHelpText(detailsSelectedLabel, Translate("Is Selected"));
            detailsSelectedLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("AddressLine1", converter: (IValueConverter)GetStaticResource("IsStringNotNullOrEmptyConverter")));
            detailsSelectedLabel.Style = (Style)GetStaticResource("PdpEvoucherDropDownLabelStyle");
            detailsSelectedLabel.InputTransparent = true;
            Grid.SetColumn(detailsSelectedLabel, 1);
            detailsGrid.Children.Add(detailsSelectedLabel);

            var detailsChevron = new Image
            {
                WidthRequest = 44d,
                HeightRequest = 44d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Source = "pdp_chevron_down"
            };
            detailsChevron.SetBinding(AutomationProperties.IsInAccessibleTreeProperty,
                new Binding("SelectedOption", converter: (IValueConverter)GetStaticResource("IsNotNullConverter")));
            detailsChevron.SetValue(Accessibility.IsAccessibilityButtonProperty, true);
            AutomationProperties.SetName(detailsChevron, Translate("Change Recipient Details"));
            detailsChevron.InputTransparent = true;
            Grid.SetColumn(detailsChevron, 1);
            detailsGrid.Children.Add(detailsChevron);

            optionsLayout.Children.Add(detailsGrid);

            // Delivery date row
            var dateGrid = new Grid
            {
                Style = (Style)GetStaticResource("PdpEvoucherOptionLayoutStyle")
            };
            Grid.SetRow(dateGrid, 2);

            var dateLabel = new Label
            {
                Text = Translate("Date")
            };
            Grid.SetColumn(dateLabel, 0);
            dateLabel.Style = (Style)GetStaticResource("PdpEvoucherOptionLabelStyle");
            dateGrid.Children.Add(dateLabel);

            var dateButton = new Button
            {
                Text = "",
                Style = (Style)GetStaticResource("PdpEvoucherDropDownButtonStyle")
            };
            dateButton.SetBinding(VisualElement.IsEnabledProperty, "IsSelectDeliveryDetailsEnabled");
            dateButton.SetBinding(Button.CommandProperty, "DateSelectionCommand");
            dateButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            dateButton.VerticalOptions = LayoutOptions.FillAndExpand;
            Grid.SetColumn(dateButton, 1);
            dateGrid.Children.Add(dateButton);

            var datePlaceholderLabel = new Label
            {
                Text = Translate("Select Delivery Date")
            };
            AutomationProperties.SetIsInAccessibleTree(datePlaceholderLabel, true);
            datePlaceholderLabel.SetValue(Accessibility.IsAccessibilityButtonProperty, true);
            datePlaceholderLabel.SetBinding(VisualElement.IsEnabledProperty, "IsSelectDeliveryDetailsEnabled");
            datePlaceholderLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("DeliveryText", converter: (IValueConverter)GetStaticResource("IsStringNullOrEmptyConverter")));
            datePlaceholderLabel.Style = (Style)GetStaticResource("PdpEvoucherDropDownPlaceholderLabelStyle");
            datePlaceholderLabel.InputTransparent = true;
            Grid.SetColumn(datePlaceholderLabel, 1);
            dateGrid.Children.Add(datePlaceholderLabel);

            var dateSelectedLabel = new Label();
            dateSelectedLabel.SetBinding(Label.TextProperty, "DeliveryText");
            AutomationProperties.SetIsInAccessibleTree(dateSelectedLabel, true);
            AutomationProperties.SetHelpText(dateSelectedLabel, Translate("Is Selected"));
            dateSelectedLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("DeliveryText", converter: (IValueConverter)GetStaticResource("IsStringNotNullOrEmptyConverter")));
            dateSelectedLabel.Style = (Style)GetStaticResource("PdpEvoucherDropDownLabelStyle");
            dateSelectedLabel.InputTransparent = true;
            Grid.SetColumn(dateSelectedLabel, 1);
            dateGrid.Children.Add(dateSelectedLabel);

            var dateChevron = new Image
            {
                WidthRequest = 44d,
                HeightRequest = 44d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Source = "pdp_chevron_down"
            };
            dateChevron.SetBinding(VisualElement.OpacityProperty,
                new Binding("IsSelectDeliveryDetailsEnabled", converter: (IValueConverter)GetStaticResource("PdpDropDownImageOpacityConverter")));
            dateChevron.SetBinding(AutomationProperties.IsInAccessibleTreeProperty,
                new Binding("SelectedOption", converter: (IValueConverter)GetStaticResource("IsNotNullConverter")));
            dateChevron.SetValue(Accessibility.IsAccessibilityButtonProperty, true);
            AutomationProperties.SetName(dateChevron, Translate("Change Delivery Date"));
            dateChevron.InputTransparent = true;
            Grid.SetColumn(dateChevron, 1);
            dateGrid.Children.Add(dateChevron);

            optionsLayout.Children.Add(dateGrid);

            // Quantity
            var transactionsView = new TransactionsView();
            transactionsView.SetBinding(BindableObject.BindingContextProperty, "TransactionComponentViewModel");
            optionsLayout.Children.Add(transactionsView);

            var limitLabel = new Label
            {
                Text = Translate("Order up to 5 gift cards per customer."),
                Style = (Style)GetStaticResource("PdpEvoucherDropDownLabelStyle")
            };
            optionsLayout.Children.Add(limitLabel);

            Content = optionsLayout;
        }

        private static string Translate(string text)
        {
            return ((IMarkupExtension<string>)new TranslateExtension { Text = text }).ProvideValue(null);
        }

        /// <summary>
        /// Checks this view's resources, then the application's; an unknown key throws during
        /// layout building.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            throw new KeyNotFoundException($"Resource '{key}' was not found.");
        }
    }
}
