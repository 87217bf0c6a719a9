using AlmeTix.Shared.ColorPopup;
using Xamarin.Forms;

namespace NorvaVio.Shared.ColorPopup
{
    /// <summary>
    /// Picks the colour popup's row for each option: the offer row for a branded markdown colour,
    /// the sale row, with its was and now prices, for a colour that has a was price, and the plain
    /// row otherwise.
    /// </summary>
    public class ColorPopupDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ColorTemplate { get; set; }

        public DataTemplate SaleColorTemplate { get; set; }

        public DataTemplate BrandedMarkdownColorTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
            => item is ColorPopupOption { IsBrandedMarkdownItem: true } ? BrandedMarkdownColorTemplate
                : string.IsNullOrEmpty((item as ColorPopupOption)?.WasPrice) ? ColorTemplate : SaleColorTemplate;
    }
}
