/*
 * Xamarin.Forms content view whose layout is loaded from its XAML by InitializeComponent.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.BannerAccordion
{
    public partial class BannerAccordionView : ContentView
    {
        public BannerAccordionView()
        {
            InitializeComponent();
        }
    }
};
