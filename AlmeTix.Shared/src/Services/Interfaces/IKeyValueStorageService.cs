/*
 * Declares two async key-value stores, one local and one per user account, each with insert, get,
 * remove and flush. Each getter takes a second T argument, which the local store names
 * defaultValue.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IKeyValueStorageService
    {
        Task LocalInsertAsync<T>(string key, T value);

        Task<T> LocalGetAsync<T>(string key, T defaultValue);

        Task LocalRemoveAsync(string key);
        
        Task LocalFlushAsync();

        Task UserAccountInsertAsync<T>(string key, T value);

        Task<T> UserAccountGetAsync<T>(string key, T value);

        Task UserAccountRemoveAsync(string key);

        Task UserAccountFlushAsync();
    }
}
