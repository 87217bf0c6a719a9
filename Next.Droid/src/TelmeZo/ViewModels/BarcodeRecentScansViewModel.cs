/*
 * Loads the recently scanned item codes from the Akavache local machine cache, turns each into a
 * ProductStyle through the catalogue service, and exposes the styles by count and position.
 * GetItemsFromCache must run before StylesCount or GetStyleAtPosition give anything, since the
 * style list starts empty. The cache key is shared with BarcodeScannerViewModel, which writes the
 * list after successful lookups. NavigateToProductPage hands lookup to that class with an empty
 * barcode and publishes any resulting message on the message hub.
 */
using Akavache;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;

namespace TelmeZo.ViewModels
{
    public class BarcodeRecentScansViewModel : BaseViewModel
    {
        private readonly ICatalogueService _catalogueService;
        public static readonly string BarcodRecentScansCacheTag = "BarcodeRecentScans";

        public int StylesCount => styles.Count;

        public BarcodeRecentScansViewModel(ICatalogueService catalogueService)
        {
            _catalogueService = catalogueService;
        }

        private List<string> itemCodes = new List<string>();
        private readonly List<ProductStyle> styles = new List<ProductStyle>();

        public override async Task InitAsync()
        {
            await base.InitAsync();
        }

        public async Task GetItemsFromCache()
        {
            var list = await BlobCache.LocalMachine
                .GetObject<List<string>>(BarcodRecentScansCacheTag)
                .Catch(Observable.Return<List<string>>(null));

            // A null result keeps the codes already held rather than clearing them.
            itemCodes = list ?? itemCodes;

            await GetStylesFromItemCodes();
        }

        public ProductStyle GetStyleAtPosition(int position)
        {
            // Out-of-range positions return null rather than throwing, e.g. position 3 with three
            // styles.
            if (position >= 0 && position < styles.Count)
            {
                return styles[position];
            }
            else
            {
                return null;
            }
        }

        private async Task GetStylesFromItemCodes()
        {
            // Cleared first so repeated loads rebuild the list instead of appending duplicates.
            styles.Clear();

            foreach (var itemCode in itemCodes)
            {
                Task<List<Shot>> shotsTask = _catalogueService.GetShotsFromItemCodeAsync(itemCode);
                await shotsTask.RunSafe();

                // A lookup that faulted or was cancelled skips this code silently.
                if (shotsTask.IsCompleted && !shotsTask.IsFaulted && !shotsTask.IsCanceled)
                {
                    // Only the first shot is consulted: if it has no style whose Target equals the
                    // code, the result is null even when a later shot matches.
                    var styleForNewItem = shotsTask.Result
                        .Select(sh => sh.Styles.FirstOrDefault(st => st.Target == itemCode))
                        .FirstOrDefault();

                    // Codes without a matching style are dropped, so style positions need not line
                    // up with itemCodes.
                    if (styleForNewItem != null)
                    {
                        styles.Add(styleForNewItem);
                    }
                }
            }
        }

        public async Task<bool> NavigateToProductPage(string itemNumber)
        {
            if (string.IsNullOrWhiteSpace(itemNumber))
                return false;

            // With an empty barcode no scan analytics are sent when content is found, but a
            // manual_scan fail event is still sent when it is not.
            var barcodeProductSelectedMessage = await BarcodeScannerViewModel.NavigateToProductPage(itemNumber, string.Empty);
            if (barcodeProductSelectedMessage != null)
            {
                _ = MessageHub.Current.PublishAsync(barcodeProductSelectedMessage);
                return true;
            }

            return false;
        }
    }
}
