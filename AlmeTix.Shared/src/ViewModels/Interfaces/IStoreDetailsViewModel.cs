/*
 * Store details view model with a settable visibility flag.
 */
namespace AlmeTix.Shared.ViewModels.Interfaces
{
    public interface IStoreDetailsViewModel : IBaseViewModel
    {
        bool IsVisible { get; set; }
    }
}
