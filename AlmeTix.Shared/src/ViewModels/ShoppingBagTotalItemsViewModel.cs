/*
 * Keeps the bag's total item count for display, read from navigation data on Init. The setter
 * raises a change notification on every assignment, even when the value is unchanged.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace AlmeTix.Shared.ViewModels
{
    /// <summary>
    /// ViewModel for the cart item count
    /// </summary>
    public class ShoppingBagTotalItemsViewModel : BaseViewModel, IShoppingBagTotalItemsViewModel
    {
        private int _totalItemCount;
        public int TotalItemCount 
        {
            get 
            {
                return _totalItemCount;            
            }

            set 
            {
                _totalItemCount = value;
                OnPropertyChanged(nameof(TotalItemCount));   
            }
        
        }

        public ShoppingBagTotalItemsViewModel() : base() { }

        public override void Init(IDictionary<string, string> navData)
        {
            base.Init(navData);
            // The key must exist and hold an integer. A missing key or non-numeric text throws
            // instead of defaulting to zero.
            TotalItemCount = int.Parse(navData["TotalItemCount"]);
        }
    }
}
