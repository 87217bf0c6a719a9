using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Services;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    public partial class MultiTeaserView : ContentView
    {
        public MultiTeaserView()
        {
            // The XAML looks both up by key, so they go into Resources before it loads.
            Resources.Add("PercentageValueConverter", new PercentageListValueConverter());
            Resources.Add("TextStackedTemplate", new DataTemplate(CreateItemView));
            // Loads the XAML-declared layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
