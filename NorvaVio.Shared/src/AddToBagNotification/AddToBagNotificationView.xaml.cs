/*
 * Code-behind for a content view whose layout comes from XAML compiled at build time.
 */
using AlmeTix.Shared.AddToBagNotification;
using AlmeTix.Shared.Enumerations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.AddToBagNotification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddToBagNotificationView : ContentView
    {
        public AddToBagNotificationView()
		{
			// Creates the XAML-declared elements, and fields for named elements stay null until it
			// runs.
			InitializeComponent();
		}
	}
}
