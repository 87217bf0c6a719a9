/*
 * Declares the navigation provider contract for subclasses, which supply both Navigate overloads
 * taking string-valued data. ProcessNavData converts object-valued data into that form: string
 * values are kept as they are and every other value is serialized to JSON with Newtonsoft.Json.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.Providers
{
    public abstract class BaseNavigationProvider : INavigationProvider
    {
        public abstract void Navigate<TViewModel>(IDictionary<string, string> navData) where TViewModel : class, ViewModels.Interfaces.IBaseViewModel;

        public IDictionary<string, string> ProcessNavData(IDictionary<string, object> navData)
        {
            // A null dictionary is treated as empty, so the result is an empty dictionary rather
            // than null.
            navData = navData ?? new Dictionary<string, object>();

            return navData.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.GetType() == typeof(string) ? (string)kvp.Value : JsonConvert.SerializeObject(kvp.Value));
        }

        public abstract void Navigate(Type viewModelType, IDictionary<string, string> navData = null);
    }
}
