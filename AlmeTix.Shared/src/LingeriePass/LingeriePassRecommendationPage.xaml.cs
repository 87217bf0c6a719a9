using AlmeTix.Shared.Pages;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.LingeriePass
{
    /// <summary>
    /// The lingerie pass recommendations: the shopper's details, a product row per chosen style
    /// and the other styles as pills.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LingeriePassRecommendationPage : BaseContentPage<LingeriePassRecommendationViewModel>
    {
        public LingeriePassRecommendationPage()
        {
            InitializeComponent();
        }
    }
}
