/*
 * Exposes the page's Monetate content with change notifications and a call that sends
 * recommendation analytics events.
 */
using AlmeTix.Shared.Models.Monetate;
using System.ComponentModel;

namespace AlmeTix.Shared.Pdp
{
    public interface IMonetateSharedService : INotifyPropertyChanged
    {
        MonetatePageContent MonetatePageContent { get; }

        void SendRecommendationsAnalyticsEvents();
    }
}
