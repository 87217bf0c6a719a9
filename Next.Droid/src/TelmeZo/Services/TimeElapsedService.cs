using System;
using System.Threading.Tasks;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    /// <summary>
    /// Timestamps kept in local storage under their keys. With no timestamp stored, the time counts
    /// as elapsed but nothing counts as expired.
    /// </summary>
    public class TimeElapsedService : ITimeElapsedService
    {
        private readonly IKeyValueStorageService _keyValueStorageService;
        private readonly IDateTimeProvider _dateTimeProvider;

        public TimeElapsedService(IKeyValueStorageService keyValueStorageService, IDateTimeProvider dateTimeProvider)
        {
            _keyValueStorageService = keyValueStorageService;
            _dateTimeProvider = dateTimeProvider;
        }

        public async Task<bool> HasElapsedAsync(string keyName, TimeSpan delay)
        {
            var timestamp = await GetTimestampAsync(keyName);
            return timestamp == null || _dateTimeProvider.Now - timestamp.Value >= delay;
        }

        public async Task<bool> HasExpiredAsync(string keyName, TimeSpan delay)
        {
            var timestamp = await GetTimestampAsync(keyName);
            return timestamp != null && _dateTimeProvider.Now - timestamp.Value >= delay;
        }

        public Task SetTimestampAsync(string keyName) => _keyValueStorageService.LocalInsertAsync<DateTime?>(keyName, _dateTimeProvider.Now);

        public Task ResetTimestampAsync(string keyName) => _keyValueStorageService.LocalRemoveAsync(keyName);

        private Task<DateTime?> GetTimestampAsync(string keyName) =>
            string.IsNullOrEmpty(keyName) ? Task.FromResult<DateTime?>(null) : _keyValueStorageService.LocalGetAsync<DateTime?>(keyName, null);
    }
}
