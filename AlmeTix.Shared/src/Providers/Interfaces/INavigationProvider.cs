using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.Providers.Interfaces
{
    /// <summary>
    /// Navigates to the page of a view model type, handing it navigation data (see
    /// BaseNavigationProvider).
    /// </summary>
    public interface INavigationProvider
    {
        void Navigate<TViewModel>(IDictionary<string, string> navData) where TViewModel : class, ViewModels.Interfaces.IBaseViewModel;

        void Navigate(Type viewModelType, IDictionary<string, string> navData = null);

        /// <summary>
        /// Turns navigation values into strings: strings as they are, anything else as JSON.
        /// </summary>
        IDictionary<string, string> ProcessNavData(IDictionary<string, object> navData);
    }
}
