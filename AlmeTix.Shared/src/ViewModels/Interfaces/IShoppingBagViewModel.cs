/*
 * Shopping bag view model with observable property changes: counts, a full flag, item view models
 * and the session bag, plus refresh and flower sanitising calls. RefreshSessionBag returns a bool
 * and can send Monetate analytics.
 */
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Services.Order;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace AlmeTix.Shared.ViewModels.Interfaces
{
    public interface IShoppingBagViewModel : INotifyPropertyChanged
    {
        int ItemQtyCount { get; }

        bool IsBagFull { get; }

        IReadOnlyList<IShoppingBagItemViewModel> BagItems { get; }

        SessionBag SessionBag { get; }

        Task SanitiseFlowersAsync();

        bool IsSaleEventMode { get; set; }

        Task<bool> RefreshSessionBag(bool shouldSendMonetateAnalyticsEvents);

        AddItemFromUrlToBagMessage ItemFromUrl { get; }
    }
}
