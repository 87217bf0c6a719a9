/*
 * Exposes a settable total count of items in the shopping bag.
 */
namespace AlmeTix.Shared.ViewModels.Interfaces
{
    public interface IShoppingBagTotalItemsViewModel : IBaseViewModel
    {
        int TotalItemCount { get; set; }
    }
}
