using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using AlmeTix.Shared.CmsContent.Module;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    /// <summary>
    /// A multi-teaser module as its view binds it: margins, spacings and column settings read
    /// from the module, its items, and what a tap on an item does.
    /// </summary>
    public class MultiTeaserViewModel : ICmsStorefrontViewModel
    {
        public MultiTeaserViewModel(CmsMultiTeaserModule module, ICommand itemTappedCommand)
        {
            var spacing = ParseDouble(module.Padding);
            Margin = ParseThickness(module.Margin);
            Padding = new Thickness(0);
            // A gutter below zero means "not set": the module's spacing is used.
            HorizontalSpacing = module.GutterPadding >= 0 ? module.GutterPadding : spacing;
            VerticalSpacing = module.GutterPaddingStacked >= 0 ? module.GutterPaddingStacked : spacing;
            TeaserCount = module.TeaserCount;
            StackColumns = module.StackColumns;
            VariableWidthValue = module.VariableWidthValue;
            CollectionTitle = module.CollectionTitle;
            Items = module.Items;
            ItemTappedCommand = itemTappedCommand;
        }

        public Thickness Margin { get; }
        public Thickness Padding { get; }
        public double HorizontalSpacing { get; }
        public double VerticalSpacing { get; }
        public int TeaserCount { get; }
        public int StackColumns { get; }
        public string VariableWidthValue { get; }
        public string CollectionTitle { get; }
        public IReadOnlyList<CmsModuleItem> Items { get; }
        public ICommand ItemTappedCommand { get; }

        /// <summary>
        /// "16,0" as left/right 16, top/bottom 0, as XAML reads a thickness.
        /// </summary>
        private static Thickness ParseThickness(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return new Thickness(0);
            }

            return (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value);
        }

        private static double ParseDouble(string value)
        {
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : 0d;
        }
    }
}
