using AlmeTix.Shared.Pages.InAppMessages;

namespace AlmeTix.Shared.KeepMeInTheLoop;

public partial class KeepMeInTheLoopOnboardingPage : BaseInAppMessagePage
{
    public KeepMeInTheLoopOnboardingPage()
    {
        this.InitializeComponent();
    }
}
