using System;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using TinyMessenger;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.SaleEvent.Admin
{
    /// <summary>
    /// The sale event and the visitor's place in it, from the sale-event admin service named in the
    /// app config: the live event (looked up once until the cache is cleared), the visitor's session
    /// and slot for an account, and when that session ends. The session is kept in local storage
    /// under the keys the web view clears when a sale-event order completes. A new event raises
    /// EventsChanged; any change of event or slot publishes SaleEventStatusChangedMessage.
    /// </summary>
    public class AdminService : BaseSaleEventService, IAdminService
    {
        private const string SaleEventSessionKey = "SaleEventSession";
        private const string SaleEventSessionExpiryKey = "SaleEventSessionExpiryKey";

        private readonly IKeyValueStorageService _keyValueStorageService;
        private readonly ITinyMessengerHub _messengerHub;
        private EventResponse _eventLookup;
        private string _accountNumber;
        private DateTime? _sessionExpiry;

        public event EventHandler<EventEventArgs> EventsChanged;

        public AdminService(IApiRequestHandler apiRequestHandler, IClientSession clientSession, IKeyValueStorageService keyValueStorageService, ITinyMessengerHub messengerHub)
            : base(apiRequestHandler, clientSession)
        {
            _keyValueStorageService = keyValueStorageService;
            _messengerHub = messengerHub;
        }

        public Event CurrentSaleEvent { get; private set; }

        public bool IsSaleEventActive => CurrentSaleEvent != null;

        public bool HasAccountNumber => !string.IsNullOrEmpty(_accountNumber);

        public SaleEventSlotStatus CurrentSaleEventSlotStatus { get; private set; }

        public string SaleEventBrandingName => CurrentSaleEvent?.BrandingName;

        public string SaleEventCodeName => CurrentSaleEvent?.Code;

        public string SaleEventColor => CurrentSaleEvent?.Color ?? Constants.SaleModePrimaryColor;

        public string SearchProvider => CurrentSaleEvent?.SearchProvider;

        public string SaleEventSession { get; private set; }

        public string SaleEventAbTestingIdentifier { get; set; }

        /// <summary>
        /// Reads back the session an earlier run kept, looks up the event and drops the session if
        /// it has ended meanwhile.
        /// </summary>
        public async Task InitAdminService()
        {
            SaleEventSession = await _keyValueStorageService.LocalGetAsync<string>(SaleEventSessionKey, null);
            _sessionExpiry = await _keyValueStorageService.LocalGetAsync<DateTime?>(SaleEventSessionExpiryKey, null);
            await CheckSaleEventStatusAsync();
            await CheckSaleEventSessionExpiryAsync();
        }

        protected override string BaseUrl => _clientSession.AppConfig?.SaleEventAdminServiceBaseUrl;

        public override void ResetService()
        {
            base.ResetService();
            ClearEventLookupCache();
        }

        public void ClearEventLookupCache() => _eventLookup = null;

        /// <summary>
        /// The first live event is the current one; with none, no slot is active. A failed lookup
        /// is asked again next time.
        /// </summary>
        public async Task CheckSaleEventStatusAsync()
        {
            _eventLookup ??= await _apiRequestHandler.PostAsync<EventResponse, object>("Event/Fetch",
                new { Constants.EnvironmentCode, Constants.ProviderCode, Constants.ChannelCode });

            var saleEvent = _eventLookup?.Events?.FirstOrDefault();
            var isNewEvent = saleEvent?.Code != CurrentSaleEvent?.Code;
            CurrentSaleEvent = saleEvent;

            if (isNewEvent)
            {
                EventsChanged?.Invoke(this, new EventEventArgs(saleEvent));
                _messengerHub.PublishAsync(new SaleEventStatusChangedMessage(this));
            }

            if (saleEvent == null)
            {
                SetSlotStatus(SaleEventSlotStatus.NoActiveSlot);
            }
        }

        /// <summary>
        /// The account's session and slot in the current event; without an account or an event
        /// there is none.
        /// </summary>
        public async Task GetSaleEventSessionDataAsync(string accountNumber)
        {
            _accountNumber = accountNumber;
            if (!HasAccountNumber || !IsSaleEventActive)
            {
                await ClearSessionAsync(SaleEventSlotStatus.NoActiveSlot);
                return;
            }

            var response = await _apiRequestHandler.PostAsync<SaleEventSessionResponse, object>("Session/Fetch",
                new { AccountNumber = accountNumber, EventCode = SaleEventCodeName }, requireHeadersAction: ProcessSessionInvalidity);

            if (response != null)
            {
                SaleEventSession = response.Session;
                _sessionExpiry = response.ExpiryDate;
                await _keyValueStorageService.LocalInsertAsync(SaleEventSessionKey, response.Session);
                await _keyValueStorageService.LocalInsertAsync(SaleEventSessionExpiryKey, response.ExpiryDate);
                SetSlotStatus(response.SlotStatus);
            }
        }

        /// <summary>
        /// A reply refused for want of a valid session ends the sale-event session.
        /// </summary>
        public void ProcessSessionInvalidity(HttpResponseHeaders headers, HttpStatusCode httpStatusCode)
        {
            if (httpStatusCode == HttpStatusCode.Unauthorized || httpStatusCode == HttpStatusCode.Forbidden)
            {
                _ = ClearSessionAsync(SaleEventSlotStatus.NoActiveSlot);
            }
        }

        /// <summary>
        /// An ended session is dropped; a shopping slot becomes an expired one.
        /// </summary>
        public Task CheckSaleEventSessionExpiryAsync()
        {
            if (_sessionExpiry is DateTime expiry && DateTime.UtcNow >= expiry.ToUniversalTime())
            {
                return ClearSessionAsync(CurrentSaleEventSlotStatus == SaleEventSlotStatus.ActiveShoppingSlot
                    ? SaleEventSlotStatus.ExpiredShoppingSlot
                    : SaleEventSlotStatus.NoActiveSlot);
            }

            return Task.CompletedTask;
        }

        private async Task ClearSessionAsync(SaleEventSlotStatus slotStatus)
        {
            SaleEventSession = null;
            _sessionExpiry = null;
            SetSlotStatus(slotStatus);
            await _keyValueStorageService.LocalRemoveAsync(SaleEventSessionKey);
            await _keyValueStorageService.LocalRemoveAsync(SaleEventSessionExpiryKey);
        }

        private void SetSlotStatus(SaleEventSlotStatus slotStatus)
        {
            if (CurrentSaleEventSlotStatus != slotStatus)
            {
                CurrentSaleEventSlotStatus = slotStatus;
                _messengerHub.PublishAsync(new SaleEventStatusChangedMessage(this));
            }
        }
    }
}
