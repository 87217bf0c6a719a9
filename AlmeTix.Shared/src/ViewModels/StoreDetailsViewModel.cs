/*
 * Store-details view model whose only state is an IsVisible flag. Its auto-property setter raises
 * no change notification of its own.
 */
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace AlmeTix.Shared.ViewModels
{
    public class StoreDetailsViewModel : BaseViewModel, IStoreDetailsViewModel
    {
        public StoreDetailsViewModel() : base() { }

        public bool IsVisible { get; set; }
    }
}
