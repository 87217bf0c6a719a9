using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TelmeZo.Messages;
using TelmeZo.ViewModels;
using TinyIoC;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.PlatformServices;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SaleEvent.WishList;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Syte;
using AlmeTix.Shared.UspBanner;
using AlmeTix.Shared.VisualSearch;
using Xunit;
using EpmPlpModels = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;

namespace AlmeTix.Tests
{
    /// <summary>
    /// Keyword search, its results with filters, sort and pages, sale, visual search and the barcode
    /// scanner: each job run in the host from the app's start, then the rules they rest on (a V2
    /// tile's tap opens the colour it shows, the barcode's branches, which photo objects show).
    /// </summary>
    public class SearchAndScanJobsTests
    {
        /// <summary>The screen printed once the app settled after the command (its following wait).</summary>
        private static string ScreenAfter(HostRun run, string command) =>
            run.After("wait", run.Output.IndexOf("> " + command + "\n"));

        [Fact]
        public void ATypedKeywordShowsSuggestionsSearchesAndIsKeptAsARecentSearchUntilRemoved()
        {
            var run = HostRun.Run("wait\ntap Search\nwait\ntype searchEditText dre\nwait\ntype searchEditText dress\nenter searchEditText\nwait\n"
                + "tap Search\nwait\ntap searchEditText\nwait\ntap removeSearchButton\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var suggestions = ScreenAfter(run, "type searchEditText dre");
            Assert.Contains("#searchSuggestionTextView \"Dresses\"", suggestions);
            Assert.Contains("#searchSuggestionTextView \"Linen Midi Dress\"", suggestions);
            var results = ScreenAfter(run, "enter searchEditText");
            Assert.Contains("#tool_bar_title \"DRESS\"", results);
            Assert.Contains("\"Floral Wrap Dress\"", results);
            Assert.DoesNotContain("\"Oxford Shirt\"", results);
            Assert.Contains("#recentSearchesLabel \"dress\"", ScreenAfter(run, "tap searchEditText"));
            Assert.Contains("\"There are no recent searches stored\"", ScreenAfter(run, "tap removeSearchButton"));
        }

        [Fact]
        public void AKeywordWithNoMatchesShowsTheNoResultsTextAndOneWithMatchesDoesNot()
        {
            var run = HostRun.Run("wait\ntap Search\nwait\ntype searchEditText zzqx\nenter searchEditText\nwait\n"
                + "tap Search\nwait\ntype searchEditText dress\nenter searchEditText\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var none = run.After("wait", run.Output.IndexOf("> type searchEditText zzqx"));
            Assert.Contains("#tool_bar_title \"ZZQX\"", none);
            Assert.Contains("#noRecordsText \"Sorry, no results were found.\"", none);
            var found = run.After("wait", run.Output.IndexOf("> type searchEditText dress"));
            Assert.Contains("\"Linen Midi Dress\"", found);
            Assert.DoesNotContain("#noRecordsText", found);
        }

        [Fact]
        public void ResultsNarrowByAFacetReorderByPriceLoadTheirNextPageAndOpenATappedProduct()
        {
            var run = HostRun.Run("wait\ntap Search\nwait\ntype searchEditText dress\nenter searchEditText\nwait\n"
                + "tap sortButton\ntap Price: Low to High\ntap OK\nwait\n"
                + "tap filtersButton\nwait\ntap Colour\nwait\ntap Navy\nwait\ntap view_results_button\nwait\n"
                + "tap Linen Midi Dress\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var sorted = ScreenAfter(run, "tap OK");
            Assert.True(sorted.IndexOf("\"Floral Wrap Dress\"") < sorted.IndexOf("\"Jersey Maxi Dress\"")
                && sorted.IndexOf("\"Jersey Maxi Dress\"") < sorted.IndexOf("\"Linen Midi Dress\""), sorted);
            var filters = ScreenAfter(run, "tap Colour");
            Assert.Contains("#filter_title \"Navy\"", filters);
            Assert.Contains("#view_results_button \"View 3 Results\"", filters);
            Assert.Contains("#view_results_button \"View 1 Results\"", ScreenAfter(run, "tap Navy"));
            var filtered = ScreenAfter(run, "tap view_results_button");
            Assert.Contains("\"Linen Midi Dress\"", filtered);
            Assert.DoesNotContain("\"Floral Wrap Dress\"", filtered);
            Assert.Contains("#productSummaryTitle \"Linen Midi Dress\"", ScreenAfter(run, "tap Linen Midi Dress"));

            var all = HostRun.Run("wait\ntap Search\nwait\ntype searchEditText *\nenter searchEditText\nwait\nscroll CollectionView\nwait\nquit");

            Assert.Equal(0, all.ExitCode);
            Assert.DoesNotContain("\"Cotton Bath Towel\"", ScreenAfter(all, "enter searchEditText"));
            var paged = ScreenAfter(all, "scroll CollectionView");
            Assert.Contains("CollectionView items=26", paged);
            Assert.Contains("\"Cotton Bath Towel\"", paged);
        }

        [Fact]
        public void AFilterSummaryNamesOnlyTheChosenOptionsAndAPriceWithOneBoundStillGivesOne()
        {
            if (!TinyIoCContainer.Current.CanResolve<IClientSession>())
                TinyIoCContainer.Current.Register(DispatchProxy.Create<IClientSession, PlpViewModelTests.Recorder>());

            var colours = SearchFilterViewModel.SelectedFiltersList(new List<FilterOption> { new FilterOption { Name = "Black", Selected = "false" }, new FilterOption { Name = "Navy", Selected = "true" } });
            var price = SearchFilterViewModel.SelectedFiltersList(new List<FilterOption> { new FilterOption { Name = "5000", Value = "to", Selected = "true" } });

            Assert.Equal("Navy", colours.Item1);
            Assert.Equal(1, price.Item2);
        }

        [Fact]
        public void EachTileOfTheClassicGridShowsItsOwnSwatches()
        {
            // A sofa collection address keeps the classic grid; its third tile is the Jersey Maxi Dress.
            var run = HostRun.Run("wait\nopen https://www.store-uk.example/shop/all?ref=sofa-collection\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("SearchResultSwatchGroup desc=\"2 colours available, Black selected\"", ScreenAfter(run, "open https://www.store-uk.example/shop/all?ref=sofa-collection"));
        }

        [Fact]
        public void AScannedBarcodeOpensItsProductAndIsListedAsRecentAndAnUnknownTypedItemIsNotFound()
        {
            var run = HostRun.Run("wait\ntap Search\nwait\ntap barcodeImageButton\nwait\nscan 1011020000030\nwait\n"
                + "tap Search\nwait\ntap barcodeImageButton\nwait\ntap RecentlyScannedButton\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("#productSummaryItemNumber \"101-102\"", ScreenAfter(run, "scan 1011020000030"));
            Assert.Contains("#android:text1 \"Floral Wrap Dress\"", ScreenAfter(run, "tap RecentlyScannedButton"));

            var typed = HostRun.Run("wait\ntap Search\nwait\ntap barcodeImageButton\nwait\ntap ManualEntryButton\nwait\n"
                + "type BarcodeManualEntryEditText 999999\ntap Find Item\nwait\nquit");

            Assert.Equal(0, typed.ExitCode);
            Assert.Contains("#BarcodeNotFoundMessage \"Sorry, we could not find this item\"", ScreenAfter(typed, "tap Find Item"));
        }

        // Another tab pauses the scanner without stopping it; back on its tab it scans again.
        [Fact]
        public void TheScannerScansAgainAfterAnotherTabWasShown()
        {
            var run = HostRun.Run("wait\ntap Search\nwait\ntap barcodeImageButton\nwait\ntap Home\nwait\ntap Search\nwait\nscan 1011020000030\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("#productSummaryItemNumber \"101-102\"", ScreenAfter(run, "scan 1011020000030"));
        }

        [Fact]
        public void TheSaleStorefrontListsADepartmentsSaleItemsWithTheirSalePrices()
        {
            var run = HostRun.Run("wait\ntap Search\nwait\ntap SALE\nwait\ntap SHOP ALL SALE\nwait\ntap collectionLayout\nwait\n"
                + "tap saleClearanceFilterFragmentDepartmentFilterView\ntap Women\ntap OK\nwait\ntap saleClearanceFilterFragmentSearchBtn\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("#saleClearanceFilterFragmentDepartmentFilterText \"Department\"", ScreenAfter(run, "tap collectionLayout"));
            var results = ScreenAfter(run, "tap saleClearanceFilterFragmentSearchBtn");
            Assert.Contains("CollectionView items=4", results);
            Assert.Matches(new System.Text.RegularExpressions.Regex("\"Now £26\"\\s+Label #SearchResultsCollViewCellSaleClearanceWasPriceLabel \"Was 38.00\"\\s+Label #SearchResultsCollViewCellSaleClearanceNameLabel \"Floral Wrap Dress\""), results);
            Assert.DoesNotContain("\"Linen Midi Dress\"", results);
            Assert.DoesNotContain("\"Linen Shirt\"", results);
        }

        [Fact]
        public void ASaleFilterSearchSendsEachKeywordWithItsDepartmentAndTheChosenCategory()
        {
            var catalogue = CollectInStoreViewModelTests.Fake<TelmeZo.Services.Interfaces.ICatalogueService>((name, args) => name == "get_BaseAddress" ? new Uri("http://shop.test/api/") : null);
            var sent = new List<string>();
            var filter = new SaleClearanceFilterViewModel(catalogue) { SearchType = SearchType.SaleCategory, NewSale = true, GetResults = (url, persist, type) => sent.Add(url) };
            filter.SelectedDepartment = new Category { Name = "women", DisplayName = "Women", ApiUrl = "http://shop.test/api/sale/category/women?keyword=*" };

            filter.KeywordTerm = "dress";
            filter.ApplySelection();
            filter.KeywordTerm = "jeans";
            filter.ApplySelection();
            filter.NewSale = false;
            filter.SelectedCategory = new SubCategory { Name = "dresses", DisplayName = "Dresses" };
            filter.ApplySelection();
            // The tablet's inserted "All" entries filter nothing.
            filter.SelectedCategory = new SubCategory { Name = "All Categories", DisplayName = "All Categories" };
            filter.SelectedSize = new FilterOption { Name = "All Sizes", Description = "All Sizes" };
            filter.ApplySelection();

            Assert.Equal(new[] { "http://shop.test/api/sale/category/women?keyword=dress", "http://shop.test/api/sale/category/women?keyword=jeans",
                "http://shop.test/api/sale/search?Keyword=jeans&Filters=cat-women_sub-dresses_isort-bst", "http://shop.test/api/sale/search?Keyword=jeans&Filters=cat-women_isort-bst" }, sent);
        }

        [Fact]
        public void ASaleItemsPriceHistoryListsItsFullPriceThenItsSalePrice()
        {
            var run = HostRun.Run("wait\ntap Search\nwait\ntype searchEditText dress\nenter searchEditText\nwait\ntap Floral Wrap Dress\nwait\ntap Price History\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("#productSummaryWasPrice \"£38.00\"", ScreenAfter(run, "tap Floral Wrap Dress"));
            var history = ScreenAfter(run, "tap Price History");
            Assert.Matches(new System.Text.RegularExpressions.Regex("row 0\\s+TextView #PriceHistoryDate \"[^\"]+\"\\s+TextView #PriceHistoryPrice \"£38\"\\s+LinearLayout row 1\\s+TextView #PriceHistoryDate \"[^\"]+\"\\s+TextView #PriceHistoryPrice \"£26\""), history);
        }

        [Fact]
        public void APhotoFromTheCameraShowsTheObjectFoundItsMatchingProductsAndATappedOneOpens()
        {
            var photo = System.IO.Path.Combine(System.IO.Directory.CreateTempSubdirectory("almetix-photo-").FullName, "navy.png");
            using (var bitmap = new SkiaSharp.SKBitmap(400, 300))
            {
                bitmap.Erase(new SkiaSharp.SKColor(28, 38, 85));
                System.IO.File.WriteAllBytes(photo, bitmap.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).ToArray());
            }

            var run = HostRun.Run("wait\ntap Search\nwait\ntap visual_search_camera_button\nwait\nphoto " + photo + "\n"
                + "tap HotspotPinBody\nwait\ntap Quilted Jacket\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var found = run.After("photo " + photo);
            Assert.Contains("#tool_bar_title \"VISUAL SEARCH\"", found);
            Assert.Contains("Ellipse #HotspotPinBody", found);
            var results = ScreenAfter(run, "tap HotspotPinBody");
            Assert.Contains("#tool_bar_title \"COATS\"", results);
            Assert.Contains("#FindSimilarResultsView items=3", results);
            Assert.Contains("#SearchResultsCollViewCellNameLabel \"Quilted Jacket\"", results);
            Assert.Contains("#productSummaryItemNumber \"105-101\"", ScreenAfter(run, "tap Quilted Jacket"));
        }

        [Fact]
        public void APhotosObjectsShowUnderTheShopsCategoryNamesAndUnmappedOrExcludedOnesAreDropped()
        {
            var objects = new[] { "Coats", "Hammer", "Unknown", "ArmoiresWardrobes" }.Select(l => new SyteVisualSearchObject { Label = l }).ToList();

            var shown = new VisualSearchCategoryService().ProcessCategoryMappings(objects);

            Assert.Equal(new[] { "Coats", "Wardrobe" }, shown.Select(o => o.MappedLabel));
        }

        [Fact]
        public async Task ABarcodeTooShortForAnItemNumberAsksForManualEntryAndContentWithoutANameIsNotFound()
        {
            var hub = new TinyMessengerHub();
            TinyIoCContainer.Current.Register<ITinyMessengerHub>(hub);
            var manual = new TaskCompletionSource<BarcodeManualEntryMessage>();
            var notFound = new TaskCompletionSource<BarcodeNotFoundMessage>();
            var found = new TaskCompletionSource<BarcodeProductSelectedMessage>();
            hub.Subscribe<BarcodeManualEntryMessage>(m => manual.TrySetResult(m));
            hub.Subscribe<BarcodeNotFoundMessage>(m => notFound.TrySetResult(m));
            hub.Subscribe<BarcodeProductSelectedMessage>(m => found.TrySetResult(m));

            await BarcodeScannerViewModel.NavigateToNextPage("10110");
            BarcodeScannerViewModel.NavigateToNextPage(new BarcodeProductSelectedMessage("101102", new Content()));
            var product = new BarcodeProductSelectedMessage("101102", new Content { ProductName = "Floral Wrap Dress" });
            BarcodeScannerViewModel.NavigateToNextPage(product);

            Assert.False((await manual.Task.WaitAsync(TimeSpan.FromSeconds(5))).ManualEntryMode);
            await notFound.Task.WaitAsync(TimeSpan.FromSeconds(5));
            Assert.Same(product, await found.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public async Task AV2TileTapOpensTheColourItShowsAndAnItemWithoutColourwaysOpensItself()
        {
            T Fake<T>() => DispatchProxy.Create<T, PlpViewModelTests.Recorder>();
            var messenger = Fake<IPlpMessengerService>();
            var vm = new PlpViewModel(SearchType.Keyword, true, messenger, Fake<IPlpMappingService>(), Fake<IPlpFavouritesService>(),
                Fake<IPlpAccessibilityService>(), Fake<IAccessibilityService>(), Fake<IInternationalService>(), Fake<IWishListService>(),
                Fake<IOsaPlpContext>(), Fake<IUspBannerService>(), Fake<IBannerService>(), Fake<IAppValueProvider>(), Fake<IClientSession>(),
                new PlpMappingServiceV2());
            var item = new EpmPlpModels.SearchItem
            {
                ItemNumber = "101-101",
                Title = "Linen Midi Dress",
                Colourways = new List<EpmPlpModels.Colourway>
                {
                    new EpmPlpModels.Colourway { ItemNumber = "101-111", Title = "Sage", SearchPosition = 2 },
                    new EpmPlpModels.Colourway { ItemNumber = "101-101", Title = "Navy", SearchPosition = 1 },
                },
            };
            var bare = new EpmPlpModels.SearchItem { ItemNumber = "101-103", Title = "Jersey Maxi Dress" };
            await vm.UpdateProductsAsync(new List<EpmPlpModels.SearchItem> { item, bare }, 2);
            var tiles = vm.Products.List.OfType<DefaultPlpItem>().ToList();

            vm.GoToPdpCommand.Execute(tiles[0].Colors[1]);
            vm.GoToPdpCommand.Execute(tiles[1]);

            var calls = ((PlpViewModelTests.Recorder)(object)messenger).Calls.Where(c => c.Name == nameof(IPlpMessengerService.ProductSelected)).ToList();
            Assert.Equal("101-111", ((EpmPlpModels.Colourway)calls[0].Args[1]).ItemNumber);
            Assert.Same(bare, calls[1].Args[0]);
            Assert.Null(calls[1].Args[1]);
        }
    }
}
