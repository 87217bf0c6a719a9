/*
 * Code-behind for a Xamarin.Forms view whose content is defined in XAML.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
	public partial class KidsShoeSizingGuideBannerView : ContentView
	{
		public KidsShoeSizingGuideBannerView()
		{
			// Builds the XAML-declared content; named elements are unset before this call.
			InitializeComponent();
		}
	}
}
