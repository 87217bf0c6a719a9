using System.ComponentModel;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.SaleEvent
{
    /// <summary>
    /// A sale-event service on the base URL the app config names for it. A new app config can
    /// carry another base URL, so the handler is re-pointed whenever AppConfig changes.
    /// </summary>
    public abstract class BaseSaleEventService
    {
        protected readonly IApiRequestHandler _apiRequestHandler;
        protected readonly IClientSession _clientSession;

        protected BaseSaleEventService(IApiRequestHandler apiRequestHandler, IClientSession clientSession)
        {
            _apiRequestHandler = apiRequestHandler;
            _clientSession = clientSession;
            _clientSession.PropertyChanged += ClientSessionPropertyChanged;
            ResetService();
        }

        protected abstract string BaseUrl { get; }

        private void ClientSessionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_clientSession.AppConfig))
            {
                ResetService();
            }
        }

        public virtual void ResetService()
        {
            // An empty or missing URL keeps the handler's previous base address.
            if (!string.IsNullOrEmpty(BaseUrl))
            {
                _apiRequestHandler.Initialize(BaseUrl, null, null);
            }
        }
    }
}
