/*
 * Keeps the user's favourites in one static observable list that is loaded from the local
 * BlobCache as a JSON string and written back there after every selection. After loading, a
 * BackgroundWorker looks up each distinct lead product in the catalogue service, refreshes each
 * matching favourite's name and cost, and drops favourites whose product or styles are missing.
 * Every read or change of the list from the worker goes through RunOnUiThread, which uses the
 * SynchronizationContext captured in the constructor. New selections arrive through the message
 * hub or FavouriteSelected and are inserted where the current SortByIndex order needs them, and
 * SortFavourites rebuilds the list in a new order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Akavache;
using TelmeZo.Enumerations;
using TelmeZo.Infrastructure;
using TelmeZo.Services.Interfaces;
using Newtonsoft.Json;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;

namespace TelmeZo.ViewModels
{
    public class FavoritesTabletViewModel : BaseViewModel
    {
        /// <summary>
        /// Index into SortingOptions: 0 is most recent, 1 is highest price and 2 is lowest price;
        /// FavouriteSelected reads it to choose where a new item goes.
        /// </summary>
        public int SortByIndex;
        /// <summary>
        /// Position of the last insert; cases 0 and 1 always set it, and case 2 sets it only when
        /// it inserts at the top.
        /// </summary>
        public int LastInsertIdx;
        /// <summary>
        /// Static, so every instance and the static IsFavourite methods share one list, and each
        /// constructor replaces it with a new empty one.
        /// </summary>
        public static ObservableCollection<Favourite> Favourites { get; set; }
        public delegate void FavouriteSelectedCB(AdapterItemFunctions functionType);
        public FavouriteSelectedCB FavouriteSelectedCallback { get; set; }
        private BackgroundWorker bgWorker;
        private readonly ICatalogueService _catalogueService;
        private readonly SynchronizationContext uiContext;

        public string[] SortingOptions = new string[] { "Recently Added", "Price: Highest", "Price: Lowest" };

        public FavoritesTabletViewModel(ICatalogueService catalogueService)
        {
            _catalogueService = catalogueService;
            // Captured on the constructing thread; if it is null, RunOnUiThread runs actions
            // inline on the calling thread.
            uiContext = SynchronizationContext.Current;
            ScreenName = "Favourites Tablet";
            MessageHub.Current.Subscribe<FavouriteSelectedMessage>(FavouriteSelectedMessageReceived);
            Favourites = new ObservableCollection<Favourite>();
            // The task is discarded, so the constructor returns while Favourites is still empty
            // and the cache read is still in progress.
            _ = RefreshSavedFavourites();
        }

        private async Task RefreshSavedFavourites()
        {
            // Any failure reading the key becomes an empty string, which skips loading and leaves
            // the worker unstarted.
            var rawObjects = await BlobCache.LocalMachine.GetObject<string>("Favourites").Catch(Observable.Return(""));

            bgWorker = new BackgroundWorker();
            bgWorker.DoWork += BgWorker_DoWork;

            if (!string.IsNullOrWhiteSpace(rawObjects))
            {
                foreach (var fav in JsonConvert.DeserializeObject<ObservableCollection<Favourite>>(rawObjects))
                    Favourites.Add(fav);

                // Started only after every stored favourite has been added, so the worker's first
                // snapshot contains them all.
                bgWorker.RunWorkerAsync();
            }
        }

        private void BgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Favourite[] saved = null;
            // Send blocks until the copy is made, so saved is set before the next line uses it.
            RunOnUiThread(() => saved = Favourites.ToArray());
            // Distinct means each lead product is fetched once, even when several favourites share
            // it.
            var leadItemCodes = saved.Select(f => f.LeadItemCode).Distinct().ToArray();
            for (int x = 0; x < leadItemCodes.Length; x++)
            {
                var product = _catalogueService.GetContentFromItemCodeAsync(leadItemCodes[x]);
                Content content;
                // Blocks this worker thread per lookup; a failed lookup leaves that product's
                // favourites untouched.
                try { product.Wait(); content = product.Result; } catch (Exception) { continue; }

                if (content != null)
                {
                    Favourite[] favs = null;
                    // Reads the list again after the lookup, because it may have changed while
                    // this thread was blocked.
                    RunOnUiThread(() => favs = Favourites.Where(f => f.LeadItemCode == leadItemCodes[x]).ToArray());
                    // Only the first department, collection, story, spread and shot are searched,
                    // and a null anywhere along that path counts as no styles.
                    var styles = content.Departments?.FirstOrDefault()
                        ?.Collections?.FirstOrDefault()
                        ?.Stories?.FirstOrDefault()
                        ?.Spreads?.FirstOrDefault()
                        ?.Shots?.FirstOrDefault()
                        ?.Styles;

                    if (styles != null)
                    {
                        foreach (var fav in favs)
                        {
                            // A favourite with no style whose Target equals its ItemCode keeps its
                            // stored name and cost.
                            var style = styles.Where(s => s.Target == fav.ItemCode).FirstOrDefault();

                            if (style != null)
                            {
                                RunOnUiThread(() =>
                                {
                                    fav.Name = style.Name;
                                    fav.Cost = style.Price;
                                });
                            }
                        }
                    }
                    else //product not found on catalogue so it can be removed from favourites
                    {
                        RunOnUiThread(() =>
                        {
                            // ToArray copies the matches first, so removing them does not change
                            // the sequence being enumerated.
                            foreach (var fav in Favourites.Where(f => f.LeadItemCode == leadItemCodes[x]).ToArray())
                                Favourites.Remove(fav);
                        });
                    }
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        foreach (var fav in Favourites.Where(f => f.LeadItemCode == leadItemCodes[x]).ToArray())
                            Favourites.Remove(fav);
                    });
                }
            }
            // Runs on the worker thread once every lead code has been handled, asking the view to
            // rebuild from the refreshed list.
            FavouriteSelectedCallback(AdapterItemFunctions.Initialize);
        }

        /// <summary>
        /// Send runs the action on the captured context and waits for it to finish before
        /// returning.
        /// </summary>
        private void RunOnUiThread(Action action)
        {
            if (uiContext != null)
                uiContext.Send(_ => action(), null);
            else
                action();
        }

        /// <summary>
        /// Starts the save on another thread and returns without waiting, so a failed save is never
        /// seen here.
        /// </summary>
        public void SaveInBackground()
        {
            var saveFavs = new TaskFactory();
            saveFavs.StartNew(() => SaveFavourites().Wait());
        }

        /// <summary>
        /// Awaits the save, so recycling finishes only once the list has been written.
        /// </summary>
        public async override Task PrepareForRecycle()
        {
            await SaveFavourites();
        }

        /// <summary>
        /// Writes the whole list as one indented JSON string under the same "Favourites" key that
        /// RefreshSavedFavourites reads back as a string.
        /// </summary>
        private static async Task SaveFavourites()
        {
            await BlobCache.LocalMachine.InsertObject("Favourites",
                JsonConvert.SerializeObject(Favourites, Formatting.Indented));
        }

        private void FavouriteSelectedMessageReceived(FavouriteSelectedMessage favouriteSelectedMessage)
        {
            FavouriteSelected(favouriteSelectedMessage, true);
        }

        /// <summary>
        /// Returns true only when the item code was new and got inserted; updateView set to false
        /// suppresses the callback, and a save starts in either case.
        /// </summary>
        public bool FavouriteSelected(FavouriteSelectedMessage message, bool updateView)
        {
            var functionType = AdapterItemFunctions.Initialize;
            // Duplicates are found by ItemCode alone.
            var existingFavourite = Favourites.Where(f => f.ItemCode == message.SelectedFavourite.ItemCode).FirstOrDefault();
            if (existingFavourite == null)
            {

                switch (SortByIndex)
                {
                    //Most Recent
                    case 0:
                        Favourites.Insert(0, message.SelectedFavourite);
                        functionType = AdapterItemFunctions.Add;
                        LastInsertIdx = 0;
                        break;
                    //Price Highest
                    case 1:
                        decimal messageItemCost = 0;
                        // Cost may be a range such as "20-40", and only the part before the dash
                        // counts; if parsing fails the cost stays 0.
                        decimal.TryParse(message.SelectedFavourite.Cost.Split('-')[0], out messageItemCost);
                        // With the list at 50, 30, 10 and a new cost of 20, the last dearer item
                        // is 30 at index 1, so the new item goes in at 2, giving 50, 30, 20, 10.
                        var cheapestFavouriteIfAny = Favourites.Where(f => decimal.Parse(f.Cost.Split('-')[0].Trim()) > messageItemCost).LastOrDefault();

                        if (cheapestFavouriteIfAny == null)
                        {
                            Favourites.Insert(0, message.SelectedFavourite);
                            LastInsertIdx = 0;
                        }
                        else
                        {
                            LastInsertIdx = Favourites.IndexOf(cheapestFavouriteIfAny) + 1;
                            Favourites.Insert(LastInsertIdx, message.SelectedFavourite);
                        }

                        functionType = AdapterItemFunctions.Add;
                        break;
                    //Price Lowest
                    case 2:
                        decimal messItemCost = 0;
                        string expensiveFavourite = null;
                        if (message.SelectedFavourite.Cost.Contains('-'))
                        {
                            expensiveFavourite = message.SelectedFavourite.Cost.Split('-')[0].Trim();
                        }
                        decimal.TryParse(expensiveFavourite ?? message.SelectedFavourite.Cost, out messItemCost);
                        // With the list at 10, 30, 50 and a new cost of 20, the last cheaper item
                        // is 10 at index 0, so the new item goes in at 1; if none is cheaper it
                        // goes first.
                        var costlyFavouriteIfAny = Favourites.Where(f => decimal.Parse(f.Cost.Split('-')[0].Trim()) < messItemCost).LastOrDefault();

                        if (costlyFavouriteIfAny == null)
                        {
                            Favourites.Insert(0, message.SelectedFavourite);
                            LastInsertIdx = 0;
                        }
                        else
                        {
                            Favourites.Insert(Favourites.IndexOf(costlyFavouriteIfAny) + 1, message.SelectedFavourite);
                        }
                        // functionType stays Initialize in this case, so the callback receives
                        // Initialize rather than Add.
                        break;
                }

                // The callback fires only for a new favourite, and only when updateView is true.
                if (FavouriteSelectedCallback != null && updateView)
                    FavouriteSelectedCallback(functionType);
            }

            SaveInBackground();

            return existingFavourite == null;
        }

        /// <summary>
        /// Any index other than 0 to 2 leaves retFav null, so the list is cleared and left empty.
        /// </summary>
        public void SortFavourites(int sortIdx)
        {
            SortByIndex = sortIdx;
            List<Favourite> retFav = null;
            switch (sortIdx)
            {
                //Most Recent
                case 0:
                    retFav = Favourites.OrderByDescending(f => f.CreatedDateTime).ToList();
                    break;
                //Price Highest
                case 1:
                    // The text from GetRawCost goes through decimal.Parse, which throws when the
                    // text is not a number.
                    retFav = Favourites.OrderByDescending(f => decimal.Parse(f.GetRawCost())).ToList();
                    break;
                //Price Lowest
                case 2:
                    retFav = Favourites.OrderBy(f => decimal.Parse(f.GetRawCost())).ToList();
                    break;
            }

            // Sorting works in place with Clear and then one Add per item, so observers see a
            // reset followed by those adds.
            Favourites.Clear();
            retFav?.ForEach(sf => Favourites.Add(sf));
        }

        /// <summary>
        /// True when any variant of the lead product is a favourite.
        /// </summary>
        public static bool IsFavourite(string leadItemCode)
        {
            return Favourites.Where(f => f.LeadItemCode == leadItemCode).FirstOrDefault() != null;
        }

        public static bool IsFavourite(string itemCode, string fit, string colorName)
        {
            var fav = Favourites.Where(f => f.ItemCode == itemCode);
            // Fit takes precedence: when fit is given, colorName is ignored.
            if (fit != null)
                fav = fav.Where(f => f.Fit == fit);
            else if (colorName != null)
                fav = fav.Where(f => f.CustomColorName == colorName);
 
            return fav.FirstOrDefault() != null;
        }

        /// <summary>
        /// For example, three favourites give "FAVOURITES (3)".
        /// </summary>
        public string FavouriteCountText()
        {
            var text = $"FAVOURITES ({Favourites.Count})";
            return text;
        }

    }
}
