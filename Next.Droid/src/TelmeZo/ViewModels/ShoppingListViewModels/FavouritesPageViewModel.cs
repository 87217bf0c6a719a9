/*
 * Builds the favourites screen's list. Saved favourites are split into valid and invalid items, a
 * set of notification banners is kept, and the banners followed by the items become
 * FavouritesCellViewItems. BuildFavouriteTableViewItems is the entry point. It detaches and drops
 * registered cell view models, recomputes the banners through SetInvalidItems and
 * SetNotificationCells, then builds the combined list under a lock. The removal helpers update
 * FavouriteItems, NotificationCells and the built list together without a rebuild, and
 * ShoppingListItemIndex maps an item to its row.
 */
using System;
using AlmeTix.Shared.Models.ShoppingLists;
using AlmeTix.Shared.Enumerations;
using System.Linq;
using System.Collections.Generic;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Providers.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace TelmeZo.ViewModels.ShoppingListViewModels
{
	public class FavouritesPageViewModel : BaseViewModel
	{
		List<ShoppingListItem> _favouriteItems = new List<ShoppingListItem>();
		List<FavouritesNotificationType> _notificationCells = new List<FavouritesNotificationType>();
		readonly object LockObject = new object();


		/// <summary>
		/// Null until a build runs while Favourites is non-null; the lookup helpers fall back to
		/// FavouriteItems while it is null.
		/// </summary>
		public List<FavouriteCellItem> FavouritesCellViewItems;
		public int NumberOfInvalidItems { get; set; }
        public FavouritesDataContext favouritesViewModel = Ioc.Default.GetRequiredService<FavouritesDataContext>();
        readonly IClientSession _clientSession;
        readonly IAnalyticsService _analyticsService;


		public List<ShoppingListItem> FavouriteItems
		{
			get
			{
                return _favouriteItems;
			}
			set
			{
				_favouriteItems = value;
				RaiseAndUpdate(ref _favouriteItems, value, nameof(FavouriteItems));
			}
		}

		public List<FavouritesNotificationType> NotificationCells
		{
			get
			{
				return _notificationCells;
			}
			private set
			{
				_notificationCells = value;
				RaiseAndUpdate(ref _notificationCells, value, nameof(NotificationCells));
			}
		}

		/// <summary>
		/// Kept so each registered cell's loader handler can be detached before the list is
		/// rebuilt.
		/// </summary>
		List<FavouritesCellViewModel> CellViewModels { get; set; }

		public FavouritesPageViewModel(IClientSession clientSession, IAnalyticsService analyticsService)
		{
			ScreenName = "Favourites";
            PixelScreenName = "favourites";
			CellViewModels = new List<FavouritesCellViewModel>();
            _clientSession = clientSession;
			_analyticsService = analyticsService;
		}

		public void SetNotificationCells()
		{
			SetInvalidItems();

			// invalid items
			if (NumberOfInvalidItems > 0)
			{
				// The Contains checks throughout keep each banner type in the list at most once.
				if (!NotificationCells.Contains(FavouritesNotificationType.InvalidItemsInFavourites))
				{
					NotificationCells.Add(FavouritesNotificationType.InvalidItemsInFavourites);
				}

				// The purge is started but not awaited, so the banner is added before the stored
				// list changes.
				favouritesViewModel.PurgeShoppingList(ShoppingListType.Favourites, favouritesViewModel.ActiveShoppingList).ConfigureAwait(false);
			}

			var favouriteCount = FavouriteItems?.Count ?? 0;

			// no favourites
			if (favouriteCount == 0 && !NotificationCells.Contains(FavouritesNotificationType.NoFavouritesWhenViewDidLoad))
			{
				NotificationCells.Add(FavouritesNotificationType.NoFavouritesWhenViewDidLoad);
				if (NumberOfInvalidItems == 0)
				{
					NotificationCells.Remove(FavouritesNotificationType.InvalidItemsInFavourites);
				}
				NotificationCells.Remove(FavouritesNotificationType.FavouritesExceeded);
				NotificationCells.Remove(FavouritesNotificationType.LoggedOutFavouritesNotSynced);
			}

			if (favouriteCount > 0)
			{
				if (NotificationCells.Contains(FavouritesNotificationType.NoFavouritesWhenViewDidLoad))
				{
					NotificationCells.Remove(FavouritesNotificationType.NoFavouritesWhenViewDidLoad);
				}

				// is logged in
				if (_clientSession.IsLoggedIn)
				{
					if (NotificationCells.Count > 0 && NotificationCells.Contains(FavouritesNotificationType.LoggedOutFavouritesNotSynced))
					{
						NotificationCells.Remove(FavouritesNotificationType.LoggedOutFavouritesNotSynced);
					}
				}
				// is not logged in
				else if (NotificationCells.Count >= 0 && !NotificationCells.Contains(FavouritesNotificationType.LoggedOutFavouritesNotSynced))
				{
					NotificationCells.Add(FavouritesNotificationType.LoggedOutFavouritesNotSynced);
				}
			}

			// exceeded favourites items
            if (favouritesViewModel.CheckFavouritesHasExceeded() && favouriteCount - NumberOfInvalidItems >= favouritesViewModel.MaximumLimit() && !NotificationCells.Contains(FavouritesNotificationType.FavouritesExceeded))
			{
				NotificationCells.Add(FavouritesNotificationType.FavouritesExceeded);

				if (!favouritesViewModel.HasSentFavouritesExceededNotificationGA)
				{
					favouritesViewModel.HasSentFavouritesExceededNotificationGA = true;
				}
			}
		}

		public void RegisterCellViewModel(FavouritesCellViewModel cellMode)
		{
			CellViewModels.Add(cellMode);
		}

		public void RemoveAllCellModel()
		{
			foreach (FavouritesCellViewModel cellMode in CellViewModels)
			{
				cellMode.UnSubscribe();
			}

			CellViewModels = new List<FavouritesCellViewModel>();
		}

		public void BuildFavouriteTableViewItems()
		{
			// Order matters: old cells are detached first, and the banners are recomputed before
			// NotificationCells is read below.
			RemoveAllCellModel();
			SetNotificationCells();

			lock (LockObject)
			{
				var favouriteListDtos = favouritesViewModel.Favourites;

				// When Favourites is null, the previously built list is kept as it was.
				if (favouriteListDtos != null)
				{
					var favouritesCells = new List<FavouriteCellItem>();
					// Banners come before items, and the empty-list banner is left out of the rows
					// even though it stays in NotificationCells.
					favouritesCells.AddRange(NotificationCells?.Select((FavouritesNotificationType notificationCellType) =>
					{
						return new FavouriteCellItem(null, notificationCellType);
					})?
													  .Where(cell => cell.CellType != FavouritesNotificationType.NoFavouritesWhenViewDidLoad));
					favouritesCells.AddRange(FavouriteItems.Select(shoppingListItem =>
													new FavouriteCellItem(shoppingListItem, FavouritesNotificationType.NoNotification)));
					FavouritesCellViewItems = favouritesCells;
				}
			}
		}

		public void SetInvalidItems()
		{
			var invalidItems = new List<ShoppingListItem>();
			var validItems = new List<ShoppingListItem>();
			// When Favourites is null, both lists stay empty, so the invalid count becomes 0 and
			// FavouriteItems is cleared.
			favouritesViewModel.Favourites?.SeparateOutInvalidItems(favouritesViewModel.ActiveShoppingList, out validItems, out invalidItems);
			NumberOfInvalidItems = invalidItems.Count;

			// Reassigning only on changed contents avoids a change notification when the same
			// items come back.
			if (!FavouriteItems.SequenceEqual(validItems))
				FavouriteItems = validItems;
		}

		// MARK: Shopping list cells helper functions

		public int ShoppingListItemIndex(ShoppingListItem item)
		{
			// The index counts banner rows, so with two banners the first item is at index 2. A
			// missing item gives -1.
			if (FavouritesCellViewItems != null)
			{
				return FavouritesCellViewItems.FindIndex
				(
					cellItem => cellItem?.ShoppingListItem?.ItemNumber == item.ItemNumber
					&& cellItem?.ShoppingListItem?.OptionCode == item.OptionCode
				);
			}
			else
			{
				return FavouriteItems.FindIndex
				(
					(ShoppingListItem cellItem) => cellItem.ItemNumber == item.ItemNumber
					&& cellItem.OptionCode == item.OptionCode
				);
			}
		}

		// remove notification cell

		public void RemoveNotificationCell(FavouritesNotificationType notifcationType)
		{
			NotificationCells.Remove(notifcationType);

			if (FavouritesCellViewItems != null)
			{
				// Only the first row of that banner type is removed from the built list.
				var removeCellItem = FavouritesCellViewItems.Find(cell => cell != null ? cell.CellType == notifcationType : false);
				if (removeCellItem != null)
				{
					FavouritesCellViewItems.Remove(removeCellItem);
				}
			}
		}

		public void RemoveShoppingListItem(ShoppingListItem item)
		{
			// This match ignores case, while the built-list match below is exact, so an item can
			// leave one list and stay in the other.
			var removeItem = FavouriteItems.Find((ShoppingListItem cellItem) => (cellItem.ItemNumber.Equals(item.ItemNumber, StringComparison.InvariantCultureIgnoreCase)) && (cellItem.OptionCode.Equals(item.OptionCode, StringComparison.InvariantCultureIgnoreCase)));
			if (removeItem != null)
			{
				FavouriteItems.Remove(removeItem);
			}

			if (FavouritesCellViewItems != null)
			{
				var removeCellItem = FavouritesCellViewItems.Find(cell => (cell?.ShoppingListItem?.ItemNumber == item.ItemNumber)
					  && (cell?.ShoppingListItem?.OptionCode == item.OptionCode));
				if (removeCellItem != null)
				{
					FavouritesCellViewItems.Remove(removeCellItem);
				}
			}
		}
	}
}
