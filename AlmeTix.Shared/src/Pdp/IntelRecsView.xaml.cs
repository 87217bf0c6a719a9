/*
 * Code-behind for a view laid out in XAML, whose constructor only loads that markup.
 */
using AlmeTix.Shared.Core;
using AlmeTix.Shared.IntelligentRecommendations;
using AlmeTix.Shared.Services;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace AlmeTix.Shared.Pdp
{
    public partial class IntelRecsView : ContentView
    {
        public IntelRecsView()
        {
            // Builds the elements declared in the paired XAML; without this call the view shows
            // nothing.
            InitializeComponent();
        }
    }
}
