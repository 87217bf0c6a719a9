/*
 * Backs the colour selector for a product. SetProductColors must be called first: it stores the
 * base item number and title used in analytics labels, builds the translated description, fills
 * each option's accessibility label and then exposes the list. Appearing and disappearing each
 * send an analytics event. Choosing an option sends a colour-select event and then announces the
 * chosen item through the messenger service.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels.Interfaces;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.ViewModels.ProductColorSelector
{
    public class ProductColorSelectorViewModel : BaseViewModel
    {
        const string AnalyticsCategoryColorSelect = "PLP Colour Select";
        const string AnalyticsActionOpenColorSelect = "Open";
        const string AnalyticsActionCloseColorSelect = "Close";
        /// <summary>
        /// Filled with an item number and the product title for every analytics label this view
        /// model sends.
        /// </summary>
        const string AnalyticsLabel = "ItemNumber: {0}, ItemDesc: {1}";

        string _description = string.Empty;
        IList<ProductColorSelectListItem> _productColors = new List<ProductColorSelectListItem>();

        readonly IProductColorSelectorMessengerService _productColorSelectorMessengerService;
        readonly IAnalyticsService _analyticsProvider;
        readonly IProductColorSelectorAccessibilityService _productColorSelectorAccessibilityService;
        readonly ITranslationProvider _translationProvider;

        string _baseItemNumber = string.Empty;
        string _productTitle = string.Empty;

        public string Title => _translationProvider.Translate("Choose Colour");

        public string Description
        {
            get => _description;
            private set
            {
                _description = value;
                SetValue(ref _description, value, nameof(Description));
            }
        }

        public IList<ProductColorSelectListItem> ProductColors
        {
            get => _productColors;
            private set => SetValue(ref _productColors, value, nameof(ProductColors));
        }

        public ProductColorSelectorViewModel(
            IProductColorSelectorMessengerService productColorSelectorMessengerService,
            IAnalyticsService analyticsProvider,
            IProductColorSelectorAccessibilityService productColorSelectorAccessibilityService,
            ITranslationProvider translationProvider)
        {
            _productColorSelectorMessengerService = productColorSelectorMessengerService;
            _analyticsProvider = analyticsProvider;
            _productColorSelectorAccessibilityService = productColorSelectorAccessibilityService;
            _translationProvider = translationProvider;
        }

        /// <summary>
        /// Translated on every read. The translation must keep {0} for the colour count and {1} for
        /// the title, so 3 and "Ankle Boot" give "3 colours of Ankle Boot" before translation.
        /// </summary>
        private string _descriptionFormat => _translationProvider.Translate("{0} colours of {1}");

        /// <summary>
        /// A new Command is created on every read of this property.
        /// </summary>
        public ICommand GoToProductDetails => new Command<string>((itemNumber) => DoGoToProductDetails(itemNumber));

        public void OnAppearing()
        {
            // Before SetProductColors runs, both values are empty, so the label reads "ItemNumber:
            // , ItemDesc: ".
            _analyticsProvider.SendEventToFirebase(AnalyticsCategoryColorSelect, AnalyticsActionOpenColorSelect,
               string.Format(AnalyticsLabel, _baseItemNumber, _productTitle));
        }

        public void OnDisappearing()
        {
            _analyticsProvider.SendEventToFirebase(AnalyticsCategoryColorSelect, AnalyticsActionCloseColorSelect,
                string.Format(AnalyticsLabel, _baseItemNumber, _productTitle));
        }

        public void SetProductColors(string baseItemNumber, string productTitle, IList<ProductColorSelectListItem> productColors)
        {
            _baseItemNumber = baseItemNumber;
            _productTitle = productTitle;
            // productColors must not be null, because its Count fills the {0} placeholder.
            Description = string.Format(_descriptionFormat, productColors.Count, productTitle);
            
            // Pre-calculate accessibility labels
            _productColorSelectorAccessibilityService.UpdateAccessibilityLabels(productColors);

            // Labels are written before the list is assigned, so the view sees complete items when
            // ProductColors changes.
            ProductColors = productColors;
        }

        void DoGoToProductDetails(string itemNumber)
        {
            // Single throws when no option, or more than one option, has this item number. Item
            // numbers in the list must therefore be unique, and the command parameter must match
            // one of them.
            var color = ProductColors.Single(p => p.ItemNumber == itemNumber);

            // The colour name is sent as the analytics action, and the option's own item number
            // replaces the base item number in the label.
            _analyticsProvider.SendEventToFirebase(AnalyticsCategoryColorSelect, color.Color,
               string.Format(AnalyticsLabel, color.ItemNumber, _productTitle));

            _productColorSelectorMessengerService.ProductSelected(itemNumber);
        }
    }
}
