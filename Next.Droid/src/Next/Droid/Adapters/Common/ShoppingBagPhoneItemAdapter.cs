/*
 * Shows the shopping bag's cell list in a RecyclerView, with each cell's type doubling as its view
 * type. OnCreateViewHolder turns that type back into a holder and layout, while OnBindViewHolder
 * picks the binding by the holder's runtime class and feeds it the cell at the same position. Bag
 * and saved product rows come from an injected view provider and receive the five bag callbacks;
 * other rows use inflated layouts and view-model commands. Closing a notification banner clears
 * the matching discrepancy flag, rebuilds the cells and refreshes every row.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using System.Linq;
using System;
using System.Threading.Tasks;
using AlmeTix.Shared;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.ShoppingBag;
using AlmeTix.Android.Views;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared.ViewModels;
using TelmeZo.ViewModels;
using Next.Droid.Adapters.PersonalisedItem;
using Next.Droid.Adapters.CollectInStore;
using AlmeTix.Android.GoogleAds;


namespace Next.Droid.Adapters.Common
{
	/// <summary>
	/// Bag list whose view types are the BagCellType values of BagTableViewItems, one per row.
	/// </summary>
	public class ShoppingBagPhoneItemAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// Captured in OnAttachedToRecyclerView; while null, RebuildBagItems skips clearing the
		/// recycled view pool.
		/// </summary>
		private RecyclerView _parentRecyclerView;
		private readonly ShoppingBagViewModel _shoppingBagViewModel;
		private readonly Func<ShoppingBagItemViewModel, Task> _viewHolderAction_removeFromBag;
		private readonly Func<ShoppingBagItemViewModel, int?, string, Task> _viewHolderAction_UpdateItem;
		private readonly Action<ShoppingBagItemViewModel> _viewHolderAction_navigateToProductPage;
		private readonly Action<int> _viewHolderAction_itemEditClicked;
		private readonly Func<ShoppingBagItemViewModel, int?, Task> _viewHolderAction_SaveForLaterClicked;
		/// <summary>
		/// Optional; when set, this same view instance is wrapped by every GoogleAd holder created,
		/// and when null those rows fall back to the default cell.
		/// </summary>
		private readonly GoogleAdNativeView _adView;

		private readonly IAndroidViewProvider _androidViewProvider;

		/// <summary>
		/// Indexes the list directly; RecyclerView only asks for positions below ItemCount, which
		/// is 0 when the list is null.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			var bagItemCell = _shoppingBagViewModel.BagTableViewItems[position];
			return (int)bagItemCell.Type;
		}

		public override int ItemCount => _shoppingBagViewModel.BagTableViewItems?.Count ?? 0;

		public ShoppingBagPhoneItemAdapter(ShoppingBagViewModel shoppingBagViewModel,
			Func<ShoppingBagItemViewModel, Task> viewHolderAction_removeFromBag, 
		    Func<ShoppingBagItemViewModel, int?, string, Task> viewHolderAction_updateItem,
		    Action<ShoppingBagItemViewModel> viewHolderAction_navigateToProductPage,
		    Action<int> viewHolderAction_itemEditClicked,
		    Func<ShoppingBagItemViewModel, int?, Task> viewHolderAction_SaveForLaterClicked,
		    GoogleAdNativeView adView
		    )
		{
			_shoppingBagViewModel = shoppingBagViewModel;
			_viewHolderAction_removeFromBag = viewHolderAction_removeFromBag;
			_viewHolderAction_UpdateItem = viewHolderAction_updateItem;
			_viewHolderAction_navigateToProductPage = viewHolderAction_navigateToProductPage;
			_viewHolderAction_itemEditClicked = viewHolderAction_itemEditClicked;
			_viewHolderAction_SaveForLaterClicked = viewHolderAction_SaveForLaterClicked;
			_adView = adView;

			// GetRequiredService throws if no IAndroidViewProvider is registered, so the container
			// must be configured before the adapter is built.
			_androidViewProvider = Ioc.Default.GetRequiredService<IAndroidViewProvider>();
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// View types are the BagCellType values returned by GetItemViewType, so this cast
			// recovers the row's cell type.
			var currentBagItem = (BagCellType)viewType;

			switch (currentBagItem)
			{
				case BagCellType.BagItem:
				case BagCellType.SavedItem:
					var productHolder = _androidViewProvider.CreateAndroidViewHolder<ShoppingBagItemViewModel>(parent.Context, parent);
					// The provider's holder must implement IBagMethodDelegate; otherwise this cast
					// yields null and InitFunctions throws.
					var methodDelegateHolder = productHolder as IBagMethodDelegate;
					methodDelegateHolder.InitFunctions(_viewHolderAction_removeFromBag, _viewHolderAction_UpdateItem, _viewHolderAction_navigateToProductPage, _viewHolderAction_itemEditClicked, _viewHolderAction_SaveForLaterClicked);
					return productHolder;
				case BagCellType.CustomItemNotification:
					return new CustomItemBannerViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.personalised_item_banner_cell, parent, attachToRoot: false));
				case BagCellType.GoogleAd: // 8
					if (_adView != null)
					{
						return new GoogleAdViewHolder(_adView);
					}
					return new DefaultBagCellViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.default_shopping_cell, parent, attachToRoot: false));
				case BagCellType.ImageBanner: // 9
					return new AlmeTix.Android.Views.BannerViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.banner_cell, parent, attachToRoot: false));
				case BagCellType.GiftBanner: // 14
					return new GiftBannerViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.giftbannercell, parent, attachToRoot: false));
				case BagCellType.AddGiftItem: // 13
					return new AddGiftItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.addgiftitemcell, parent, attachToRoot: false), _shoppingBagViewModel.AddGiftCommand);
				case BagCellType.GiftItem: // 12
					return new GiftItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.giftapplyitemcell, parent, attachToRoot: false), _shoppingBagViewModel.RemoveGiftCommand);
				case BagCellType.EvoucherItem: // 11
					return new EvoucherItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.evoucheritemcell, parent, attachToRoot: false), _shoppingBagViewModel.RemoveItemCommand);
				case BagCellType.GiftCardItem: // 16
					return new GiftCardItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.giftcarditemcell, parent, attachToRoot: false), _shoppingBagViewModel.RemoveItemCommand);
				case BagCellType.FlowerItem:  // 15
					return new FlowerItemViewHolder(LayoutInflater .From(parent.Context).Inflate(Resource.Layout.flower_item_cell, parent, attachToRoot: false), _shoppingBagViewModel.RemoveCustomItemCommand);
				case BagCellType.CollectInStoreHeader:
					return new CollectInStoreHeaderViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.collect_in_store_header_cell, parent, attachToRoot: false));
				// Any cell type without its own case gets the plain default cell, which
				// OnBindViewHolder never binds.
				default:
					return new DefaultBagCellViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.default_shopping_cell, parent, attachToRoot: false));
			}
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// ElementAtOrDefault gives null when the list is null or the position is out of range,
			// instead of throwing.
			var bagItemCell = _shoppingBagViewModel.BagTableViewItems?.ElementAtOrDefault(position);

			switch (holder)
			{
				case ShoppingBagPhoneItemViewHolder viewHolder:
					// Product rows bind only the cell's BagItemViewModel, passing null if the cell
					// is missing.
					viewHolder.InitViewHolder(_shoppingBagViewModel.BagTableViewItems?.ElementAtOrDefault(position)?.BagItemViewModel);
					break;
				case CustomItemBannerViewHolder customItemBannerViewHolder:
					// The cell is dereferenced directly here, so a notification row needs a
					// non-null cell at its position.
					var isNotificationActive = bagItemCell.NotificationCloseActive();
					// The close callback keeps this cell's NotificationType, so closing the banner
					// rebuilds the bag for that notification kind.
					customItemBannerViewHolder.SetUpNotificationCell(bagItemCell.NotificationText(), isNotificationActive,() =>
					{
						RebuildBagItems(bagItemCell.NotificationType);
					});
					break;
				case GoogleAdViewHolder viewHolder:
					// The ad view gets ConstraintLayout parameters that fill the width and wrap
					// the height on each bind.
					viewHolder.ItemView.LayoutParameters = new AndroidX.ConstraintLayout.Widget.ConstraintLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
					break;
				case AlmeTix.Android.Views.BannerViewHolder bannerViewHolder:
					// The banner image comes from the view model's BannerUri, not from the cell.
					bannerViewHolder.Setup(_shoppingBagViewModel.BannerUri);
					break;
				case GiftBannerViewHolder giftBannerViewHolder:
					// The as cast passes null if the cell at this position is not a
					// GiftBannerCellItem.
					giftBannerViewHolder.SetupViewHolder(bagItemCell as AlmeTix.Shared.ShoppingBag.GiftBannerCellItem);
					break;
				case AddGiftItemViewHolder addGiftItemViewHolder:
					addGiftItemViewHolder.SetupViewHolder(bagItemCell);
					break;
				case GiftItemViewHolder giftItemViewHolder:
					giftItemViewHolder.SetupViewHolder(bagItemCell);
					break;
				case EvoucherItemViewHolder evoucherItemViewHolder:
					evoucherItemViewHolder.SetupViewHolder(bagItemCell);
					break;
				case FlowerItemViewHolder flowerItemViewHolder:
					flowerItemViewHolder.SetupViewHolder(bagItemCell);
					break;
				case GiftCardItemViewHolder giftCardItemViewHolder:
					giftCardItemViewHolder.SetupViewHolder(bagItemCell);
					break;
				case CollectInStoreHeaderViewHolder collectInStoreHeaderViewHolder:
					collectInStoreHeaderViewHolder.SetupViewHolder(bagItemCell);
					break;
			}
		}

		public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
		{
			base.OnAttachedToRecyclerView(recyclerView);

			// Kept so RebuildBagItems can clear this recycler's view pool.
			_parentRecyclerView = recyclerView;
		}

		/// <summary>
		/// Rebuilds the entire recyclerview once a descrepancy notification is closed
		/// </summary>
		/// <param name="bagType">bag/product descrepancy</param>
		private void RebuildBagItems(BagNotificationType bagType)
		{
			// Each discrepancy type clears only its own flag; any other notification type only
			// triggers the rebuild below.
			if (bagType == BagNotificationType.Descrepancy)
			{
				_shoppingBagViewModel.IsRegularDescrepancy = false;
			}

			if (bagType == BagNotificationType.StaffDescrepancy)
			{
				_shoppingBagViewModel.IsStaffDescrepancy = false;
			}

			// Rebuilding after the flag is cleared lets BuildBagCellItems see the new flag value.
			_shoppingBagViewModel.BuildBagCellItems();

			// Cached holders are discarded and NotifyDataSetChanged rebinds every row, since
			// positions and view types may all have shifted.
			_parentRecyclerView?.GetRecycledViewPool()?.Clear();
			NotifyDataSetChanged();
		}
	}

	/// <summary>
	/// Plain holder for GoogleAd rows without an ad view and for unknown cell types; it is created
	/// but never bound.
	/// </summary>
	public class DefaultBagCellViewHolder : RecyclerView.ViewHolder
	{
		/// <summary>
		/// Constructor used by the Xamarin runtime to wrap an existing Java instance.
		/// </summary>
		protected DefaultBagCellViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public DefaultBagCellViewHolder(View itemView) : base(itemView)
		{
		}
	}
}
