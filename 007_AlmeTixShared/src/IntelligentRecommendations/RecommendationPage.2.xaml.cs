using Xamarin.Forms;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public partial class RecommendationPage : ContentView
    {
        public RecommendationPage()
        {
            // Tile taps bind to commands on this view's BindingContext.
            InitializeComponent();
        }
    }
}
