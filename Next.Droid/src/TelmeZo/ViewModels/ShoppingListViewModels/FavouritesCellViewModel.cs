/*
 * Drives one favourites row by deciding what a tap on its add-to-bag button does: load the item's
 * options, show the size picker, add to bag, or run the notify-me email flow. Every outcome is
 * reported through the cell delegate. When no sizes are loaded yet, the tap starts an unawaited
 * load and marks it as started by add-to-bag. The loader's property-change event then comes back
 * through OptionsLoaded, which finishes the action once loading ends. SelectOptionTapped is the
 * flag that all of Subscribe, UnSubscribe and OptionsLoaded share.
 */
using AlmeTix.Shared;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;
using TelmeZo.Extensions;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using System.ComponentModel;
using AlmeTix.Shared.Models;
using System;
using Microsoft.Extensions.DependencyInjection;

namespace TelmeZo.ViewModels.ShoppingListViewModels
{
	public class FavouritesCellViewModel : BaseViewModel
	{
        private FavouritesDataContext favouritesDataContext;
		private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
		private readonly IEmailValidationProvider emailValidationProvider;
		private readonly IClientSession clientSession;


		/// <summary>
		/// While true, Subscribe and UnSubscribe do nothing. OptionsLoaded and the sized branch of
		/// DidTapAddToBagButton reset it to false, and nothing in this class sets it to true.
		/// </summary>
		public bool SelectOptionTapped
		{
			get;
			set;
		}

		public IFavouritesCellViewModelDelegate Delegate { get; set; }

		public ShoppingListItem Item { get; set; }
        
        /// <summary>
        /// Resolved on first use only and cached, so a cell that never checks or sends a notify-me
        /// request never asks the container for it.
        /// </summary>
        public FavouritesDataContext FavouritesDataContext
        {
            get
            {
                if ( favouritesDataContext == null )
                {
                    favouritesDataContext = Ioc.Default.GetRequiredService<FavouritesDataContext>();
                }
                return favouritesDataContext;
            }
        }

		public FavouritesCellViewModel(ShoppingListItem item, IFavouritesCellViewModelDelegate cellDelegate)
		{
			emailValidationProvider = Ioc.Default.GetRequiredService<IEmailValidationProvider>();
			clientSession = Ioc.Default.GetRequiredService<IClientSession>();

			Item = item;
			Delegate = cellDelegate;
			SelectOptionTapped = false;
			Subscribe();
		}

		/// <summary>
		/// Detaching a handler that was never attached has no effect on a .NET event, so Subscribe
		/// can call this first without harm.
		/// </summary>
		public void UnSubscribe()
		{
			if (!SelectOptionTapped)
			{
				Item.OptionsLoader.PropertyChanged -= OptionsLoader_PropertyChanged;
			}
		}

		public void Subscribe()
		{
			if (!SelectOptionTapped)
			{
				// Detaching first stops repeated Subscribe calls from attaching the handler twice,
				// which would run OptionsLoaded twice for each change.
				UnSubscribe();
                Item.OptionsLoader.PropertyChanged += OptionsLoader_PropertyChanged;
			}
		}

		public bool CompareSelectedStockOptionInformation(string stockInformation)
		{
			// True only when an option is selected and its stock status equals the argument by
			// exact, case-sensitive comparison.
			if (Item.HasSelectedOption() && string.Equals(Item.OptionsLoader.ItemOptionInfo.SelectedOption.Stock.Status, stockInformation))
			{
				return true;
			}

			return false;
		}

		public string GetSelectedOptionStockText()
		{
			// Any missing link in the chain, from the loader down to the stock, gives an empty
			// string instead of throwing.
			return Item.OptionsLoader?.ItemOptionInfo?.SelectedOption?.Stock?.Text ?? string.Empty;
		}
        
		private void OptionsLoader_PropertyChanged(object obj, PropertyChangedEventArgs sender)
		{
			OptionsLoaded(sender);
		}

		public void SetupInitialCell()
		{
			// A coming-soon item skips the add-to-bag title and goes straight to its notify-me
			// state, without animation.
			if (Item?.OptionsLoader?.ItemOptionInfo?.IsComingSoon == true)
			{
				DoNotifyMe(false);
				return;
			}

			Delegate.SetUpTitleForAddToBagButton(_stringProvider.AddToBag);
		}

		public void DidTapAddToBagButton(string addToBagButtonText, string emailEntryText)
		{
			// With no sizes yet, the flags tell OptionsLoaded that add-to-bag started this load
			// and that the load is not a filter refresh. The load task is not awaited, so the rest
			// of the action happens later in the property-change handler.
			if (Item.OptionsLoader.Sizes.Count == 0)
			{
				Item.OptionsLoader.CalledByAddToBag = true;
                Item.OptionsLoader.CalledByFilterOutOfStockOptions = false;
				Item.OptionsLoader.LoadAvailableOptions(Item.ItemNumber).ConfigureAwait(false);
			}
			else
			{
				SelectOptionTapped = false;

				// The current mode is read from the button's own label, compared with the
				// translated, upper-cased texts, so the label must be set with the same
				// translation and casing.
				if (addToBagButtonText == "SUBMIT EMAIL ADDRESS".Translate().ToUpper())
				{
					DidTapSubmitEmailAddress(emailEntryText);
				}
				else if (addToBagButtonText == "NOTIFY ME".Translate().ToUpper())
				{
					DidTapNotifyMe(emailEntryText);
				}
				// if the size is not selected, show the picker
				else if (Item.SelectedOptionCode() == "-1")
				{
					Delegate.ShowPicker();
				}
				else
				{
					Delegate.DoAddToBag();
				}
			}
		}

		private void DidTapSubmitEmailAddress(string emailEntryText)
		{
			// bad email validation
			if (emailEntryText == string.Empty || !emailValidationProvider.ValidateEmailAddress(emailEntryText))
			{
				Delegate.SubmitEmailAddressFailed();
				return;
			}

			// success
			RequestNotifyMe(emailEntryText);
		}

		private void RequestNotifyMe(string emailEntryText)
		{
            // A notify-me request needs an option number, so without a selected size the user is
            // sent back to the picker.
            ItemInfoOption selectedOption = Item.OptionsLoader?.ItemOptionInfo?.SelectedOption;
            if (selectedOption == null)
            {
                Delegate.ShowPicker();
                return;
            }
            Delegate.ShowThankYouMessage(true);
            // An address already held by the session takes precedence; the typed entry is used
            // only when the session has none.
            string emailAddress = string.IsNullOrEmpty(clientSession.NotificationEmailAddress) ? emailEntryText : clientSession.NotificationEmailAddress;
            FavouritesDataContext.SendNotifyMeNotification(emailAddress, Item.ItemNumber, selectedOption.OptionNumber);
		}

		private void DidTapNotifyMe(string emailEntryText)
		{
			// With a known address the request is sent at once. Otherwise the delegate asks for an
			// email, and the next tap, under the submit label, validates it.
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
			// Only the loading flag switching to false counts as loads finishing; other property
			// changes, and the start of a load, are ignored.
			if (sender.PropertyName == "_availableOptionsLoading" && Item.OptionsLoader.AvailableOptionsLoading == false)
			{
				SelectOptionTapped = false;

				// call OptionsLoaded from AddToBag
				if (Item.OptionsLoader.CalledByAddToBag)
				{
					if (Item.SelectedOptionCode() == "-1")
					{
						// if the size is not selected, prompt the user by showing the picker
						Delegate.ShowPicker();
					}
					else
					{
						HandleAddToBagAfterLoadingOptions();
					}
				}
                else if (Item.OptionsLoader.CalledByFilterOutOfStockOptions)
                {
                    // A filter refresh replaces the selected option with its entry from the newly
                    // loaded list, so the shown size stays the same. A missing match leaves the
                    // selection unchanged.
                    if (Item.SelectedOptionCode() != "-1")
                    {
                        ItemInfoOption option = Item.OptionsLoader.DetailsForOptionCode(Item.SelectedOptionCode());
                        if (option != null)
                        {
                            Item.OptionsLoader.ItemOptionInfo.SelectedOption = option;
                            Delegate.UpdateSelectedOptionSize(option.Name);
                        }
                    }
                }
				else
				{
					// A load started by neither add-to-bag nor filtering ends by letting the user
					// pick a size.
					Delegate.ShowPicker();
				}
			}
		}

		private void HandleAddToBagAfterLoadingOptions()
		{
			// The stored option code is looked up in the loaded options; a code with no match does
			// nothing.
			var info = Item.OptionsLoader.DetailsForOptionCode(Item.OptionCode);
			if (info != null)
			{
				Item.OptionsLoader.ItemOptionInfo.SelectedOption = info;
				Delegate.UpdateSelectedOptionSize(info.Name);

				// Only the exact status "InStock" adds to bag. Coming-soon stock with the NotifyMe
				// feature on shows notify-me animated, and any other status just leaves the
				// updated size showing.
				if(string.Equals(info.Stock.Status, "InStock"))
				{
					Delegate.DoAddToBag();
				}
				else if(Item.OptionsLoader.ItemOptionInfo.IsComingSoon && clientSession.FeatureEnabled("NotifyMe"))
				{
					DoNotifyMe(true);
				}
			}
		}

		public void DoNotifyMe(bool animate)
		{
			// check if this item and option has already been notified.
            if (FavouritesDataContext.IsItemNotified(Item?.ItemNumber, Item?.OptionsLoader?.ItemOptionInfo?.SelectedOption?.OptionNumber))
			{
				Delegate.ShowThankYouMessage(false);
			}
			else
			{
				Delegate.ShowNotifyMeOptions(animate);
			}
		}
	}
}
