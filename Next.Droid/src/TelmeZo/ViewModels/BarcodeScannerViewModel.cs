/*
 * Turns a scanned or typed barcode into navigation messages: its first six characters form the
 * item number, the catalogue service fetches that item's content, and a product-selected,
 * not-found or manual-entry message is published on MessageHub. A successful lookup moves the
 * dashed item code to the end of the recent-scans list in the local machine cache, which
 * BarcodeRecentScansViewModel reads. Lookups with a barcode send a Firebase event marking a camera
 * or manual scan as success or fail. Analytics and session services are resolved once into static
 * fields; the catalogue service is resolved per lookup.
 */
using Akavache;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace TelmeZo.ViewModels
{
    public class BarcodeScannerViewModel : BaseViewModel
    {
        /// <summary>
        /// Static initialisers resolve from Ioc.Default on first use of this type, so the container
        /// must already be configured.
        /// </summary>
        private static readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private static readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();

        public BarcodeScannerViewModel()
        {
            PixelScreenName = "barcodescanner";
            _analyticsService.SendEventToFirebase("barcode_scanner", "scanner", "open");
        }

        public static async Task NavigateToNextPage(string barCodeNumber)
        {
            // E.g. "12345678901" gives "123456"; "1234" gives "1234" and is rejected below; a null
            // barcode stays null.
            string itemNumber = barCodeNumber?.Substring(0, Math.Min(barCodeNumber.Length, 6));

            if (string.IsNullOrWhiteSpace(itemNumber) || itemNumber.Length != 6)
            {
                _ = MessageHub.Current.PublishAsync(new BarcodeManualEntryMessage(false));
            }
            else
            {
                // Passing true records the scan as camera_scan in analytics.
                BarcodeProductSelectedMessage barcodeMessage = await NavigateToProductPage(itemNumber, barCodeNumber, true);
                NavigateToNextPage(barcodeMessage);
            }
        }

        public static void NavigateToNextPage(BarcodeProductSelectedMessage barcodeProductSelectedMessage)
        {
            // A null message or a blank product name both lead to the not-found message.
            if (barcodeProductSelectedMessage != null && !string.IsNullOrWhiteSpace(barcodeProductSelectedMessage.ProductContent.ProductName))
            {
                _ = MessageHub.Current.PublishAsync(barcodeProductSelectedMessage);
            }
            else
            {
                _ = MessageHub.Current.PublishAsync(new BarcodeNotFoundMessage());
            }
        }

        public static async Task<BarcodeProductSelectedMessage> NavigateToProductPage(string itemNumber, string barcodeNumber, bool fromScanner = false)
        {
            string scanType = fromScanner ? "camera_scan" : "manual_scan";
            var _catalogueService = Ioc.Default.GetRequiredService<ICatalogueService>();

            Task<AlmeTix.Shared.Models.Content> itemContentTask = _catalogueService.GetContentFromItemCodeAsync(itemNumber);
            await itemContentTask.RunSafe();

            // A faulted or cancelled task and a null result all fall through to the fail event and
            // a null return.
            if (itemContentTask.IsCompleted && !itemContentTask.IsFaulted && !itemContentTask.IsCanceled && itemContentTask.Result != null)
            {
                // The item is cached even when its product name is empty.
                await AddItemToCache(itemNumber);

                if (!string.IsNullOrEmpty(barcodeNumber))
                {
                    if (!string.IsNullOrEmpty(itemContentTask.Result.ProductName))
                    {
                        TrackSuccessfulBarcodeScan(itemContentTask.Result, barcodeNumber, scanType);
                    }
                    else
                    {
                        TrackFailedBarCodeScan(scanType, barcodeNumber);
                    }
                }

                return new BarcodeProductSelectedMessage(itemNumber, itemContentTask.Result);
            }

            TrackFailedBarCodeScan(scanType, barcodeNumber);
            return null;
        }

        private static async Task AddItemToCache(string itemNumber)
        {
            var currentList = await BlobCache.LocalMachine
                .GetObject<List<string>>(BarcodeRecentScansViewModel.BarcodRecentScansCacheTag)
                .Catch(Observable.Return<List<string>>(null));

            currentList = currentList ?? new List<string>();

            // The dashed form is used for both search and insert, so a repeated item moves to the
            // end instead of appearing twice.
            int index = currentList.IndexOf(itemNumber.AddDashesInItemCode());
            if (index >= 0)
            {
                currentList.RemoveAt(index);
            }

            // Drops the oldest entries from the front until ten remain, so after the add the list
            // holds at most eleven; e.g. twelve entries lose two, then the add makes eleven.
            for (int i = currentList.Count; i > 10; i--)
            {
                currentList.RemoveAt(0);
            }

            currentList.Add(itemNumber.AddDashesInItemCode());

            // The newest code is stored last in the list.
            await BlobCache.LocalMachine.InsertObject(BarcodeRecentScansViewModel.BarcodRecentScansCacheTag, currentList);
        }

        private static void TrackSuccessfulBarcodeScan(AlmeTix.Shared.Models.Content result, string barcodeNumber, string scanType)
        {
            // Substring needs at least six characters; the camera path guarantees this through the
            // length check in NavigateToNextPage.
            string itemCode = barcodeNumber.Substring(0, 6);
            // The scan type itself is the key whose value marks success, alongside barcode, item,
            // price and currency.
            var eventParams = new Dictionary<object, object>
            {
                { scanType, "success" },
                { "barcode_no", barcodeNumber ?? string.Empty },
                { "item_id", itemCode ?? string.Empty },
                { "item_name", result.ProductName },
                { "value", result.Style.Price },
                { "currency", _clientSession.AppConfig.CurrencyCode }
            };
            _analyticsService.SendEventToFirebase("barcode_scanner", eventParams);
        }

        private static void TrackFailedBarCodeScan(string scanType, string barcodeNumber)
        {
            // Fail events carry only the scan type and the barcode, with a null barcode sent as an
            // empty string.
            var errorEventParams = new Dictionary<object, object>
            {
                { scanType, "fail" },
                { "barcode_no", barcodeNumber ?? string.Empty }
            };
            _analyticsService.SendEventToFirebase("barcode_scanner", errorEventParams);
        }
    }
}
