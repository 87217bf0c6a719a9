/*
 * Supplies the home category bar's three titles, each translated once in the constructor through
 * the given ITranslationProvider and held in get-only properties, so they are not updated later.
 */
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels;

namespace TelmeZo.ViewModels
{
    public class HomeCategoryBarViewModel : AlmeTix.Shared.ViewModels.BaseViewModel
    {
        public string CountrySelectorTitle { get; }
        public string MyAccountTitle { get; }
        public string StoreLocatorTitle { get; }

        public HomeCategoryBarViewModel(ITranslationProvider translationProvider)
        {
            CountrySelectorTitle = translationProvider.Translate("Country");
            MyAccountTitle = translationProvider.Translate("My Account");
            StoreLocatorTitle = translationProvider.Translate("Store Locator");

        }

    }
}
