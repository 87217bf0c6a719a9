namespace TelmeZo.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Akavache;
    using Microsoft.Extensions.DependencyInjection;
    using AlmeTix.Shared;
    using AlmeTix.Shared.Providers;
    using AlmeTix.Shared.Services.Interfaces;
    using AlmeTix.Shared.ViewModels.Interfaces;
    using System.IO;
    using System.Net.Http;

    public class BaseViewModel : IBaseViewModel, INotifyPropertyChanged
    {
        private readonly List<KeyValuePair<string, List<Action>>> propertyWatchers = new List<KeyValuePair<string, List<Action>>>();
        private readonly object propertyWatchersLock = new object();
            public List<string> defaultSupportedAdPositions = new List<string>();
        public virtual List<string> SupportedAdPositions => defaultSupportedAdPositions;

        public string CurrentAdLoadPosition { get; set; }

        public string ScreenName { get; set; }

        public string PixelScreenName { get; set; }

        private bool isBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Falls back to an empty string when there is no app config or no ad unit id for
        /// ScreenName.
        /// </summary>
        public virtual string GoogleAdUnitId => Ioc.Default.GetRequiredService<IClientSession>()?.AppConfig?.GetGoogleAdUnitID(ScreenName) ?? string.Empty;

        public bool IsBusy
        {
            get => isBusy;
            set
            {
                // This raises even when the value has not changed.
                RaiseAndUpdate(ref isBusy, value);
                // IsNotBusy has no field of its own, so it must be raised whenever IsBusy changes.
                Raise(nameof(IsNotBusy));
            }
        }
        public bool IsNotBusy => !IsBusy;

        IEssentials _essentials;

        /// <summary>
        /// Base implementation for raising events and setting values
        /// </summary>
        /// <param name="field">Field.</param>
        /// <param name="value">Value.</param>
        /// <param name="propertyName">Property name.</param>
        protected void RaiseAndUpdate<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            Raise(propertyName);
        }

        // this is the equivalent of OnPropertyChanged but for specific properties. this should be
        // raised each time a property is changed so that property watchers can get alerted of changes.
        protected void Raise(string propertyName)
        {
            // PropertyChanged is skipped for a null or empty name, but watchers registered under
            // that same name still run.
            if (!string.IsNullOrEmpty(propertyName))
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // any observers? i.e. MVVM properties with lambda statements attached? get those and run them
            Action[] actions = null;
            lock (propertyWatchersLock)
            {
                var matchingWatchers = propertyWatchers.FirstOrDefault(pw => pw.Key == propertyName);
                // A default KeyValuePair has a null key and a null list, so it only ever means no
                // entry matched.
                if (matchingWatchers.Equals(default(KeyValuePair<string, List<Action>>)))  // no haz match
                    return;

                // Copy the actions while holding the lock and run them after releasing it, so an
                // action can call WatchProperty or UnwatchProperty without changing the list while
                // it is being looped over.
                actions = matchingWatchers.Value.ToArray();
            }

            // An entry stays in the list after UnwatchProperty empties it, so an empty array is
            // normal here.
            if (actions == null || actions.Length == 0)
                return;

            foreach (var a in actions)
                a();
        }

        // any viewmodel can op to watch on a specific property for changes. used mainly for injections
        // where values might need to change. this combined with the bindings the xaml created will
        // mean any subscriber to the vm's propertychanged will get this action triggered. we define
        // what that action is, outside the vm
        public void WatchProperty(string propertyName, Action action)
        {
            // Keeps one entry per property name. Adding the same action twice makes it run twice
            // on each raise.
            lock (propertyWatchersLock)
            {
                // no property from our lis tmatches so make one
                if (propertyWatchers.All(pw => pw.Key != propertyName))
                    propertyWatchers.Add(new KeyValuePair<string, List<Action>>(propertyName, new List<Action>()));

                var s = propertyWatchers.First(pw => pw.Key == propertyName);
                s.Value.Add(action);
            }
        }

        //we should call this before navigating to another page from this page
        public void UnwatchProperty(string propertyName, Action action)
        {
            lock (propertyWatchersLock)
            {
                if (propertyWatchers.Any(kvp => kvp.Key == propertyName))
                {
                    var a = propertyWatchers.First(a => a.Key == propertyName);
                    // Delegate equality needs the same method and target, so a fresh lambda with a
                    // new closure does not remove an earlier one. Every copy of a matching action
                    // is removed.
                    a.Value.RemoveAll(a => action == a);
                }
            }
        }

        public void ClearWatchers()
        {
            lock (propertyWatchersLock)
            {
                // Removes the actions for every property, not just those added by this page.
                propertyWatchers.Clear();
            }
        }

        public virtual Task InitAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Prepares the item for recycle.
        /// </summary>
        /// <returns>The for recycle.</returns>
        public virtual Task PrepareForRecycle()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Prepares the item for reuse.
        /// </summary>
        /// <returns>The for re use.</returns>
        public virtual Task PrepareForReUse()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Download the specified url and build a stream to it for use.
        /// </summary>
        /// <returns>The data async.</returns>
        /// <param name="url">URL.</param>

        [Obsolete("Use IApiRequestHandler")]
        protected Task<Stream> DownloadDataAsync(string url)
        {
            var httpClient = new HttpClient();
            return httpClient.GetStreamAsync(url);
        }

        #region Storage of Secure Data

        /// <summary>
        /// Caches the value.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="value">Value.</param>
        /// <param name="propertyName">Property name.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        [Obsolete("Use IKeyValueStorageService")]
        protected async Task CacheValue<T>(T value, string propertyName)
        {
            // The key uses the runtime type's short name, e.g. "CartViewModel-Total", so each
            // subclass gets its own keys and classes with the same name in different namespaces
            // share them.
            var key = GetType().Name + "-" + propertyName;
            await CacheValueForUniqueKey(value, key);
        }


        /// <summary>
        /// Gets from cache.
        /// </summary>
        /// <returns>The from cache.</returns>
        /// <param name="propertyName">Property name.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        [Obsolete("Use IKeyValueStorageService")]
        protected async Task<T> GetFromCache<T>(string propertyName)
        {
            var key = GetType().Name + "-" + propertyName;
            return await GetFromCacheForUniqueKey<T>(key);
        }

        /// <summary>
        /// Caches the value for unique key.
        /// </summary>
        /// <returns>The value for unique key.</returns>
        /// <param name="value">Value.</param>
        /// <param name="propertyName">Property name.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        [Obsolete("Use IKeyValueStorageService")]
        protected async Task CacheValueForUniqueKey<T>(T value, string propertyName)
        {
            Console.WriteLine("Setting object with id " + propertyName);
            await BlobCache.LocalMachine.InsertObject<T>(propertyName, value);
        }


        /// <summary>
        /// Gets from cache for unique key.
        /// </summary>
        /// <returns>The from cache for unique key.</returns>
        /// <param name="propertyName">Property name.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        [Obsolete("Use IKeyValueStorageService")]
        protected async Task<T> GetFromCacheForUniqueKey<T>(string propertyName)
        {
            T val = default(T);

            Console.WriteLine("Getting object with id " + propertyName);
            // A key that was never stored fails inside the Akavache call rather than returning
            // default(T).
            val = await BlobCache.LocalMachine.GetObject<T>(propertyName);
            return val;
        }

        #endregion

        // This will iterate over the available ad positions then return null when all are done
        // next iteration will start over and go through the list, this lets us do progressive
        // loading of all our ad positions.
        public string GetNextAdLoadPosition()
        {
            // first one in the list
            if (CurrentAdLoadPosition.IsNullOrEmpty())
            {
                if (SupportedAdPositions?.Count > 0)
                    CurrentAdLoadPosition = SupportedAdPositions.FirstOrDefault();
            }
            else // get the next one in the list
            {
                if (SupportedAdPositions?.Count > 0)
                    CurrentAdLoadPosition = SupportedAdPositions.ElementAtOrDefault(SupportedAdPositions.IndexOf(CurrentAdLoadPosition) + 1);
            }

            return CurrentAdLoadPosition;
        }

        /// <summary>
        /// Init the specified navData. Not implemented since we use IOC for navData and avoid
        /// a static context in navigation service. This way we dont have static refs to things
        /// and we dont have memory leaks.
        /// </summary>
        /// <param name="navData">Nav data.</param>
        [Obsolete("Avoid navData based navigation")]
        public virtual void Init(IDictionary<string, string> navData)
        {
        }

        /// <summary>
        /// Turns navigation values into the strings Init receives: each value as JSON, null as
        /// null.
        /// </summary>
        protected static IDictionary<string, string> PrepareNavData(IDictionary<string, object> values) =>
            values.ToDictionary(v => v.Key, v => v.Value == null ? null : Newtonsoft.Json.JsonConvert.SerializeObject(v.Value));

        /// <summary>
        /// Reads back a value PrepareNavData stored. A missing or null value throws when required,
        /// and gives default(T) otherwise.
        /// </summary>
        protected static T GetNavValue<T>(IDictionary<string, string> navData, string key, bool required = true)
        {
            if (navData == null || !navData.TryGetValue(key, out var json) || json == null)
            {
                return required ? throw new KeyNotFoundException(key) : default(T);
            }

            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }

        public void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            Raise(propertyName);
        }

        [Obsolete("Use the version that accepts a string")]
        public void OnPropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                return;
            }

            // Only a plain member access such as () => Name yields a name. Any other expression
            // passes null to Raise.
            var propertyName = propertyExpression.Body is System.Linq.Expressions.MemberExpression body
                ? body.Member.Name
                : null;

            Raise(propertyName);
        }

        [Obsolete("Raise for specific properties only")]
        public void RaiseAllPropertiesChanged()
        {
            // Only PropertyChanged is raised here, so actions added through WatchProperty do not
            // run.
            foreach (var propInfo in GetType().GetProperties(System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propInfo.Name));
            }
        }           
            
        [Obsolete("Depend on IEssentials directly")]
        public void RunOnUIThread(Action action)
        {
            // The service is resolved on the first call and reused after that.
            // BeginInvokeOnMainThread queues the action and returns before it has run.
            _essentials ??= Ioc.Default.GetRequiredService<IEssentials>();
            _essentials.BeginInvokeOnMainThread(action);
        }

    }
}
