/*
 * Adapter for the saved-for-later section of the shopping bag. Its rows come from the view model's
 * SavedItemsTableViewItems, and each row's Type, cast to int, picks the view type: 0 is the
 * header, 1 a saved item, 2 the footer, and any other value falls back to the saved-item holder.
 * The header receives the number of SavedItems, each item row receives its AppSavedItem plus a
 * branded-markdown flag, and the footer receives whether any saved items exist. The click
 * callbacks given to the constructor are passed on to every saved-item holder.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Adapters.SaveForLater;
using TelmeZo;
using TelmeZo.Enumerations;
using TelmeZo.ViewModels;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Adapters.Common
{
    public class ShoppingBagSaveForLaterItemAdapter : RecyclerView.Adapter
    {
        private ShoppingBagViewModel _shoppingBagViewModel;
        private Func<AppSavedItem, int?, Task> _viewHolderAction_MoveToBagClicked;
        private Func<AppSavedItem, int?, Task> _viewHolderAction_RemoveSaveForLaterClicked;
        private Action<AppSavedItem> _viewHolderAction_SavedItemProductImageClicked;

        private readonly IInternationalService _internationalService = Ioc.Default.GetRequiredService<IInternationalService>();

        /// <summary>
        /// A null view model or null list gives zero rows.
        /// </summary>
        public override int ItemCount => _shoppingBagViewModel?.SavedItemsTableViewItems?.Count ?? 0;
        public override int GetItemViewType(int position)
        {
            // A position with no row gives 0, the header type. RecyclerView only asks about
            // positions below ItemCount, which is 0 when the view model is null.
            return (int)(_shoppingBagViewModel.SavedItemsTableViewItems.ElementAtOrDefault(position)?.Type ?? 0);
        }

        public ShoppingBagSaveForLaterItemAdapter(ShoppingBagViewModel shoppingBagViewModel,
            Func<AppSavedItem, int?, Task> viewHolderAction_MoveToBagClicked,
            Func<AppSavedItem, int?, Task> viewHolderAction_RemoveSaveForLaterClicked,
            Action<AppSavedItem> viewHolderAction_SavedItemProductImageClicked)
        {
            _shoppingBagViewModel = shoppingBagViewModel;
            _viewHolderAction_MoveToBagClicked = viewHolderAction_MoveToBagClicked;
            _viewHolderAction_RemoveSaveForLaterClicked = viewHolderAction_RemoveSaveForLaterClicked;
            _viewHolderAction_SavedItemProductImageClicked = viewHolderAction_SavedItemProductImageClicked;
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                // These case values must match the numeric values of the rows' Type.
                case 0:
                    return new SaveForLaterHeaderViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.shoppingbag_row_saveforlater_header, parent, false));
                case 1:
                    return new SaveForLaterViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.shoppingbag_row_saveforlater, parent, false), _viewHolderAction_MoveToBagClicked, _viewHolderAction_RemoveSaveForLaterClicked, _viewHolderAction_SavedItemProductImageClicked);
                case 2:
                    return new SaveForLaterFooterViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.shoppingbag_row_saveforlater_footer, parent, false));
                default:
                    return new SaveForLaterViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.shoppingbag_row_saveforlater, parent, false), _viewHolderAction_MoveToBagClicked, _viewHolderAction_RemoveSaveForLaterClicked, _viewHolderAction_SavedItemProductImageClicked);
            }
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            if (holder is SaveForLaterHeaderViewHolder headerViewHolder)
            {
                // The header count comes from SavedItems rather than ItemCount, which also counts
                // the header and footer rows.
                headerViewHolder.SetText(_shoppingBagViewModel?.SavedItems?.Count ?? 0);
            }
            else if (holder is SaveForLaterViewHolder saveForLaterViewHolder)
            {
                // A row whose SavedDataItem isn't an AppSavedItem leaves the holder as it is.
                if (_shoppingBagViewModel?.SavedItemsTableViewItems?.ElementAtOrDefault(position)?.SavedDataItem is AppSavedItem savedDataItem)
                {
                    // Whether an item counts as branded markdown depends on whether the session is
                    // international.
                    saveForLaterViewHolder.SaveForLaterInitViewHolder(savedDataItem, ShoppingBagViewModel.IsBrandedMarkdownItem(savedDataItem, _internationalService.IsInternational));
                }
            }
            else if (holder is SaveForLaterFooterViewHolder footerViewHolder)
            {
                // The comparison with true turns a null view model or list into false.
                footerViewHolder.SetUp(_shoppingBagViewModel?.SavedItems?.Any() == true);
            }
        }
    }
}
