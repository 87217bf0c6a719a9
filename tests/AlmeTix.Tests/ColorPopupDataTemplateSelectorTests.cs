using AlmeTix.Shared.ColorPopup;
using NorvaVio.Shared.ColorPopup;
using Xamarin.Forms;
using Xunit;

namespace AlmeTix.Tests
{
    public class ColorPopupDataTemplateSelectorTests
    {
        [Fact]
        public void ABrandedMarkdownColourGetsTheOfferRowAndAWasPriceTheSaleRow()
        {
            var selector = new ColorPopupDataTemplateSelector { ColorTemplate = new DataTemplate(typeof(Label)), SaleColorTemplate = new DataTemplate(typeof(Label)), BrandedMarkdownColorTemplate = new DataTemplate(typeof(Label)) };

            Assert.Same(selector.BrandedMarkdownColorTemplate, selector.SelectTemplate(new ColorPopupOption { IsBrandedMarkdownItem = true, WasPrice = "10" }, null));
            Assert.Same(selector.SaleColorTemplate, selector.SelectTemplate(new ColorPopupOption { WasPrice = "10" }, null));
            Assert.Same(selector.ColorTemplate, selector.SelectTemplate(new ColorPopupOption { WasPrice = string.Empty }, null));
        }
    }
}
