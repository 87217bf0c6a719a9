using System.ComponentModel;
using AlmeTix.Shared.AddToBagNotification;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The add-to-bag pop-up over the product page: each new bag line of the page's bag service
    /// becomes the notification its view shows.
    /// </summary>
    public class AddToBagNotificationComponentViewModel : BasePdpComponentViewModel
    {
        private readonly IAppValueProvider _valueProvider;
        private readonly IClientSession _clientSession;
        private AddToBagNotificationDetails _notification;

        public AddToBagNotificationComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IAppValueProvider valueProvider, IClientSession clientSession)
            : base(context, loggingProvider)
        {
            _valueProvider = valueProvider;
            _clientSession = clientSession;
            if (Context?.Bag != null)
            {
                Context.Bag.PropertyChanged += OnBagPropertyChanged;
            }
        }

        public override bool IsAbsolutePositioned => true;

        public AddToBagNotificationDetails Notification
        {
            get => _notification;
            set => SetProperty(ref _notification, value);
        }

        private void OnBagPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IBagSharedService.ActiveMobileShoppingBagItem) && Context.Bag.ActiveMobileShoppingBagItem != null)
            {
                Notification = Context.Bag.ActiveMobileShoppingBagItem.GenerateAddToBagNotification(_valueProvider, _clientSession);
            }
        }
    }
}
