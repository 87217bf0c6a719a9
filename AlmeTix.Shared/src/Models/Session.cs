using System.ComponentModel;
using System.Runtime.CompilerServices;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The order API's shopping session (visitor and session ids, bag, promo code) as it returns
    /// it; a change to any property is raised through PropertyChanged.
    /// </summary>
    public class Session : ISession
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _sessionId;
        private string _visitorId;
        private bool _bagUpdateInProgress;
        private SessionBag _bag;
        private SessionBag _saleEventSessionBag;
        private string _promoCode;

        public string SessionId { get => _sessionId; set => Set(ref _sessionId, value); }
        public string VisitorId { get => _visitorId; set => Set(ref _visitorId, value); }
        public bool BagUpdateInProgress { get => _bagUpdateInProgress; set => Set(ref _bagUpdateInProgress, value); }
        public SessionBag Bag { get => _bag; set => Set(ref _bag, value); }
        public SessionBag SaleEventSessionBag { get => _saleEventSessionBag; set => Set(ref _saleEventSessionBag, value); }
        public string PromoCode { get => _promoCode; set => Set(ref _promoCode, value); }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
