using System;
using System.Threading.Tasks;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Android.Views.Interfaces
{
    /// <summary>
    /// A bag row that takes the bag screen's actions for its item: remove, update size or
    /// quantity, open the product page, start editing and save for later.
    /// </summary>
    public interface IBagMethodDelegate
    {
        void InitFunctions(Func<ShoppingBagItemViewModel, Task> viewHolderAction_removeFromBag,
            Func<ShoppingBagItemViewModel, int?, string, Task> viewHolderAction_updateItem,
            Action<ShoppingBagItemViewModel> viewHolderAction_navigateToProductPage,
            Action<int> viewHolderAction_itemEditClicked,
            Func<ShoppingBagItemViewModel, int?, Task> viewHolderAction_SaveForLaterClicked);
    }
}
