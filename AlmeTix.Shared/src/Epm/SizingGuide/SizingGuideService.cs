using System.Collections.Concurrent;
using System.Threading.Tasks;
using AlmeTix.Shared.Epm.SizingGuide.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Epm.SizingGuide
{
    /// <summary>
    /// Sizing guides from the EPM API, held per item number until ResetService.
    /// </summary>
    public class SizingGuideService : EpmServiceBase, ISizingGuideService
    {
        private readonly ConcurrentDictionary<string, SizingGuideResult> _results = new ConcurrentDictionary<string, SizingGuideResult>();

        public SizingGuideService(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider, IAppValueProvider valueProvider, IClientSession clientSession)
            : base(apiRequestHandler, appSettingsProvider, valueProvider, clientSession)
        {
        }

        public async Task<SizingGuideResult> GetSizingGuideResultAsync(string itemNumber)
        {
            if (_results.TryGetValue(itemNumber, out var result))
            {
                return result;
            }
            result = await GetAsync<SizingGuideResult>($"sizingguide/{itemNumber}");
            if (result != null)
            {
                _results[itemNumber] = result;
            }
            return result;
        }

        public override void ResetService()
        {
            _results?.Clear();
            base.ResetService();
        }
    }
}
