/*
 * Handles adding a wish-list item to the bag. The AddToBag command calls the parameterless
 * AddOption, which shows a warning instead of adding when the active option still needs a choice.
 * Otherwise it passes control to AddOption(WishListItem), which marks the selected item as
 * processing while the view model's handler service adds it. Any error is logged to analytics and
 * shown in an alert.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CommunityToolkit.Mvvm.Input;
using Xamarin.Essentials;
using AlmeTix.Shared.DependencyInjection;

namespace AlmeTix.Shared.SaleEvent.WishList;

    public partial class WishListPage : ContentPage
    {
    public List<TrackableProperty> TrackableProperties { get; set; }

    #region AddToBag

    private async Task AddOption()
    {
        // An addable option with no AddableStatus chosen means nothing is sent; only the warning
        // is shown and logged.
        if (SelectedItem.ActiveOption.TrackableProperty.HasAnAddableOption &&
            SelectedItem.ActiveOption.AddableStatus == null)
        {
            OptionsWarning.IsVisible = true;
            ServiceHelper.GetService<IAnalyticsService>().TrackWarning("Select options", 
                new Dictionary<string, string> { 
                    { "Method", "AddOption"},
                    { "Error", OptionsWarning.Text}
                });
        }
        else
        {
            await AddOption(null);
        }
    }

    private async Task AddOption(WishListItem itemToBag)
    {
        SelectedItem.IsAddToBagProcessing = true;

        // A null argument falls back to SelectedItem, but the option always comes from
        // SelectedItem.
        var wishListItem = itemToBag ?? SelectedItem;

        var response = await WishListItemsViewModel.Instance.WishListItemHandlerService.AddToBagAsync(wishListItem, SelectedItem.ActiveOption);

        if (!string.IsNullOrEmpty(response.Error))
        {
            ServiceHelper.GetService<IAnalyticsService>().TrackError("AddToBag failed: " +response.Error);
            await DisplayAlert("", response.Error, "Ok");
        }

        // This runs only after any error alert is dismissed, so the processing flag covers the
        // whole exchange.
        SelectedItem.IsAddToBagProcessing = false;
    }

    #endregion


    [RelayCommand]
    public async Task AddToBag()
    {
        await AddOption();
    }
}
