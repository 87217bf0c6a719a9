using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    /// <summary>
    /// Key-value storage on Akavache's caches: "Local" values in the device cache, "UserAccount"
    /// values in the user account cache. A missing or unreadable value reads as the default given.
    /// </summary>
    public class AkavacheKeyValueStorageService : IKeyValueStorageService
    {
        public async Task LocalInsertAsync<T>(string key, T value) => await BlobCache.LocalMachine.InsertObject(key, value);

        public async Task<T> LocalGetAsync<T>(string key, T defaultValue) =>
            await BlobCache.LocalMachine.GetObject<T>(key).Catch(Observable.Return(defaultValue));

        public async Task LocalRemoveAsync(string key) => await BlobCache.LocalMachine.Invalidate(key);

        public async Task LocalFlushAsync() => await BlobCache.LocalMachine.Flush();

        public async Task UserAccountInsertAsync<T>(string key, T value) => await BlobCache.UserAccount.InsertObject(key, value);

        public async Task<T> UserAccountGetAsync<T>(string key, T value) =>
            await BlobCache.UserAccount.GetObject<T>(key).Catch(Observable.Return(value));

        public async Task UserAccountRemoveAsync(string key) => await BlobCache.UserAccount.Invalidate(key);

        public async Task UserAccountFlushAsync() => await BlobCache.UserAccount.Flush();
    }
}
