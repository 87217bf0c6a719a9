using System.ComponentModel;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using AlmeTix.Shared.CollectInStore;
using AlmeTix.Shared.SizeSelector;
using AlmeTix.Shared.SizingGuide;

namespace AlmeTix.Shared.SizeSelection
{
    /// <summary>
    /// Popup for SizeSelectionViewModel: a header (back, title, link) over the view of the
    /// current item's view model (size selector, sizing guide or stock check).
    /// </summary>
    public class SizeSelectionPage : ContentPage
    {
        private readonly ContentView _body = new ContentView();

        public SizeSelectionPage()
        {
            var back = new Button { Text = "<", BackgroundColor = Color.Transparent };
            back.SetBinding(Button.CommandProperty, "CurrentItem.BackCommand");
            back.SetBinding(IsVisibleProperty, "CurrentItem.BackCommand", converter: new IsNotNullOrEmptyConverter());
            var title = new Label { FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.Center };
            title.SetBinding(Label.TextProperty, "CurrentItem.Title");
            var link = new Button { BackgroundColor = Color.Transparent };
            link.SetBinding(Button.TextProperty, "CurrentItem.LinkText");
            link.SetBinding(Button.CommandProperty, "CurrentItem.LinkCommand");
            var close = new Button { Text = "X", BackgroundColor = Color.Transparent };
            close.SetBinding(Button.CommandProperty, nameof(SizeSelectionViewModel.DismissCommand));

            var header = new Grid { ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition(), new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = GridLength.Auto } } };
            header.Children.Add(back, 0, 0);
            header.Children.Add(title, 1, 0);
            header.Children.Add(link, 2, 0);
            header.Children.Add(close, 3, 0);

            var grid = new Grid { RowSpacing = 0, BackgroundColor = Color.White, RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition() } };
            grid.Children.Add(header, 0, 0);
            grid.Children.Add(_body, 0, 1);
            Content = grid;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is SizeSelectionViewModel viewModel)
            {
                viewModel.PropertyChanged -= ViewModel_PropertyChanged;
                viewModel.PropertyChanged += ViewModel_PropertyChanged;
                ShowItem(viewModel.CurrentItem);
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SizeSelectionViewModel.CurrentItem))
                ShowItem(((SizeSelectionViewModel)sender).CurrentItem);
        }

        private void ShowItem(SizeSelectionPageItem item)
        {
            View view = item?.ViewModel switch
            {
                SizeSelectorViewModel _ => new SizeSelectorPage().Content,
                SizeSelectorReducedViewModel _ => new SizeSelectorReducedPage(),
                // The guide's rows read the fit from their page, so the page gets the view model too.
                SizingGuideViewModel _ => new SizingGuidePage { BindingContext = item.ViewModel }.Content,
                CollectInStoreViewModel _ => new CollectInStoreView(),
                _ => null
            };
            if (view != null)
                view.BindingContext = item.ViewModel;
            _body.Content = view;
        }
    }
}
