using Xamarin.Forms;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.Evouchers
{
    public partial class EvoucherDesignSelectorPage : ContentPage
    {
        public EvoucherDesignSelectorPage(ITranslationProvider translationProvider, IAppValueProvider valueProvider)
        {
            InitializeComponent();

            // Same button text rule as the details selector.
            ConfirmButton.Text = translationProvider.Translate(valueProvider.EvoucherAddToBagOnOptionSelections ? "Add To Bag" : "Continue");
        }
    }
}
