/*
 * Feeds the phone favourites list by turning each entry of the page view model's
 * FavouritesCellViewItems into either a notification row or a product row. GetItemViewType reports
 * each entry's cell type, OnCreateViewHolder inflates the layout for that type, and
 * OnBindViewHolder fills the holder for a position. Product-row holders get the add-to-bag, remove
 * and hide-keyboard callbacks when they are created. Their click listeners follow the holder's
 * life: they are added when the holder is attached to the window and removed when it is detached
 * or recycled.
 */
using Android.Views; 
using AndroidX.RecyclerView.Widget;
using TelmeZo.ViewModels; 
using TelmeZo.ViewModels.ShoppingListViewModels;
using System; 
using System.Linq;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.ShoppingList;

namespace Next.Droid.Adapters.Favourites.Phone
{
    public class FavouritesPhoneAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Handed unchanged to each product-row holder; the adapter never calls these callbacks
        /// itself.
        /// </summary>
        private readonly Action<ShoppingListItem, int> _addToBagFromFavourites;
        private readonly Action<ShoppingListItem, int> _removeFromFavourites;
        private readonly Action _hideKeyBoardAction;
        /// <summary>
        /// Only data source: the count, the view types and the bound content are all read from its
        /// FavouritesCellViewItems each time they are asked for.
        /// </summary>
        private readonly FavouritesPageViewModel _favouritesPageViewModel;

        public FavouritesPhoneAdapter(Action<ShoppingListItem, int> addToBagFromFavourites, Action<ShoppingListItem, int> removeFromFavourites, FavouritesPageViewModel favouritesPageViewModel, Action hideKeyBoardAction)
        {
            _addToBagFromFavourites = addToBagFromFavourites;
            _removeFromFavourites = removeFromFavourites;
            _favouritesPageViewModel = favouritesPageViewModel;
            _hideKeyBoardAction = hideKeyBoardAction;
        }

        /// <summary>
        /// Zero when the view model or its list is null, so an unset page shows an empty list.
        /// </summary>
        public override int ItemCount => _favouritesPageViewModel?.FavouritesCellViewItems?.Count ?? 0;

        /// <summary>
        /// The cell type doubles as the view type, so OnCreateViewHolder can pick the layout from it
        /// and holders are reused for cells of the same type. Missing cells give -1.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var cell = _favouritesPageViewModel?.FavouritesCellViewItems?.ElementAtOrDefault(position);
            return cell == null ? -1 : (int)cell.CellType;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // viewType is the cell type (see GetItemViewType). Missing cells give -1,
            // and such cells fall to the default case.
            switch ((FavouritesNotificationType)viewType)
            {
                case FavouritesNotificationType.OutOfStockItem:
                case FavouritesNotificationType.ConfirmEditsQuestion:
                case FavouritesNotificationType.ItemsSoldSeparately:
                    return new FavouritesNotificationViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.favourites_notifcation_cell, parent, false), _favouritesPageViewModel);
                case FavouritesNotificationType.ItemCell:
                    return new FavouritesPhoneViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.favourites_phone_cell, parent, false), _addToBagFromFavourites, _removeFromFavourites, _hideKeyBoardAction);
                default:
                    // Cells of an unknown type, including missing cells reported as -1, still get
                    // a product-row layout, but with null callbacks.
                    return new FavouritesPhoneViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.favourites_phone_cell, parent, false), null, null, null); 
            }
        }

        /// <summary>
        /// Listeners are removed here and on recycle and added back on attach, so only holders on
        /// screen keep them. Notification holders fail the cast and are left alone.
        /// </summary>
        public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
            (holder as FavouritesPhoneViewHolder)?.RemoveOnClickListeners();
            base.OnViewDetachedFromWindow(holder);
        }

        public override void OnViewAttachedToWindow(Java.Lang.Object holder)
        {
            (holder as FavouritesPhoneViewHolder)?.AddOnClickListeners();
            base.OnViewAttachedToWindow(holder);
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            (holder as FavouritesPhoneViewHolder)?.RemoveOnClickListeners();
            base.OnViewRecycled(holder);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // A position past the end gives null, so CellType is null, no case matches, and the
            // holder is left as it was.
            var cell = _favouritesPageViewModel.FavouritesCellViewItems?.ElementAtOrDefault(position);
            switch (cell?.CellType)
            {
                case FavouritesNotificationType.OutOfStockItem:
                case FavouritesNotificationType.ConfirmEditsQuestion:
                case FavouritesNotificationType.ItemsSoldSeparately:
                    (holder as FavouritesNotificationViewHolder)?.NotificationInitViewHolder(cell.CellType);
                    break;
                case FavouritesNotificationType.ItemCell:
                    (holder as FavouritesPhoneViewHolder)?.FavouritesInitView(cell.ShoppingListItem, position, _favouritesPageViewModel);
                    break;
            }
        }
    }
}
