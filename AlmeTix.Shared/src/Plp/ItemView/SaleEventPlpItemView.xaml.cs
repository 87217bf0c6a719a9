/*
 * Item view for sale-event PLP cells, exposing four commands that pass their parameter on to the
 * matching command of the parent's IPlpViewModel. It tracks its binding context as a
 * SaleEventPlpItem and subscribes to that item's PropertyChanged. This keeps the CanExecute of
 * AddToBagCommand in step with the item's IsAddToBagEnabled.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Plp.Item;

namespace AlmeTix.Shared.Plp.ItemView
{
    public class SaleEventPlpItemView : BasePlpItemView
    {
        private SaleEventPlpItem _bindingContext;
        /// <summary>
        /// A cached copy read by the CanExecute lambda. It stays false until a SaleEventPlpItem
        /// context arrives.
        /// </summary>
        private bool _isAddToBagEnabled;

        public ICommand ShowPriceHistoryCommand { get; }
        public ICommand SelectSizeCommand { get; }
        public ICommand AddToBagCommand { get; }
        public ICommand ToggleWishListCommand { get; }

        public SaleEventPlpItemView()
        {
            ShowPriceHistoryCommand = new RelayCommand<object>(ShowPriceHistory);
            SelectSizeCommand = new RelayCommand<object>(SelectSize);
            // CanExecute reads the cached field, so UpdateAddToBag must call
            // NotifyCanExecuteChanged after changing it, or bound buttons keep their old enabled
            // state.
            AddToBagCommand = new RelayCommand<object>(AddToBag, _ => _isAddToBagEnabled);
            ToggleWishListCommand = new RelayCommand<object>(ToggleWishList);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(BindingContext))
            {
                // Unsubscribes from the previous item first, so a reused view stops reacting to an
                // item it no longer shows.
                if (_bindingContext != null)
                {
                    _bindingContext.PropertyChanged -= BindingContextOnPropertyChanged;
                }

                // A context of any other type gives null, so no subscription is made.
                _bindingContext = BindingContext as SaleEventPlpItem;

                if (_bindingContext != null)
                {
                    _bindingContext.PropertyChanged += BindingContextOnPropertyChanged;
                    UpdateAddToBag();
                }
            }
        }

        private void BindingContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SaleEventPlpItem.IsAddToBagEnabled))
            {
                UpdateAddToBag();
            }
        }

        private void UpdateAddToBag()
        {
            // A null item counts as disabled.
            _isAddToBagEnabled = _bindingContext?.IsAddToBagEnabled ?? false;
            (AddToBagCommand as RelayCommand<object>)?.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// In this and the three handlers below, nothing happens when Parent is null or its binding
        /// context is not an IPlpViewModel.
        /// </summary>
        private void ShowPriceHistory(object commandParameter)
        {
            (Parent?.BindingContext as IPlpViewModel)?.ShowPriceHistoryCommand.Execute(commandParameter);
        }

        private void SelectSize(object commandParameter)
        {
            (Parent?.BindingContext as IPlpViewModel)?.SelectSizeCommand.Execute(commandParameter);
        }

        private void AddToBag(object commandParameter)
        {
            (Parent?.BindingContext as IPlpViewModel)?.AddToBagCommand.Execute(commandParameter);
        }

        private void ToggleWishList(object commandParameter)
        {
            (Parent?.BindingContext as IPlpViewModel)?.ToggleWishListCommand.Execute(commandParameter);
        }
    }
}
