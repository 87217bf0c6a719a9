using System.Collections.Generic;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.CollectInStore
{
    /// <summary>
    /// Gives each store row one label for screen readers: the store, its stock, its opening
    /// message and its distance, e.g. "Fosse Park, In stock, Open Today 9am - 8pm, 1.50 Miles".
    /// </summary>
    public class CollectInStoreAccessibilityService : ICollectInStoreAccessibilityService
    {
        private readonly ITranslationProvider _translationProvider;

        public CollectInStoreAccessibilityService(ITranslationProvider translationProvider)
        {
            _translationProvider = translationProvider;
        }

        public void UpdateAccessibilityLabels(IEnumerable<StoreDetailsRow> storeDetails)
        {
            foreach (var row in storeDetails)
            {
                var stock = _translationProvider.Translate(row.IsStockAvailable ? "In stock" : "Out of stock");
                // The closing-soon text marks its bold part with asterisks, which are not read out.
                var opening = (row.IsClosingSoon ? row.ClosingSoonMessage : row.OpeningMessage)?.Replace("*", string.Empty);
                var distance = string.Format(_translationProvider.Translate("{0:F2} Miles"), row.Distance);
                row.AccessibilityLabel = string.Join(", ", row.StoreName, stock, opening, distance);
            }
        }
    }
}
