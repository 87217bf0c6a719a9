using System.Threading.Tasks;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    /// <summary>
    /// The cookie notice shows until the customer dismisses it once; the dismissal is kept in local
    /// storage.
    /// </summary>
    public class CookieMessageService : ICookieMessageService
    {
        private const string CookieMessageDismissedKey = "CookieMessageDismissed";
        private readonly IKeyValueStorageService _keyValueStorageService;

        public CookieMessageService(IKeyValueStorageService keyValueStorageService)
        {
            _keyValueStorageService = keyValueStorageService;
        }

        public Task DidDismissCookieMessageAsync() => _keyValueStorageService.LocalInsertAsync(CookieMessageDismissedKey, true);

        public async Task<bool> ShouldDisplayCookieMessageAsync() =>
            !await _keyValueStorageService.LocalGetAsync(CookieMessageDismissedKey, false);
    }
}
