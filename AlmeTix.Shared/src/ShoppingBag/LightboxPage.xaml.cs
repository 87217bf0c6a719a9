/*
 * Page whose only setup is loading its build-compiled XAML layout in the constructor.
 */
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.ShoppingBag
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

	public partial class LightboxPage : ContentPage
	{
		public LightboxPage ()
		{
			// Builds the XAML-declared elements; code touching them must come after this call.
			InitializeComponent ();
		}
	}
}
