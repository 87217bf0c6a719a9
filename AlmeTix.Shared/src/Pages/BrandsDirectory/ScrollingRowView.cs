using System.ComponentModel;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pages.BrandsDirectory
{
    /// <summary>
    /// A horizontally scrolling row of the bound view model's items, shown again when the view
    /// model is replaced or raises a change of the items property named.
    /// </summary>
    public abstract class ScrollingRowView<TViewModel> : ContentView where TViewModel : class, INotifyPropertyChanged
    {
        protected readonly StackLayout _row;
        private readonly string _itemsPropertyName;
        protected TViewModel _viewModel;

        protected ScrollingRowView(StackLayout row, string itemsPropertyName)
        {
            _row = row;
            _itemsPropertyName = itemsPropertyName;
            Content = new ScrollView
            {
                Orientation = ScrollOrientation.Horizontal,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = row
            };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }
            _viewModel = BindingContext as TViewModel;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
            ShowItems();
        }

        protected virtual void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == _itemsPropertyName)
            {
                ShowItems();
            }
        }

        protected abstract void ShowItems();
    }
}
