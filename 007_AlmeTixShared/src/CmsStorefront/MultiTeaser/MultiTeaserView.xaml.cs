using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AlmeTix.Shared.Services;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    public partial class MultiTeaserView : ContentView
    {
        public MultiTeaserView()
        {
            // Loads the XAML-declared layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
