// Stands in for Akavache (namespace Akavache): BlobCache.LocalMachine and BlobCache.UserAccount as
// key/value blob caches kept in memory for the life of the process, with the object helpers the app
// calls (objects stored as Newtonsoft.Json). Each operation runs at once, whether or not the returned
// observable is subscribed; a read's value (or KeyNotFoundException, for an absent or expired key)
// comes on the task pool once the read has taken its moment (ReadMilliseconds), as the device's caches
// deliver it, so an await of a read never goes on in the caller's own turn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Akavache
{
    public interface IBlobCache
    {
        IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null);
        IObservable<byte[]> Get(string key);
        IObservable<IEnumerable<string>> GetAllKeys();
        IObservable<Unit> Invalidate(string key);
        IObservable<Unit> InvalidateAll();
        IObservable<Unit> Flush();
    }

    public class InMemoryBlobCache : IBlobCache
    {
        private const int ReadMilliseconds = 1;
        private readonly object _padlock = new object();
        private readonly Dictionary<string, (byte[] Data, DateTimeOffset? Expiration)> _entries = new Dictionary<string, (byte[], DateTimeOffset?)>();

        public IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (_padlock)
                _entries[key] = (data, absoluteExpiration);
            return Observable.Return(Unit.Default);
        }

        public IObservable<byte[]> Get(string key)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (_padlock)
            {
                if (_entries.TryGetValue(key, out var entry))
                {
                    if (!IsExpired(entry.Expiration))
                        return Read(Observable.Return(entry.Data));
                    _entries.Remove(key);
                }
            }
            return Read(Observable.Throw<byte[]>(new KeyNotFoundException($"The given key '{key}' was not present in the cache.")));
        }

        private static IObservable<byte[]> Read(IObservable<byte[]> result) =>
            Observable.Timer(TimeSpan.FromMilliseconds(ReadMilliseconds), TaskPoolScheduler.Default).SelectMany(_ => result);

        public IObservable<IEnumerable<string>> GetAllKeys()
        {
            lock (_padlock)
                return Observable.Return<IEnumerable<string>>(_entries.Where(e => !IsExpired(e.Value.Expiration)).Select(e => e.Key).ToList());
        }

        public IObservable<Unit> Invalidate(string key)
        {
            lock (_padlock)
                _entries.Remove(key);
            return Observable.Return(Unit.Default);
        }

        public IObservable<Unit> InvalidateAll()
        {
            lock (_padlock)
                _entries.Clear();
            return Observable.Return(Unit.Default);
        }

        // Entries are kept in memory, so there is nothing pending to write.
        public IObservable<Unit> Flush() => Observable.Return(Unit.Default);

        private static bool IsExpired(DateTimeOffset? expiration) => expiration.HasValue && expiration.Value <= DateTimeOffset.Now;
    }

    public static class BlobCache
    {
        public static IBlobCache LocalMachine { get; } = new InMemoryBlobCache();

        public static IBlobCache UserAccount { get; } = new InMemoryBlobCache();
    }

    public static class JsonSerializationMixin
    {
        public static IObservable<Unit> InsertObject<T>(this IBlobCache blobCache, string key, T value, DateTimeOffset? absoluteExpiration = null)
            => blobCache.Insert(key, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)), absoluteExpiration);

        public static IObservable<T> GetObject<T>(this IBlobCache blobCache, string key)
            => blobCache.Get(key).Select(data => JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data)));

        // A cached value is returned as is; otherwise fetchFunc runs and its result is stored before it is returned.
        public static IObservable<T> GetOrFetchObject<T>(this IBlobCache blobCache, string key, Func<Task<T>> fetchFunc, DateTimeOffset? absoluteExpiration = null)
            => blobCache.GetObject<T>(key).Catch<T, KeyNotFoundException>(_ =>
                Observable.FromAsync(fetchFunc).SelectMany(value => blobCache.InsertObject(key, value, absoluteExpiration).Select(__ => value)));
    }
}
