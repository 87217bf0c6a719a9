/*
 * Announces a product picked in the colour selector by publishing a ProductSelectedMessage on the
 * TinyMessenger hub. The message carries only the item number and is tagged as coming from a
 * category search results page.
 */
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;

namespace AlmeTix.Shared.ViewModels.ProductColorSelector
{
    public class ProductColorSelectorMessengerService : IProductColorSelectorMessengerService
    {
        readonly ITinyMessengerHub _messenger;

        public ProductColorSelectorMessengerService(ITinyMessengerHub messenger)
        {
            _messenger = messenger;
        }

        public void ProductSelected(string itemNumber)
        {
            // PublishAsync hands the message to subscribers asynchronously, so this method does
            // not wait for them.
            _messenger.PublishAsync(new ProductSelectedMessage(null, itemNumber, null, null, null, null, null, null, SourceContextType.SearchResultsPage, SearchType.Category, false));
        }
    }
}
