using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MultiTeaserView : ContentView
	{
	}
}
