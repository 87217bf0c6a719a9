using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;

namespace AlmeTix.Shared.ViewModels.ProductColorSelector
{
    public interface IProductColorSelectorMessengerService
    {
        void ProductSelected(string itemNumber);
    }
}

