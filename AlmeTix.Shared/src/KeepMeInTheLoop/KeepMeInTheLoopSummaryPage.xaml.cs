/*
 * XAML page code-behind deriving from BaseInAppMessagePage that only loads its markup.
 */
using AlmeTix.Shared.Pages.InAppMessages;

namespace AlmeTix.Shared.KeepMeInTheLoop;

public partial class KeepMeInTheLoopSummaryPage : BaseInAppMessagePage
{
    public KeepMeInTheLoopSummaryPage()
    {
        this.InitializeComponent();
    }
}
