/*
 * Drives one favourites list cell: it decides what the cell's add-to-bag button does and reports
 * each outcome to the view through the Delegate interface. A tap either starts loading the item's
 * options, when no sizes are known yet, or routes by the button's current caption to email
 * submission, notify-me, the size picker or adding to the bag. When a load finishes, the loader's
 * PropertyChanged event brings control back to OptionsLoaded, which reads the loader's CalledBy
 * flags to resume the matching path. Services are resolved from the default Ioc container when the
 * instance is created, and the favourites data context is resolved on first use.
 */
using System;
using System.ComponentModel;

using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;

using AlmeTix.Shared.Delegates;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Providers;

using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlmeTix.Shared.ViewModels
{
    public class FavouritesCellViewModel : BaseViewModel
    {
        #region Fields

        #endregion
        #region Properties

        /// <summary>
        /// While this is true, Subscribe and UnSubscribe leave the event subscription unchanged; it
        /// is reset to false on every tap that reaches the caption checks and whenever a load
        /// completes.
        /// </summary>
        public bool SelectOptionTapped { get; set; }
        public IFavouritesCellViewModelDelegate Delegate { get; set; }
        public ShoppingListItem Item { get; set; }

        private ShoppingListViewModels.FavouritesDataContext favouritesDataContext;

        public ShoppingListViewModels.FavouritesDataContext FavouritesDataContext
        {
            get
            {
                // Resolved on the first read and cached, so later reads return the same instance.
                favouritesDataContext ??= Ioc.Default.GetRequiredService<ShoppingListViewModels.FavouritesDataContext>();
                return favouritesDataContext;
            }
        }

        protected readonly AlmeTix.Shared.Providers.ITranslationProvider TranslationProvider = Ioc.Default.GetRequiredService<AlmeTix.Shared.Providers.ITranslationProvider>();
        private readonly AlmeTix.Shared.Providers.Interfaces.IStringProvider _stringProvider = Ioc.Default.GetRequiredService<AlmeTix.Shared.Providers.Interfaces.IStringProvider>();
        private readonly IEmailValidationProvider emailValidationProvider = Ioc.Default.GetRequiredService<IEmailValidationProvider>();
        private readonly IClientSession clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        #endregion
        #region constructor

        /// <summary>
        /// Delegate may be left null here, but the methods that report to the view call it without
        /// a null check, so it must be set before they run; Item and its OptionsLoader are
        /// dereferenced at once by Subscribe.
        /// </summary>
        public FavouritesCellViewModel(ShoppingListItem item, IFavouritesCellViewModelDelegate cellDelegate = null)
        {
            Item = item;
            Delegate = cellDelegate;
            SelectOptionTapped = false;

            Subscribe();
        }
        #endregion
        #region Methods

        public void UnSubscribe()
        {
            if (SelectOptionTapped == false)
            {
                Item.OptionsLoader.PropertyChanged -= OptionsLoader_PropertyChanged;
            }
        }
        public void Subscribe()
        {
            if (SelectOptionTapped == false)
            {
                // Removing first keeps the handler attached at most once, so repeated Subscribe
                // calls never make OptionsLoaded run twice for one event.
                UnSubscribe();

                Item.OptionsLoader.PropertyChanged += OptionsLoader_PropertyChanged;
            }
        }

        public bool CompareSelectedStockOptionInformation(string stockInformation)
        {
            // False when no option is selected; the status comparison is ordinal and
            // case-sensitive, so "InStock" does not match "instock".
            return Item.HasSelectedOption() && string.Equals(Item.OptionsLoader.ItemOptionInfo.SelectedOption.Stock.Status, stockInformation);
        }
        /// <summary>
        /// Any null link in the chain yields an empty string instead of throwing.
        /// </summary>
        public string GetSelectedOptionStockText() => Item.OptionsLoader?.ItemOptionInfo?.SelectedOption?.Stock?.Text ?? string.Empty;

        private void OptionsLoader_PropertyChanged(object obj, PropertyChangedEventArgs sender)
        {
            OptionsLoaded(sender);
        }

        public void SetupInitialCell()
        {
            // Coming-soon items start in the notify-me state without animation; all others get the
            // add-to-bag caption.
            if (Item?.OptionsLoader?.ItemOptionInfo?.IsComingSoon == true)
            {
                DoNotifyMe(false);
            }
            else
            {
                Delegate.SetUpTitleForAddToBagButton(_stringProvider.AddToBag);
            }
        }          

        public void DidTapAddToBagButton(string addToBagButtonText, string emailEntryText)
        {
            // No sizes means options are not loaded yet, so the flags mark this as an add-to-bag
            // request and the load task is not awaited; the rest continues in OptionsLoaded once
            // the loader reports that loading ended.
            if (Item.OptionsLoader.Sizes.Count == 0)
            {
                Item.OptionsLoader.CalledByAddToBag = true;
                Item.OptionsLoader.CalledByFilterOutOfStockOptions = false;
                Item.OptionsLoader.LoadAvailableOptions(Item.ItemNumber).ConfigureAwait(false);
                return;
            }

            SelectOptionTapped = false;
            // The caption must equal the translated phrase upper-cased exactly, so the view has to
            // set titles in that same form; an option code of "-1" leads to the picker instead of
            // adding.
            if (addToBagButtonText == TranslationProvider.Translate("SUBMIT EMAIL ADDRESS").ToUpper())
            {
                DidTapSubmitEmailAddress(emailEntryText);
            }
            else if (addToBagButtonText == TranslationProvider.Translate("NOTIFY ME").ToUpper())
            {
                DidTapNotifyMe(emailEntryText);
            }
            else if (Item.SelectedOptionCode() == "-1")
            {
                Delegate.ShowPicker();
            }
            else
            {
                Delegate.DoAddToBag();
            }
        }

        private void DidTapSubmitEmailAddress(string emailEntryText)
        {
            // A null entry passes the empty check and goes straight to the validator.
            if (emailEntryText == string.Empty || !this.emailValidationProvider.ValidateEmailAddress(emailEntryText))
            {
                Delegate.SubmitEmailAddressFailed();
            }
            else
            {
                RequestNotifyMe(emailEntryText);
            }
        }
        private void RequestNotifyMe(string emailEntryText)
        {
            Delegate.ShowThankYouMessage(true);
            // A stored session address takes precedence, so the typed text is used only when the
            // session address is null or empty; the request also reads the selected option's
            // number, so an option must be selected.
            var emailAddress = string.IsNullOrEmpty(clientSession.NotificationEmailAddress) ? emailEntryText : clientSession.NotificationEmailAddress;
            FavouritesDataContext.SendNotifyMeNotification(emailAddress, Item.ItemNumber, Item.OptionsLoader.ItemOptionInfo.SelectedOption.OptionNumber);
        }

        private void DidTapNotifyMe(string emailEntryText)
        {
            // With a stored address the request is sent at once and the typed text is ignored;
            // otherwise the view asks for an address.
            if (!string.IsNullOrEmpty(clientSession.NotificationEmailAddress))
            {
                RequestNotifyMe(emailEntryText);
            }
            else
            {
                Delegate.ShowSubmitEmailAddress();
            }
        }

        private void OptionsLoaded(PropertyChangedEventArgs sender)
        {
            // Only the end of a load is handled: other property names, or this one while still
            // loading, are ignored.
            if (sender.PropertyName == "_availableOptionsLoading" && !Item.OptionsLoader.AvailableOptionsLoading)
            {
                SelectOptionTapped = false;
                if (Item.OptionsLoader.CalledByAddToBag)
                {
                    if (Item.SelectedOptionCode() == "-1")
                    {
                        Delegate.ShowPicker();
                    }
                    else
                    {
                        this.HandleAddToBagAfterLoadingOptions();
                    }                    
                }
                else if (Item.OptionsLoader.CalledByFilterOutOfStockOptions)
                {
                    if (Item.SelectedOptionCode() != "-1")
                    {
                        // Re-points SelectedOption to the freshly loaded details for the same
                        // code, so it refers to the new option list.
                        Item.OptionsLoader.ItemOptionInfo.SelectedOption = Item.OptionsLoader.DetailsForOptionCode(Item.SelectedOptionCode());                        
                    }
                }
                else
                {
                    // A load started with neither flag set always ends by opening the picker.
                    Delegate.ShowPicker();                    
                }
            }
        }
        private void HandleAddToBagAfterLoadingOptions()
        {
            // Looks up Item.OptionCode rather than SelectedOptionCode(); an unknown code does
            // nothing, and an option that is neither in stock nor eligible for notify-me only
            // updates the size label.
            var selectedItemOption = Item.OptionsLoader.DetailsForOptionCode(Item.OptionCode);
            if (selectedItemOption != null)
            {
                Item.OptionsLoader.ItemOptionInfo.SelectedOption = selectedItemOption;
                Delegate.UpdateSelectedOptionSize(selectedItemOption.Name);
                if (string.Equals(selectedItemOption.Stock.Status, "InStock"))
                {
                    Delegate.DoAddToBag();
                }
                else if (Item.OptionsLoader.ItemOptionInfo.IsComingSoon == true && clientSession.FeatureEnabled("NotifyMe"))
                {
                    DoNotifyMe(true);
                }
            }            
        }

        public void DoNotifyMe(bool animate)
        {
            // Already notified items show the thank-you message with false, while a fresh request
            // in RequestNotifyMe passes true.
            if (FavouritesDataContext.IsItemNotified(Item?.ItemNumber, Item?.OptionsLoader?.ItemOptionInfo?.SelectedOption?.OptionNumber))
            {
                Delegate.ShowThankYouMessage(false);
            }
            else
            {
                Delegate.ShowNotifyMeOptions(animate);
            }
        }

        #endregion
    }
}
