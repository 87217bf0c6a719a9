/*
 * Builds a spoken label for each color popup option by joining its color name, its formatted
 * current price and a translated selected or not-selected phrase, then writes the label back onto
 * each option in place.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.ColorPopup
{
    public class ColorPopupAccessibilityService : IColorPopupAccessibilityService
    {
        private readonly IPriceFormatter _priceFormatter;
        private readonly ITranslationProvider _translationProvider;

        public ColorPopupAccessibilityService(IPriceFormatter priceFormatter, ITranslationProvider translationProvider)
        {
            _priceFormatter = priceFormatter;
            _translationProvider = translationProvider;
        }

        public void UpdateAccessibilityLabels(IEnumerable<ColorPopupOption> colors)
        {
            foreach (var color in colors)
            {
                // A null CurrentPrice goes to the formatter as an empty string, so the label
                // always has three comma-separated parts.
                color.AccessibilityLabel = $"{color.Color}, {_priceFormatter.FormatPrice(color.CurrentPrice ?? string.Empty, false)}, {GetIsSelectedText(color.IsSelected)}";
            }
        }

        private string GetIsSelectedText(bool isSelected)
        {
            // The English phrase is the input to Translate, so changing its wording changes what
            // the provider is asked to translate.
            var defaultText = isSelected ? "Is selected" : "Is not selected";
            return _translationProvider.Translate(defaultText);
        }
    }
}
