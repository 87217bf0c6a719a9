/*
 * Builds the collect-in-store screen in code: a postcode search with a stock filter, notification
 * and summary banners, and a loading spinner overlaying the bound store list.
 */
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Effects;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.CollectInStore
{
    public partial class CollectInStoreView : ContentView
    {
        /// <summary>
        /// Local resources are added before any control is built because StaticResource checks this
        /// view's resources first, then falls back to the application's.
        /// </summary>
        private void InitializeComponent()
        {
            object StaticResource(string key) =>
                Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];

            string Translate(string text) =>
                ((IMarkupExtension<string>)new TranslateExtension { Text = text }).ProvideValue(null);

            Resources.Add("DistanceValueConverter", new DistanceValueConverter());
            Resources.Add("InvertedBoolConverter", new InvertedBoolConverter());

            var boldStyle = new Style(typeof(Label));
            boldStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            Resources.Add("BoldStyle", boldStyle);

            var errorTextStyle = new Style(typeof(Label));
            errorTextStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = StaticResource("ErrorMainColor") });
            Resources.Add("ErrorTextStyle", errorTextStyle);

            Resources.Add("StoreDetailLineDataTemplate", new DataTemplate(LoadStoreDetailLineTemplate));
            Resources.Add("StoreDetailsDataTemplate", new DataTemplate(CreateStoreRowView));

            var mainGrid = new Grid
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = new GridLength(130, GridUnitType.Absolute) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                },
                RowSpacing = 0
            };

            // Postcode search
            var searchLayout = new StackLayout { Margin = new Thickness(10) };
            Grid.SetRow(searchLayout, 0);

            var postcodeLabel = new Label
            {
                AutomationId = "PostcodeOrLocationLabel",
                Text = Translate("Enter Postcode or Location"),
                TextColor = (Color)StaticResource("TextSecondaryColor")
            };
            searchLayout.Children.Add(postcodeLabel);

            var borderedContentView = new BorderedContentView();
            borderedContentView.SetValue(BorderedContentView.BorderColorProperty, Color.Gray);
            borderedContentView.SetValue(BorderedContentView.BorderWidthProperty, 1d);
            borderedContentView.SetValue(BorderedContentView.CornerRadiusProperty, 24d);
            borderedContentView.SetValue(VisualElement.HeightRequestProperty, 48d);
            borderedContentView.SetValue(BorderedContentView.PaddingProperty, new Thickness(16, 0));

            var postcodeEntry = new PlaceholderEntry
            {
                AutomationId = "EnterPostcodeOrLocationEntry",
                Placeholder = Translate("E.g. 'LE19 4AT' or Leicester"),
                PlaceholderColor = (Color)StaticResource("TextSecondaryColor")
            };
            postcodeEntry.SetBinding(Entry.TextProperty, nameof(CollectInStoreViewModel.Postcode));
            postcodeEntry.SetBinding(Entry.ReturnCommandProperty, nameof(CollectInStoreViewModel.PostcodeEnteredCommand));
            postcodeEntry.Effects.Add(new RemoveBorderRoutingEffect());
            var lifecycleEffect = new LifecycleEffect();
            lifecycleEffect.Loaded += CollectInStore_Loaded;
            postcodeEntry.Effects.Add(lifecycleEffect);
            borderedContentView.Children.Add(postcodeEntry);
            searchLayout.Children.Add(borderedContentView);

            // Available stock filter
            var stockFilterGrid = new Grid
            {
                Padding = new Thickness(0, 5, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            var stockFilterLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.End,
                AutomationId = "ShowStoresWithAvailableStockLabel",
                VerticalOptions = LayoutOptions.End,
                TextColor = (Color)StaticResource("PrimaryTextColor"),
                Text = Translate("Show stores with available stock")
            };
            stockFilterGrid.Children.Add(stockFilterLabel);

            var stockFilterSwitch = new Switch
            {
                AutomationId = "ShowStoresWithAvailableStockSwitch",
                VerticalOptions = LayoutOptions.Start,
                Style = (Style)StaticResource("CollectInStoreSwitchStyle"),
                OnColor = (Color)StaticResource("PrimaryMainColor")
            };
            Grid.SetColumn(stockFilterSwitch, 1);
            stockFilterSwitch.SetBinding(Switch.IsToggledProperty, nameof(CollectInStoreViewModel.ShowStoresWithAvailableStock), BindingMode.TwoWay);
            stockFilterGrid.Children.Add(stockFilterSwitch);

            searchLayout.Children.Add(stockFilterGrid);
            mainGrid.Children.Add(searchLayout);

            // Notification, summary and offer
            var infoLayout = new StackLayout();
            Grid.SetRow(infoLayout, 1);

            var notificationLayout = new StackLayout();
            notificationLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(CollectInStoreViewModel.NotificationVisibility));

            var informationBanner = new InformationBanner { Padding = new Thickness(16) };
            informationBanner.SetBinding(InformationBanner.IsErrorProperty, nameof(CollectInStoreViewModel.IsNotificationError));

            var notificationLabel = new Label { TextColor = (Color)StaticResource("PrimaryTextColor") };
            var notificationText = new FormattedString();
            var headerSpan = new Span();
            headerSpan.SetBinding(Span.TextProperty, nameof(CollectInStoreViewModel.NotificationTextHeader));
            headerSpan.Style = (Style)StaticResource("BoldStyle");
            notificationText.Spans.Add(headerSpan);
            var bodySpan = new Span();
            bodySpan.SetBinding(Span.TextProperty, nameof(CollectInStoreViewModel.NotificationTextBody));
            notificationText.Spans.Add(bodySpan);
            notificationLabel.FormattedText = notificationText;
            informationBanner.Content = notificationLabel;
            notificationLayout.Children.Add(informationBanner);

            var notificationDivider = new BoxView
            {
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = (Color)StaticResource("OtherDividerColor")
            };
            notificationLayout.Children.Add(notificationDivider);
            infoLayout.Children.Add(notificationLayout);

            var summaryGrid = new Grid
            {
                Padding = new Thickness(0, 5, 0, 5),
                BackgroundColor = (Color)StaticResource("OtherDividerColor")
            };
            summaryGrid.SetBinding(VisualElement.IsVisibleProperty, nameof(CollectInStoreViewModel.SummaryTextVisibility));

            var summaryLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Fill,
                Margin = new Thickness(10),
                TextColor = (Color)StaticResource("PrimaryTextColor")
            };
            summaryLabel.SetValue(Format.AsteriskStyleProperty, StaticResource("BoldStyle"));
            summaryLabel.SetBinding(Format.TextProperty, nameof(CollectInStoreViewModel.SummaryText));
            summaryGrid.Children.Add(summaryLabel);

            var summaryDivider = new BoxView
            {
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = (Color)StaticResource("OtherDividerColor")
            };
            summaryGrid.Children.Add(summaryDivider);
            infoLayout.Children.Add(summaryGrid);

            var freeItemsLabel = new Label
            {
                Padding = new Thickness(16),
                Margin = new Thickness(10, 10, 10, 0),
                TextColor = (Color)StaticResource("PrimaryTextColor"),
                BackgroundColor = (Color)StaticResource("BackgroundDefaultColor")
            };
            freeItemsLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(CollectInStoreViewModel.FreeItemsTextVisibility));
            freeItemsLabel.SetValue(Format.AsteriskStyleProperty, StaticResource("BoldStyle"));
            freeItemsLabel.SetValue(Format.TextProperty, Translate("We offer a *FREE* collect in store today service. We will prepare your item in under an hour, and we'll text you when it's ready. That's it! *You can then pop down anytime.*"));
            infoLayout.Children.Add(freeItemsLabel);

            mainGrid.Children.Add(infoLayout);

            // Loading spinner
            var loadingSpinnerGrid = new Grid { StyleId = "LoadingSpinnerGrid" };
            LoadingSpinnerGrid = loadingSpinnerGrid;
            Grid.SetRow(loadingSpinnerGrid, 2);
            loadingSpinnerGrid.SetBinding(VisualElement.IsVisibleProperty, nameof(CollectInStoreViewModel.IsLoading));

            var loadingSpinner = new LoadingSpinner
            {
                AutomationId = "LoadingSpinner",
                WidthRequest = 42,
                HeightRequest = 42,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            loadingSpinner.SetValue(LoadingSpinner.IsRunningProperty, true);
            loadingSpinner.SetValue(LoadingSpinner.SpinnerImageSourceProperty, ImageSource.FromFile("loading_spinner_ring_dark"));
            loadingSpinner.SetValue(LoadingSpinner.IconImageSourceProperty, ImageSource.FromFile("loading_spinner_logo_dark"));
            loadingSpinnerGrid.Children.Add(loadingSpinner);
            mainGrid.Children.Add(loadingSpinnerGrid);

            // Store list
            var storesScrollView = new ScrollView();
            Grid.SetRow(storesScrollView, 2);

            var storesLayout = new StackLayout();
            storesLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(CollectInStoreViewModel.Rows));
            storesLayout.SetValue(BindableLayout.ItemTemplateProperty, StaticResource("StoreDetailsDataTemplate"));
            storesScrollView.Content = storesLayout;
            mainGrid.Children.Add(storesScrollView);

            Content = mainGrid;
        }
    }
}
