/*
 * Builds the collect-in-store form in code, binding each control to view model properties by name.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.CollectInStore
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectInStoreView : ContentView
    {
        private Grid LoadingSpinnerGrid;

        /// <summary>
        /// Both outer grid children share one cell, so the spinner overlays the form while loading.
        /// </summary>
        private void InitializeComponent()
        {
            var postcodeEntry = new Entry();
            postcodeEntry.SetBinding(Entry.TextProperty, nameof(CollectInStoreViewModel.Postcode));
            postcodeEntry.SetBinding(Entry.ReturnCommandProperty, nameof(CollectInStoreViewModel.PostcodeEnteredCommand));

            var availableStockSwitch = new Switch();
            availableStockSwitch.SetBinding(Switch.IsToggledProperty, nameof(CollectInStoreViewModel.ShowStoresWithAvailableStock));

            var notificationHeaderLabel = new Label { FontAttributes = FontAttributes.Bold };
            notificationHeaderLabel.SetBinding(Label.TextProperty, nameof(CollectInStoreViewModel.NotificationTextHeader));

            var notificationBodyLabel = new Label();
            notificationBodyLabel.SetBinding(Label.TextProperty, nameof(CollectInStoreViewModel.NotificationTextBody));

            var notificationFrame = new Frame
            {
                Content = new StackLayout
                {
                    Children = { notificationHeaderLabel, notificationBodyLabel }
                }
            };
            notificationFrame.SetBinding(IsVisibleProperty, nameof(CollectInStoreViewModel.NotificationVisibility));

            var notificationErrorTrigger = new DataTrigger(typeof(Frame))
            {
                Binding = new Binding(nameof(CollectInStoreViewModel.IsNotificationError)),
                Value = true
            };
            notificationErrorTrigger.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = Color.Red });
            notificationFrame.Triggers.Add(notificationErrorTrigger);

            var summaryLabel = new Label();
            summaryLabel.SetBinding(Label.TextProperty, nameof(CollectInStoreViewModel.SummaryText));
            summaryLabel.SetBinding(IsVisibleProperty, nameof(CollectInStoreViewModel.SummaryTextVisibility));

            var freeItemsLabel = new Label { Text = "We offer a FREE collect in store today service. We will prepare your item in under an hour, and we'll text you when it's ready. That's it! You can then pop down anytime." };
            freeItemsLabel.SetBinding(IsVisibleProperty, nameof(CollectInStoreViewModel.FreeItemsTextVisibility));

            var rowsView = new CollectionView();
            rowsView.SetBinding(ItemsView.ItemsSourceProperty, nameof(CollectInStoreViewModel.Rows));
            rowsView.ItemTemplate = CreateStoreRowTemplate();

            LoadingSpinnerGrid = new Grid
            {
                Children = { new ActivityIndicator { IsRunning = true } }
            };
            LoadingSpinnerGrid.SetBinding(IsVisibleProperty, nameof(CollectInStoreViewModel.IsLoading));

            Resources = new ResourceDictionary
            {
                // The store row template looks these up.
                { "DistanceValueConverter", new DistanceValueConverter() },
                { "ErrorTextStyle", new Style(typeof(Label)) { Setters = { new Setter { Property = Label.TextColorProperty, Value = Application.Current.Resources["ErrorMainColor"] } } } },
                { "StoreDetailLineDataTemplate", new DataTemplate(LoadStoreDetailLineTemplate) },
                {
                    "TextItemTemplate",
                    new DataTemplate(() =>
                    {
                        var textLabel = new Label();
                        textLabel.SetBinding(Label.TextProperty, ".");
                        return textLabel;
                    })
                }
            };

            Content = new Grid
            {
                Children =
                {
                    new StackLayout
                    {
                        Children =
                        {
                            postcodeEntry,
                            availableStockSwitch,
                            notificationFrame,
                            summaryLabel,
                            freeItemsLabel,
                            rowsView
                        }
                    },
                    LoadingSpinnerGrid
                }
            };
        }
    }
}
