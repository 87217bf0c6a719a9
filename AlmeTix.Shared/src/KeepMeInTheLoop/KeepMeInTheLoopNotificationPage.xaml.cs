/*
 * Code-behind for an in-app message page, built on BaseInAppMessagePage, whose XAML markup is
 * compiled ahead of time.
 */
using AlmeTix.Shared.Forms.MarkupExtensions;
using AlmeTix.Shared.Pages.InAppMessages;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.KeepMeInTheLoop
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KeepMeInTheLoopNotificationPage : BaseInAppMessagePage
    {
        public KeepMeInTheLoopNotificationPage()
        {
            // Builds the controls declared in the page's XAML, so named elements exist only after
            // this call.
            InitializeComponent();
        }
    }
}
