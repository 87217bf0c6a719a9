using System.ComponentModel;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace AlmeTix.Shared.ViewModels
{
    /// <summary>
    /// The number shown on the bag tab's badge: the bag's item quantity, kept in step with the
    /// shopping bag view model it wraps.
    /// </summary>
    public class BagBadgeViewModel : BaseViewModel
    {
        private readonly IShoppingBagViewModel _shoppingBagViewModel;

        public BagBadgeViewModel(IShoppingBagViewModel shoppingBagViewModel)
        {
            _shoppingBagViewModel = shoppingBagViewModel;
            _shoppingBagViewModel.PropertyChanged += ShoppingBagViewModel_PropertyChanged;
        }

        public int ItemCount => _shoppingBagViewModel.ItemQtyCount;

        private void ShoppingBagViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IShoppingBagViewModel.ItemQtyCount))
            {
                OnPropertyChanged(nameof(ItemCount));
            }
        }
    }
}
