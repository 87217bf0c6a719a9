/*
 * Keeps the user's favourites list in memory and turns add and remove requests into an immediate
 * local edit followed by the inherited AddToShoppingList or RemoveFromShoppingList call. On
 * success it publishes messenger messages, raises weak events and sends analytics; on failure it
 * undoes the local edit, runs the caller's revert callback and publishes failure and error-alert
 * messages. Every assignment to Favourites also starts a background write to key-value storage, so
 * in-place edits are followed by a self-assignment. Other methods set favourite flags on search,
 * product page and colour models by comparing item codes with dashes removed, resync the list when
 * login state changes, and track notify-me requests in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;
using Xamarin.Forms;
using BranchXamarinSDK;

namespace AlmeTix.Shared.ViewModels.ShoppingListViewModels
{
    public class FavouritesDataContext : ShoppingListViewModel, IFavouritesDataContext
    {
        /// <summary>
        /// The login-state subscription is only made when a favourites feature is active; otherwise
        /// login changes never reach LoginStateChange and the list is only refreshed through
        /// explicit calls to SynchroniseShoppingLists.
        /// </summary>
        public FavouritesDataContext(ITinyMessengerHub messenger,
            IAnalyticsService analyticsProvider,
            IKeyValueStorageService keyValueStorage,
            IItemCodeFormatProvider itemCodeFormatProvider,
            IClientSession clientSession,
            IFirebaseStrings firebaseStrings,
            IExponeaTrackingService exponeaTrackingService,
            IFeatureService featureService,
            ILoggingProvider loggingProvider,
            IPriceFormatProvider priceFormatProvider,
            IProductTitleService productTitleService)
        {
            _messenger = messenger;
            _analyticsProvider = analyticsProvider;
            _keyValueStorageService = keyValueStorage;
            _itemCodeFormatProvider = itemCodeFormatProvider;
            _clientSession = clientSession;
            _firebaseStrings = firebaseStrings;
            _exponeaTrackingService = exponeaTrackingService;
            _featureService = featureService;
            _loggingProvider = loggingProvider;
            _priceFormatProvider = priceFormatProvider;
            _productTitleService = productTitleService;

            if (_featureService.IsAnyFavouritesFeatureActive())
            {
                _loginstateChangedMessage = _messenger.Subscribe<LoginStateChangeMessage>(LoginStateChange);
            }

            // NotifiedItems is a get-only property, so this is the only place it can be created;
            // it lives as long as this instance and is not persisted.
            NotifiedItems = new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Xamarin.Forms WeakEventManager holds subscribers weakly, so pages that subscribe to
        /// FavouriteChanged or FavouritesChanged are not kept alive by this object.
        /// </summary>
        readonly WeakEventManager _weakFavouriteChangedEventManager = new WeakEventManager();
        readonly WeakEventManager _weakFavouritesChangedEventManager = new WeakEventManager();

        ShoppingListResult _favourites;
        /// <summary>
        /// The setter starts a storage write under "ShoppingListResult" and does not await it, so
        /// the in-memory field is set even if that write fails; methods that edit the list in place
        /// assign it to itself afterwards to get the edit written.
        /// </summary>
        public ShoppingListResult Favourites
        {
            get => _favourites;
            set
            {
                Task.Run(() => _keyValueStorageService.LocalInsertAsync("ShoppingListResult", value)).FireAndForget();
                _favourites = value;
            }
        }

        public bool HasSentFavouritesExceededNotificationGA = false;
        /// <summary>
        /// Set once the sign-in/register alert has been published, so that alert appears at most
        /// once per instance.
        /// </summary>
        private bool _hasShownSaveFavouritesAlertView = false;

        private readonly TinyMessageSubscriptionToken _loginstateChangedMessage;

        /// <summary>
        /// Holds (item number, option code) pairs; KeyValuePair equality compares both strings
        /// exactly, so lookups are case-sensitive and the codes are not dash-stripped.
        /// </summary>
        private List<KeyValuePair<string, string>> NotifiedItems { get; }

        /// <summary>
        /// Also passed to IsShoppingListOutOfSync when comparing metadata during a resync.
        /// </summary>
        protected override ShoppingListType ShoppingListType => ShoppingListType.Favourites;

        public bool IsFromBranch = false;

        private readonly IFeatureService _featureService;
        private readonly ITinyMessengerHub _messenger;
        private readonly IAnalyticsService _analyticsProvider;
        private readonly IFirebaseStrings _firebaseStrings;
        private readonly IItemCodeFormatProvider _itemCodeFormatProvider;
        private readonly IClientSession _clientSession;
        private readonly IExponeaTrackingService _exponeaTrackingService;
        private readonly IKeyValueStorageService _keyValueStorageService;
        private readonly ILoggingProvider _loggingProvider;
        private readonly IPriceFormatProvider _priceFormatProvider;
        private readonly IProductTitleService _productTitleService;

        /// <summary>
        /// Arguments carry the item number and its new favourite state, raised once for each
        /// successful add or remove.
        /// </summary>
        public event EventHandler<FavouriteChangedEventArgs> FavouriteChanged
        {
            add => _weakFavouriteChangedEventManager.AddEventHandler(value);
            remove => _weakFavouriteChangedEventManager.RemoveEventHandler(value);
        }

        public event EventHandler FavouritesChanged
        {
            add => _weakFavouritesChangedEventManager.AddEventHandler(value);
            remove => _weakFavouritesChangedEventManager.RemoveEventHandler(value);
        }

        /// <summary>
        /// HandleEvent looks handlers up by event name, which must match the name the add accessor
        /// registered them under through its caller-member default, here the event's own name.
        /// </summary>
        private void RaiseFavouriteChanged(string itemNumber, bool isFavourite) => _weakFavouriteChangedEventManager.HandleEvent(this, new FavouriteChangedEventArgs(itemNumber, isFavourite), nameof(FavouriteChanged));
        private void RaiseFavouritesChanged() => _weakFavouritesChangedEventManager.HandleEvent(this, null, nameof(FavouritesChanged));

        /// <summary>
        /// Both sides are nullable, so when Favourites or its items are null the comparison is
        /// false; with 50 items and a limit of 50 it returns true.
        /// </summary>
        public bool CheckFavouritesHasExceeded() => Favourites?.ShoppingListItems?.Count >= Favourites?.MaximumLimit;
        /// <summary>
        /// Callers on the product page flip the UI first and pass revertAddAction to undo that flip
        /// if the add fails.
        /// </summary>
        public async Task AddFavourite(ShoppingListItem item, SourceContextType sourceContextType, Action revertAddAction)
        {
            CheckSignInRegisterAlert(sourceContextType);

            await InitialiseShoppingList();

            // The item is tied to the active list and its number stored without dashes so later
            // lookups and removals match it.
            item.ListId = ActiveShoppingList;
            item.ItemNumber = _itemCodeFormatProvider.RemoveDashesInItemCode(item.ItemNumber);
            // When the local add is refused the method returns at once: no revert callback, no
            // messages, and the timer below is not stopped.
            if (!Favourites.AddToShoppingList(item)) { return; }
            // Self-assignment writes the edited list to storage before the remote call is awaited.
            Favourites = Favourites;

            // The remote call is awaited first; with "OfflineFavourites" active, its failure still
            // counts as success and the local add is kept.
            bool isAddToListSuccessful = await AddToShoppingList(item.ItemNumber, item.OptionCode, ActiveShoppingList) || _featureService.IsFeatureActive("OfflineFavourites");
            if (isAddToListSuccessful)
            {
                // The count already includes the new item, since the local add happened above.
                var shoppingListUpdatedMessage = new ShoppingListUpdatedMessage(Favourites.ShoppingListItems.Count, sourceContextType);
                _messenger.PublishAsync(shoppingListUpdatedMessage);

                RaiseFavouriteChanged(item.ItemNumber, true);

                var analyticsDictionary = new Dictionary<object, object>
                    {
                        { _firebaseStrings.Value, item.GetAnalyticsPrice() },
                        { _firebaseStrings.Currency, _clientSession?.AppConfig?.CurrencyCode ?? "" },
                        { "title_type", _featureService.IsFeatureActive("PdpDetailedSearchDescription") ? "styled" : "standard" },
                        { _firebaseStrings.ItemBrand, item.Brand ?? string.Empty},
                        { _firebaseStrings.ItemId, item.ItemNumber ?? string.Empty},
                        { _firebaseStrings.ItemName, item.ItemDescription ?? string.Empty},
                        { _firebaseStrings.Quantity, 1 }
                    };
                // Extra attributes are copied over the base entries, so a key such as the item id
                // or price can be overridden by the caller.
                if (item.AdditionalAnalyticsAttributes != null)
                {
                    foreach (var keyValue in item.AdditionalAnalyticsAttributes)
                    {
                        analyticsDictionary[keyValue.Key] = keyValue.Value;
                    }
                }

                var listName = "";
                // The list name for the Firebase event comes only from the extra attributes;
                // without an ItemListName entry it is an empty string.
                if (analyticsDictionary.TryGetValue(_firebaseStrings.ItemListName, out var analyticsListName))
                {
                    listName = analyticsListName.ToString();
                }
                _analyticsProvider.SendEventToFirebase(_firebaseStrings.AddToWishlist, listName, new List<ShoppingListItem> { item }, analyticsDictionary);

                _exponeaTrackingService.TrackWishlistEvent("add_to_favourites", new ExponeaProduct(item, Favourites));

                _analyticsProvider.TagEvent(BranchEventType.ADD_TO_WISHLIST);
            }
            else
            {
                // Rolls the item back in memory only; the earlier self-assignment already stored
                // the list with the item, and this removal is not written again here.
                Favourites.RemoveToShoppingList(item.ItemNumber, item.OptionCode, ActiveShoppingList);
                revertAddAction?.Invoke();

                var updatingFavouritesFailedMessage = new UpdatingFavouritesFailedMessage(item.ItemNumber, item.OptionCode, UpdatingFavouritesFailedMessage.UpdateFavourtiesType.AddToFavourites);
                _messenger.PublishAsync(updatingFavouritesFailedMessage);
                _messenger.PublishAsync(new DisplayAlertMessage { AlertType = AlertType.Error });
            }
            // Reached from both the success and failure branches, but not from the early return
            // above.
            _loggingProvider.StopTimerAction("Timer.Favourites.FavouritesChanged.FireToMessage");
        }

        /// <summary>
        /// Returns "" when the item or its number is null or empty, otherwise the number unchanged,
        /// for example "12-345" stays "12-345".
        /// </summary>
        public string GetItemNumberForAnalyticsEvent(ShoppingListItem item)
        {
            return (!item?.ItemNumber?.Any() ?? true) ? "" : item?.ItemNumber;
        }

        public string GetBrandNameForAnalyticsEvent()
        {
            return "";
        }

        public string GetCategoryForAnalyticsEvent()
        {
            return "";
        }

        public string GetSubCategoryForAnalytics()
        {
            return "";
        }

        /// <summary>
        /// Returns "" for a missing or empty list rather than "0"; three items give "3".
        /// </summary>
        public string GetCurrentFavouritesCount(ShoppingListResult favourites)
        {
            return (favourites == null || favourites.ShoppingListItems == null || favourites.ShoppingListItems.Count == 0) ? "" : favourites?.ShoppingListItems?.Count.ToString();
        }

        /// <summary>
        /// Mirrors AddFavourite, but also shows a loading spinner; every exit after it is published
        /// hides it again.
        /// </summary>
        public async Task RemoveFavourite(string itemNumber, string itemTitle, string optionCode, SourceContextType sourceContextType,
            Action revertRemoveAction, bool isAddToBagFromFavourites = false)
        {
            CheckSignInRegisterAlert(sourceContextType);

            await InitialiseShoppingList();

            _messenger.PublishAsync(new DisplayLoadingSpinnerMessage(true));

            // Removal uses the dash-stripped number, while the invalid-item search below compares
            // the raw number case-insensitively.
            var itemNumberStripped = _itemCodeFormatProvider.RemoveDashesInItemCode(itemNumber);

            if (Favourites == null || Favourites.ShoppingListItems == null)
            {
                _messenger.PublishAsync(new DisplayLoadingSpinnerMessage(false));
                return;
            }

            Favourites.SeparateOutInvalidItems(ActiveShoppingList, out var _, out var invalidItems);
            var invalidItemIndex = invalidItems.FindIndex(i => i.ItemNumber.Equals(itemNumber, StringComparison.CurrentCultureIgnoreCase)
                                                                && i.OptionCode == optionCode);

            // A null result means nothing matched the stripped number and option on the active
            // list, so the method just hides the spinner and leaves.
            var removedItem = Favourites.RemoveToShoppingList(itemNumberStripped, optionCode, ActiveShoppingList);
            if (removedItem == null)
            {
                _messenger.PublishAsync(new DisplayLoadingSpinnerMessage(false));
                return;
            }

            // Stores the list without the item before the remote call is awaited.
            Favourites = Favourites;

            // Same rule as in AddFavourite: with "OfflineFavourites" active, a failed remote
            // removal still keeps the local change.
            if (await RemoveFromShoppingList(removedItem, optionCode, ActiveShoppingList) || _featureService.IsFeatureActive("OfflineFavourites"))
            {
                var shoppingListUpdatedMessage = new ShoppingListUpdatedMessage(Favourites.ShoppingListItems.Count, sourceContextType);
                _messenger.PublishAsync(shoppingListUpdatedMessage);

                // RemovedFromShoppingListMessage is only published when the removal started on a
                // favourites screen.
                if (sourceContextType == SourceContextType.FavouritesPage || sourceContextType == SourceContextType.Favourites)
                {
                    ItemRemovedFromFavourites(removedItem);
                }

                RaiseFavouriteChanged(removedItem.ItemNumber, false);

                // Analytics and Exponea tracking are skipped when the removal is part of moving
                // the item into the bag.
                if (!isAddToBagFromFavourites)
                {
                    var analyticsDictionary = new Dictionary<object, object>
                    {
                        { _firebaseStrings.Origin, sourceContextType.ToString() ?? "" },
                        { "remove_from_favourites", itemNumber + " " + itemTitle }
                    };
                    _analyticsProvider.SendEventToFirebase("favourites", analyticsDictionary);
                    // The Exponea description is replaced with the title from IProductTitleService
                    // rather than the item's own description.
                    var exponeaProduct = new ExponeaProduct(removedItem, Favourites) {ProductDescription = _productTitleService.GetFavouriteItemTitle(removedItem) };
                    _exponeaTrackingService.TrackWishlistEvent("remove_from_favourites", exponeaProduct);
                }
                // Writes the list to storage a second time after the success handling.
                Favourites = Favourites;
            }
            else
            {
                if (removedItem != null)
                {
                    // Puts the item back in memory; the removal stored earlier is not overwritten
                    // here.
                    Favourites.AddToShoppingList(removedItem);
                }

                revertRemoveAction?.Invoke();

                var updatingFavouritesFailedMessage = new UpdatingFavouritesFailedMessage(itemNumber, optionCode, UpdatingFavouritesFailedMessage.UpdateFavourtiesType.RemoveFromFavourites);
                _messenger.PublishAsync(updatingFavouritesFailedMessage); // Fire to alert user of failure

                _messenger.PublishAsync(new DisplayAlertMessage { AlertType = AlertType.Error });
            }
            // Also runs after the failure branch, so the spinner is hidden on every path past the
            // null checks.
            _messenger.PublishAsync(new DisplayLoadingSpinnerMessage(false));
            _loggingProvider.StopTimerAction("Timer.Favourites.FavouritesChanged.FireToMessage");
        }

        private void ItemRemovedFromFavourites(ShoppingListItem item)
        {
            _messenger.PublishAsync(new RemovedFromShoppingListMessage(item));
        }

        /// <summary>
        /// The alert is published only when the request did not come from the favourites page, the
        /// onboarding alert is not disabled, it has not been shown yet and the session is
        /// anonymous.
        /// </summary>
        private void CheckSignInRegisterAlert(SourceContextType sourceContextType)
        {
            if (sourceContextType != SourceContextType.FavouritesPage && ShowFavouritesOnboardingAlert &&
                !_hasShownSaveFavouritesAlertView && _clientSession.IsAnonymous)
            {
                DisplaySignInRegisterAlert(sourceContextType);
            }
        }

        private void DisplaySignInRegisterAlert(SourceContextType sourceContextType)
        {
            _messenger.PublishAsync(new DisplayAlertMessage
            {
                AlertType = AlertType.SignInRegister
            });
            _hasShownSaveFavouritesAlertView = true;
        }

        /// <summary>
        /// True unless the "PreventFavouritesOnboardingAlert" feature is active.
        /// </summary>
        bool ShowFavouritesOnboardingAlert => !_featureService.IsFeatureActive("PreventFavouritesOnboardingAlert");

        /// <summary>
        /// The assignment stores the result even when it is null; the active list becomes the first
        /// list's id, or 0 when there are none.
        /// </summary>
        protected override void SetShoppingList(ShoppingListResult shoppingListResult)
        {
            Favourites = shoppingListResult;
            ActiveShoppingList = Favourites?.ShoppingLists?.FirstOrDefault()?.ListId ?? 0;
            // FavouritesChanged is raised only for a non-null result, so clearing the list with
            // null is silent.
            if (shoppingListResult != null)
            {
                RaiseFavouritesChanged();
            }
        }

        #region Update Model
        /// <summary>
        /// When favourites are not loaded, the existing flags on the search items are left as they
        /// are rather than cleared.
        /// </summary>
        public void UpdateFavouritePropertyForPLP(SearchPaginationModel model)
        {
            if (Favourites?.ShoppingListItems == null)
            {
                return;
            }

            foreach (var item in model.items)
            {
                UpdateItemsFavouritePropertyForPLP(item);
            }
        }

        /// <summary>
        /// The flag is reset first and set only when a favourite has the same dash-stripped number;
        /// option codes are ignored, so "123-456" matches a stored "123456" in any option.
        /// </summary>
        public void UpdateItemsFavouritePropertyForPLP(SearchItem item)
        {
            if (Favourites?.ShoppingListItems == null)
            {
                return;
            }

            item.IsFavourite = false;
            var itemNumberStripped = _itemCodeFormatProvider.RemoveDashesInItemCode(item.ItemNumber);

            foreach (var shoppingListItem in Favourites.ShoppingListItems)
            {
                if (itemNumberStripped != _itemCodeFormatProvider.RemoveDashesInItemCode(shoppingListItem.ItemNumber))
                {
                    continue;
                }

                item.IsFavourite = true;
                break;
            }

            // Each colour gets the same reset-then-match treatment against its own item number.
            foreach (var colour in item.Colours)
            {
                colour.IsFavourite = false;
                var colourItemNumberStripped = _itemCodeFormatProvider.RemoveDashesInItemCode(colour.ItemNumber);

                foreach (var shoppingListItem in Favourites.ShoppingListItems)
                {
                    if (colourItemNumberStripped != _itemCodeFormatProvider.RemoveDashesInItemCode(shoppingListItem.ItemNumber))
                    {
                        continue;
                    }

                    colour.IsFavourite = true;
                    break;
                }
            }
        }

        public bool IsFavourite(string itemNumber)
        {
            // Matching goes through ItemCodeComparer.Default and ignores option codes; returns
            // false while the list is not loaded.
            return Favourites?.ShoppingListItems?.Any(x => ItemCodeComparer.Default.Equals(itemNumber, x.ItemNumber)) ?? false;
        }

        /// <summary>
        /// Unlike IsFavourite, this needs both the dash-stripped number and the exact option code
        /// to match.
        /// </summary>
        public bool DoesExistInFavourites(string itemNumber, string optionCode)
        {
            if (Favourites?.ShoppingListItems == null)
            {
                return false;
            }

            var strippedItemNumber = _itemCodeFormatProvider.RemoveDashesInItemCode(itemNumber);

            foreach (var product in Favourites.ShoppingListItems)
            {
                var shoppingListItemNumber = _itemCodeFormatProvider.RemoveDashesInItemCode(product.ItemNumber);

                if (strippedItemNumber == shoppingListItemNumber && optionCode == product.OptionCode)
                {
                    return true;
                }
            }

            return false;
        }

        public void UpdateFavouritePropertyForPDP(ProductPageDetailsViewModel model)
        {
            if (Favourites == null || Favourites.ShoppingListItems == null)
            {
                return;
            }

            // Each key of ItemSizes is an item number whose options are cleared and then marked
            // from favourites with the same stripped number.
            foreach (var productSize in model.ItemSizes)
            {
                model.ItemSizes.TryGetValue(productSize.Key, out var options);

                // A null or empty option list stops the whole loop, so later keys keep whatever
                // flags they had.
                if (options == null || !options.Any())
                {
                    break;
                }

                foreach (var option in options)
                {
                    option.IsFavourite = false;
                }

                var strippedKey = _itemCodeFormatProvider.RemoveDashesInItemCode(productSize.Key);
                foreach (var product in Favourites.ShoppingListItems)
                {
                    var strippedItemNumber = _itemCodeFormatProvider.RemoveDashesInItemCode(product.ItemNumber);
                    if (strippedItemNumber == strippedKey)
                    {
                        FindAndUpdateOptionCode(product.OptionCode, options);
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 while no list is loaded.
        /// </summary>
        public int MaximumLimit()
        {
            return Favourites?.MaximumLimit ?? 0;
        }

        /// <summary>
        /// Favourites saved without an option use the option code "-1", which is how
        /// ToggleFavouriteWithNoCustomOptions stores them.
        /// </summary>
        public void UpdateFavouritePropertyWhenNoOption(CustomColor color)
        {
            if (color == null || Favourites == null || Favourites.ShoppingListItems == null)
            {
                return;
            }

            color.IsFavouriteNoOption = false;

            foreach (var product in Favourites.ShoppingListItems)
            {
                // For colour "123-456" and a stored item "123456" with option "-1", the flag
                // becomes true and the loop stops.
                var strippedKey = _itemCodeFormatProvider.RemoveDashesInItemCode(color.ItemNumber);
                var strippedItemNumber = _itemCodeFormatProvider.RemoveDashesInItemCode(product.ItemNumber);
                if (strippedItemNumber == strippedKey && product.OptionCode == "-1")
                {
                    color.IsFavouriteNoOption = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Marks every option whose number equals the code; options are not cleared here, the
        /// caller does that.
        /// </summary>
        private static void FindAndUpdateOptionCode(string optionCode, List<ItemInfoOption> itemOptions)
        {
            foreach (var option in itemOptions)
            {
                if (option.OptionNumber == optionCode)
                {
                    option.IsFavourite = true;
                }
            }
        }

        /// <summary>
        /// Requires the item's options loader to have a selected option; the price string is parsed
        /// by IPriceFormatProvider and cast to double.
        /// </summary>
        public void AddToBag(ShoppingListItem item)
        {
            // A full bag makes this a silent no-op.
            if (_clientSession.CurrentSession.Bag.IsShoppingBagFull) { return; }

            var price = _priceFormatProvider.ParsePrice(item.OptionsLoader.ItemOptionInfo.SelectedOption.Price);

            var bagItem = new BagItem
            {
                ItemName = _productTitleService.GetFavouriteItemTitle(item),
                ItemNumber = item.OptionsLoader.ItemOptionInfo.ItemNumber,
                Brand = item.Brand,
                Price = (double)price,
                OptionNumber = item.OptionsLoader.ItemOptionInfo.SelectedOption.OptionNumber,
                Quantity = 1
            };

            // The bag item is sent with quantity 1 and the favourites page as its source.
            _messenger.PublishAsync(new AddToBagMessage(bagItem, false, SourceContextType.FavouritesPage));
        }

        #endregion

        /// <summary>
        /// With nothing loaded a full fetch is done; otherwise metadata is checked first, so an
        /// unchanged list is not fetched again.
        /// </summary>
        public async Task SynchroniseShoppingLists()
        {
            if (Favourites == null)
            {
                await GetShoppingList();
            }
            else
            {
                await CheckAndUpdateShoppingListUsingMetaData();
            }
        }

        private async Task CheckAndUpdateShoppingListUsingMetaData()
        {
            var shoppingListMetaDataResults = await RetrieveShoppingListMetaData();
            if (shoppingListMetaDataResults != null)
            {
                // If Favourites became null meanwhile, the ?? true forces a fetch; null metadata
                // means no fetch at all.
                if (Favourites?.IsShoppingListOutOfSync(shoppingListMetaDataResults, ShoppingListType) ?? true)
                {
                    await GetShoppingList();
                }
            }
        }

        /// <summary>
        /// Being async void, this runs detached from the messenger and the publish below happens
        /// only after any awaited sync finishes.
        /// </summary>
        private async void LoginStateChange(LoginStateChangeMessage obj)
        {
            // With "OfflineFavourites" active and no first name in the login cookies, the list is
            // replaced with an empty result instead of being fetched.
            if (_featureService.IsFeatureActive("OfflineFavourites") && obj.ApplicationCookies?.FirstName == null)
            {
                SetShoppingList(ShoppingListResult.EmptyShoppingListResult());
            }
            else
            {
                await SynchroniseShoppingLists();
            }
            if (Favourites != null)
            {
                // Always tagged with the homepage source, whatever screen is showing.
                _messenger.PublishAsync(new ShoppingListUpdatedMessage(Favourites.ShoppingListItems.Count, SourceContextType.Homepage));
            }
        }

        public void SendNotifyMeNotification(string email, string itemNumber, string optionNumber)
        {
            // All three values must be non-empty, otherwise nothing is recorded or published.
            if (string.IsNullOrEmpty(itemNumber) ||
                string.IsNullOrEmpty(optionNumber) ||
                string.IsNullOrEmpty(email))
            {
                return;
            }

            // The option is recorded locally so IsItemNotified can report it, but only the item
            // number and email go into the request.
            AddToNotifiedList(itemNumber, optionNumber);

            var addNotificationRequest = new AddNotificationRequest()
            {
                ItemNumber = itemNumber,
                EmailAddress = email,
            };
            _messenger.PublishAsync(new AddNotificationMessage(addNotificationRequest));
        }

        void AddToNotifiedList(string itemNumber, string optionCode)
        {
            // Skips duplicate pairs, so the list holds each pair once.
            if (!IsItemNotified(itemNumber, optionCode))
            {
                NotifiedItems.Add(new KeyValuePair<string, string>(itemNumber, optionCode));
            }
        }

        public bool IsItemNotified(string itemNumber, string optionCode)
        {
            return NotifiedItems.Contains(new KeyValuePair<string, string>(itemNumber, optionCode));
        }

        /// <summary>
        /// A product with an active option toggles that option; otherwise the active colour is
        /// toggled with the no-option code "-1".
        /// </summary>
        public void ToggleFavourites(ProductPageDetailsViewModel viewModel, string selectedOption, string imageUrlForFavourites,
            string selectedOptionName, string brand, string productName, string tpStyleDescription, string tpSearchDescription)
        {
            if (viewModel.ActiveOption != null)
            {
                ToggleFavouriteWithCustomOptions(viewModel, selectedOption, imageUrlForFavourites, selectedOptionName, brand,
                    productName, tpStyleDescription, tpSearchDescription);
            }
            else
            {
                ToggleFavouriteWithNoCustomOptions(viewModel, imageUrlForFavourites, selectedOptionName, brand, productName,
                    tpStyleDescription, tpSearchDescription);
            }
        }

        private void ToggleFavouriteWithCustomOptions(ProductPageDetailsViewModel viewModel, string selectedOption,
            string imageUrlForFavourites, string selectedOptionName, string brand, string productName,
            string tpStyleDescription, string tpSearchDescription)
        {
            // The flag is flipped before any check so the UI updates at once; the lambda flips it
            // back if the add or remove is refused or fails.
            viewModel.ActiveOption.IsFavourite = !viewModel.ActiveOption.IsFavourite;
            GenericToggle(viewModel, viewModel.ActiveOption.IsFavourite, selectedOption,
                viewModel.ActiveOption.FormattedPrice, imageUrlForFavourites, selectedOptionName,
                brand, productName, tpStyleDescription, tpSearchDescription,
                () => { viewModel.ActiveOption.IsFavourite = !viewModel.ActiveOption.IsFavourite; });
        }

        private void ToggleFavouriteWithNoCustomOptions(ProductPageDetailsViewModel viewModel, string imageUrlForFavourites,
            string selectedOptionName, string brand, string productName, string tpStyleDescription, string tpSearchDescription)
        {
            // Without an active colour nothing is toggled.
            if (viewModel.ActiveCustomColor != null)
            {
                viewModel.ActiveCustomColor.IsFavouriteNoOption = !viewModel.ActiveCustomColor.IsFavouriteNoOption;

                var selectedOption = "-1";
                // The colour's cost is preferred, falling back to the lead style's cost, which may
                // still be null.
                var formattedCost = viewModel.ActiveCustomColor?.FormattedCost ?? viewModel?.LeadStyle?.FormattedCost;

                GenericToggle(viewModel, viewModel.ActiveCustomColor.IsFavouriteNoOption, selectedOption, formattedCost,
                    imageUrlForFavourites, selectedOptionName, brand, productName, tpStyleDescription, tpSearchDescription,
                    () => { viewModel.ActiveCustomColor.IsFavouriteNoOption = !viewModel.ActiveCustomColor.IsFavouriteNoOption; });
            }
        }

        /// <summary>
        /// isFavourite is the state after the flip, so true means add and false means remove.
        /// </summary>
        private void GenericToggle(ProductPageDetailsViewModel viewModel, bool isFavourite, string optionNumber,
            string formattedCost, string imageUrlForFavourites, string selectedOptionName, string brand, string productName,
            string tpStyleDescription, string tpSearchDescription, Action revertDelegate)
        {
            if (isFavourite)
            {
                // At or over the limit the full-list alert is shown and the flip is undone without
                // calling AddFavourite.
                if (CheckFavouritesHasExceeded())
                {
                    _messenger.PublishAsync(new DisplayAlertMessage { AlertType = AlertType.FavouritesFull });
                    revertDelegate.Invoke();
                    return;
                }

                var shoppingListItem = CreateShoppingListItem(viewModel, optionNumber, formattedCost, selectedOptionName,
                    brand, productName, tpStyleDescription, tpSearchDescription);
                // The task is discarded, so this method returns before the add completes and
                // failures reach the UI only through revertDelegate and messages.
                _ = AddFavourite(shoppingListItem, SourceContextType.ProductPage, revertDelegate);
            }
            else
            {
                // Removal uses the active colour's number, so this path expects ActiveCustomColor
                // to be set.
                _ = RemoveFavourite(viewModel.ActiveCustomColor.ItemNumber, viewModel.DynamicTitle, optionNumber, SourceContextType.ProductPage, revertDelegate);
            }
        }
        /// <summary>
        /// The item number prefers the active colour over the view model, and every null argument
        /// becomes an empty string.
        /// </summary>
        private static ShoppingListItem CreateShoppingListItem(ProductPageDetailsViewModel viewModel, string optionNumber,
            string formattedCost, string selectedOptionName, string brand, string productName, string tpStyleDescription,
            string tpSearchDescription)
        {
            return new ShoppingListItem(viewModel?.ActiveCustomColor?.ItemNumber ?? viewModel?.ItemNumber ?? string.Empty,
                optionNumber ?? string.Empty, viewModel?.DynamicTitle ?? string.Empty, viewModel?.SpreadImageUrl ?? string.Empty,
                formattedCost ?? string.Empty, selectedOptionName ?? string.Empty, brand ?? string.Empty, productName ?? string.Empty,
                tpStyleDescription ?? string.Empty, tpSearchDescription ?? string.Empty, "", "");
        }
    }
}
