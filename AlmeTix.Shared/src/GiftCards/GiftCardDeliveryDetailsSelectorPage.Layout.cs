/*
 * Builds in code the visual tree of a popup page for choosing a gift card delivery date. The
 * layout has a transparent area above the panel, a title bar with a close button, a signature
 * notice, two radio-style delivery option rows, a delivery date line with a hidden date picker and
 * an Edit label, and a confirm button. Nearly every element binds by path to the page's binding
 * context, so that object must expose the named properties and commands. InitializeComponent fills
 * the private fields and sets Content, and it calls CreateDeliveryOptionGrid for each option row,
 * GetResource for styles, colors and converters, and Translate for fixed text.
 */
using System.Reactive.Linq;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Effects;
using AlmeTix.Shared.Forms;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.GiftCards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GiftCardDeliveryDetailsSelectorPage : ContentPage
    {
        /// <summary>
        /// One light grey shared by the close-button separator and the line under the title bar.
        /// </summary>
        private static readonly Color SeparatorColor = Color.FromRgb(234, 234, 234);

        private GiftCardDeliveryDetailsSelectorPage page;
        private BoxView OutsideTopArea;
        private Grid TopBarGrid;
        private StackLayout TopBarLayout;
        private ScrollView FieldsScrollView;
        private Grid FieldsGrid;
        private Grid StandardDeliveryGrid;
        private Grid CustomDeliveryGrid;
        private DatePickerWithDateItemsSource DeliveryDatePicker;
        private Label EditLabel;
        private Button ConfirmButton;

        /// <summary>
        /// Row 0 of the root grid is auto-sized on Android but zero height elsewhere, so the
        /// tap-to-close area only takes space on Android. The content grid stacks the top bar, the
        /// notice, the star-sized fields row, a 1-unit divider and the confirm area. On iOS the
        /// confirm padding is 34 at the bottom instead of 20, and other platforms get none.
        /// </summary>
        private void InitializeComponent()
        {
            page = this;

            var rootGrid = new Grid
            {
                BackgroundColor = Color.Transparent,
                RowSpacing = 0
            };
            rootGrid.RowDefinitions.Add(new RowDefinition
            {
                Height = Device.RuntimePlatform == Device.Android ? GridLength.Auto : new GridLength(0)
            });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Tapping the transparent area above the popup closes it.
            OutsideTopArea = new BoxView
            {
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(0),
                MinimumHeightRequest = 0,
                MinimumWidthRequest = 0
            };
            Grid.SetRow(OutsideTopArea, 0);
            var outsideTap = new TapGestureRecognizer();
            outsideTap.SetBinding(TapGestureRecognizer.CommandProperty, "ClosePopupCommand");
            OutsideTopArea.GestureRecognizers.Add(outsideTap);
            rootGrid.Children.Add(OutsideTopArea);

            var contentGrid = new Grid
            {
                BackgroundColor = GetResource<Color>("BackgroundPaperColor"),
                RowSpacing = 0,
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = new GridLength(1) },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetRow(contentGrid, 1);

            // Top bar with title and close button
            TopBarGrid = new Grid
            {
                BackgroundColor = GetResource<Color>("BackgroundDefaultColor"),
                ColumnSpacing = 0,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.Center,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1) }
                }
            };
            Grid.SetRow(TopBarGrid, 0);

            TopBarLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 8, 0, 3)
            };
            Grid.SetColumn(TopBarLayout, 0);
            Grid.SetRow(TopBarLayout, 0);

            var titleLabel = new Label
            {
                Text = Translate("Select Delivery Date"),
                HeightRequest = 44,
                Margin = new Thickness(16, 0, 16, 0),
                Padding = new Thickness(0),
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = GetResource<Style>("CustomSizeSelectorTitleLabelStyle")
            };
            AutomationProperties.SetIsInAccessibleTree(titleLabel, true);
            TopBarLayout.Children.Add(titleLabel);
            TopBarGrid.Children.Add(TopBarLayout);

            var closeSeparator = new BoxView
            {
                BackgroundColor = SeparatorColor,
                VerticalOptions = LayoutOptions.Fill,
                WidthRequest = 1,
                Style = GetResource<Style>("PdpEvoucherDetailsCloseButtonSeperatorStyle")
            };
            Grid.SetColumn(closeSeparator, 1);
            Grid.SetRow(closeSeparator, 0);
            TopBarGrid.Children.Add(closeSeparator);

            var closeButton = new ImageButton
            {
                BackgroundColor = Color.Transparent,
                HeightRequest = 44,
                WidthRequest = 44,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "ic_close"
            };
            AutomationProperties.SetIsInAccessibleTree(closeButton, true);
            AutomationProperties.SetName(closeButton, Translate("Close"));
            closeButton.SetBinding(ImageButton.CommandProperty, "ClosePopupCommand");
            Grid.SetColumn(closeButton, 2);
            Grid.SetRow(closeButton, 0);
            closeButton.SetValue(Accessibility.IsAccessibilityButtonProperty, true);
            TopBarGrid.Children.Add(closeButton);

            var topBarDivider = new BoxView
            {
                BackgroundColor = SeparatorColor,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 1
            };
            Grid.SetColumnSpan(topBarDivider, 3);
            Grid.SetRow(topBarDivider, 1);
            TopBarGrid.Children.Add(topBarDivider);
            contentGrid.Children.Add(TopBarGrid);

            // Signature notice
            var signatureLayout = new StackLayout
            {
                BackgroundColor = GetResource<Color>("InfoBackgroundColor"),
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(signatureLayout, 1);
            signatureLayout.SetBinding(VisualElement.IsVisibleProperty, "IsSignatureRequiredForDelivery");

            signatureLayout.Children.Add(new BoxView
            {
                BackgroundColor = GetResource<Color>("InfoMainColor"),
                VerticalOptions = LayoutOptions.Fill,
                WidthRequest = 2
            });

            var signatureLabel = new Label
            {
                Text = Translate("Please note, a signature is required for delivery of this Gift Card"),
                Margin = new Thickness(16, 16, 16, 16),
                Padding = new Thickness(0),
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = GetResource<Style>("CustomSizeSelectorSizeLabelStyle")
            };
            AutomationProperties.SetIsInAccessibleTree(signatureLabel, true);
            signatureLayout.Children.Add(signatureLabel);
            contentGrid.Children.Add(signatureLayout);

            FieldsScrollView = new ScrollView { IsVisible = false };
            Grid.SetRow(FieldsScrollView, 2);
            contentGrid.Children.Add(FieldsScrollView);

            // Delivery options
            FieldsGrid = new Grid
            {
                Margin = new Thickness(16, 0, 16, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetRow(FieldsGrid, 2);

            StandardDeliveryGrid = CreateDeliveryOptionGrid("IsStandardDeliverySelected", "StandardDeliveryText");
            Grid.SetRow(StandardDeliveryGrid, 0);
            StandardDeliveryGrid.SetBinding(VisualElement.IsVisibleProperty, "IsStandardDeliveryAvailable");
            FieldsGrid.Children.Add(StandardDeliveryGrid);

            CustomDeliveryGrid = CreateDeliveryOptionGrid("IsNominatedDayDeliverySelected", "CustomDeliveryText");
            Grid.SetRow(CustomDeliveryGrid, 1);
            FieldsGrid.Children.Add(CustomDeliveryGrid);

            var deliveryDateLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 16, 0, 16),
                BackgroundColor = GetResource<Color>("BackgroundPaperColor")
            };
            Grid.SetRow(deliveryDateLayout, 2);
            deliveryDateLayout.SetBinding(VisualElement.IsVisibleProperty, "IsNominatedDayDeliverySelected");

            deliveryDateLayout.Children.Add(new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Text = Translate("Delivery Date:"),
                Style = GetResource<Style>("CustomSizeSelectorStatusLabelStyle")
            });

            var deliveryDateLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                Style = GetResource<Style>("CustomSizeSelectorStatusLabelStyle")
            };
            deliveryDateLabel.SetBinding(Label.TextProperty, "DeliveryDateOrdinal");
            deliveryDateLayout.Children.Add(deliveryDateLabel);

            DeliveryDatePicker = new DatePickerWithDateItemsSource
            {
                IsVisible = false,
                ItemDisplayBinding = new Binding(".", stringFormat: "{0:dd/MM/yyyy}"),
                Opacity = 0,
                InputTransparent = true
            };
            AutomationProperties.SetIsInAccessibleTree(DeliveryDatePicker, true);
            DeliveryDatePicker.SetBinding(Picker.ItemsSourceProperty, "AvailableDeliveryDates");
            DeliveryDatePicker.SetBinding(Picker.SelectedItemProperty, "DeliveryDate");
            deliveryDateLayout.Children.Add(DeliveryDatePicker);

            EditLabel = new Label
            {
                Text = Translate("Edit"),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Style = GetResource<Style>("PdpDescriptionMoreLabelStyle")
            };
            var editTap = new TapGestureRecognizer();
            editTap.Tapped += DeliveryDateButton_Clicked;
            EditLabel.GestureRecognizers.Add(editTap);
            deliveryDateLayout.Children.Add(EditLabel);

            FieldsGrid.Children.Add(deliveryDateLayout);
            contentGrid.Children.Add(FieldsGrid);

            var bottomDivider = new BoxView
            {
                BackgroundColor = GetResource<Color>("OtherDividerColor"),
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bottomDivider, 3);
            contentGrid.Children.Add(bottomDivider);

            // Confirm button
            var confirmLayout = new StackLayout
            {
                BackgroundColor = GetResource<Color>("BackgroundPaperColor"),
                Padding = Device.RuntimePlatform == Device.Android
                    ? new Thickness(16, 20, 16, 20)
                    : Device.RuntimePlatform == Device.iOS ? new Thickness(16, 20, 16, 34) : new Thickness(0),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(confirmLayout, 4);

            ConfirmButton = new Button
            {
                AutomationId = "ConfirmButton",
                Style = GetResource<Style>("PrimaryButtonStyle")
            };
            AutomationProperties.SetIsInAccessibleTree(ConfirmButton, true);
            ConfirmButton.SetBinding(Button.CommandProperty, "ConfirmCommand");
            ConfirmButton.SetBinding(VisualElement.IsEnabledProperty, "ConfirmButtonEnabled");
            confirmLayout.Children.Add(ConfirmButton);
            contentGrid.Children.Add(confirmLayout);

            rootGrid.Children.Add(contentGrid);
            Content = rootGrid;
        }

        /// <summary>
        /// The row is 62 plus a 1-unit divider row, so on Android, with 1 of row spacing, it comes
        /// to 62+1+1=64, matching HeightRequest. The selectedPath boolean drives tap blocking, help
        /// text and the radio images, while textPath feeds the label.
        /// </summary>
        private Grid CreateDeliveryOptionGrid(string selectedPath, string textPath)
        {
            var optionGrid = new Grid
            {
                BackgroundColor = GetResource<Color>("BackgroundPaperColor"),
                Margin = new Thickness(0),
                HeightRequest = 64,
                Padding = new Thickness(0),
                RowSpacing = Device.RuntimePlatform == Device.Android ? 1d : 0d,
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(62) },
                    new RowDefinition { Height = new GridLength(1) }
                }
            };

            var rowGrid = new Grid
            {
                HeightRequest = 62,
                Margin = new Thickness(0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(65) },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            // The source is the page itself, so the path reads SafeAreaPadding from the page's
            // current binding context.
            rowGrid.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("BindingContext.SafeAreaPadding", BindingMode.TwoWay, source: this));
            var toggleTap = new TapGestureRecognizer();
            toggleTap.SetBinding(TapGestureRecognizer.CommandProperty, "ToggleDeliveryOptionCommand");
            rowGrid.GestureRecognizers.Add(toggleTap);
            // The selected row ignores taps, so the toggle only runs from the other row.
            rowGrid.SetBinding(VisualElement.InputTransparentProperty, selectedPath);

            var optionLabel = new Label { Style = GetResource<Style>("CustomSizeSelectorSizeLabelStyle") };
            optionLabel.SetBinding(AutomationProperties.HelpTextProperty,
                new Binding(selectedPath, converter: GetResource<IValueConverter>("IsSelectedOptionAccessibility")));
            // Column 1 is fixed at 65 wide, and spanning into the auto column 2 lets longer option
            // text extend past it.
            Grid.SetColumn(optionLabel, 1);
            Grid.SetColumnSpan(optionLabel, 2);
            optionLabel.SetBinding(Label.TextProperty, textPath);
            rowGrid.Children.Add(optionLabel);

            // This image shows while selectedPath is false, and a converter picks its picture from
            // that same value.
            var notSelectedImage = new Image { HeightRequest = 20, WidthRequest = 20 };
            notSelectedImage.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(selectedPath, converter: GetResource<IValueConverter>("ReverseBoolConverter")));
            notSelectedImage.SetBinding(Image.SourceProperty,
                new Binding(selectedPath, converter: GetResource<IValueConverter>("ChangeRadioButtonToDisabledOrNotSelectedConverter")));
            Grid.SetColumn(notSelectedImage, 0);
            rowGrid.Children.Add(notSelectedImage);

            // This shares column 0 with the image above and shows while selectedPath is true.
            var selectedImage = new Image
            {
                HeightRequest = 20,
                Source = "radio_active.png",
                WidthRequest = 20
            };
            Grid.SetColumn(selectedImage, 0);
            selectedImage.SetBinding(VisualElement.IsVisibleProperty, selectedPath);
            rowGrid.Children.Add(selectedImage);

            optionGrid.Children.Add(rowGrid);

            var divider = new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Color = GetResource<Color>("DividerColor")
            };
            Grid.SetRow(divider, 1);
            optionGrid.Children.Add(divider);

            return optionGrid;
        }

        /// <summary>
        /// Page resources win over application resources. A missing key or a value of another type
        /// falls through, giving default(T), such as null for a Style or converter.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value) && value is T pageValue)
            {
                return pageValue;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value) && value is T appValue)
            {
                return appValue;
            }

            return default;
        }

        private static string Translate(string text)
        {
            // ProvideValue gets a null service provider, which lets the translate extension run
            // outside XAML.
            return ((IMarkupExtension<string>)new TranslateExtension { Text = text }).ProvideValue(null);
        }
    }
}
