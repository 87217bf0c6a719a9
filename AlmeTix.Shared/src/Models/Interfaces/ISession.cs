/*
 * Holds a session's ids, promo code and two bags, regular and sale-event, and declares its own
 * PropertyChanged event without implementing INotifyPropertyChanged.
 */
using System.ComponentModel;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.Models.Interfaces
{
    public interface ISession
    {
        event PropertyChangedEventHandler PropertyChanged;
        string SessionId { get; set; }
        string VisitorId { get; set; }
        bool BagUpdateInProgress { get; set; }
        SessionBag Bag { get; set; }

        SessionBag SaleEventSessionBag { get; set; }
        string PromoCode { get; set; }
     }
}
