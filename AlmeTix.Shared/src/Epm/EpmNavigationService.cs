using System.Threading.Tasks;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Epm
{
    /// <summary>
    /// The mega navigation from the EPM API, loaded once until ResetService.
    /// </summary>
    public class EpmNavigationService : EpmServiceBase, IEpmNavigationService
    {
        private Task<Navigation> _megaNavigation;

        public EpmNavigationService(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider, IAppValueProvider valueProvider, IClientSession clientSession)
            : base(apiRequestHandler, appSettingsProvider, valueProvider, clientSession)
        {
        }

        public async Task<Navigation> GetMegaNavigationAsync()
        {
            var loading = _megaNavigation ??= GetAsync<Navigation>("navigation");
            var navigation = await loading;
            if (navigation == null && _megaNavigation == loading)
            {
                _megaNavigation = null;
            }
            return navigation;
        }

        public override void ResetService()
        {
            _megaNavigation = null;
            base.ResetService();
        }
    }
}
