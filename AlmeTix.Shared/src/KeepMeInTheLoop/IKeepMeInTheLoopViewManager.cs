/*
 * Moves between the notification pages: shows the summary or detail page, navigates back, or
 * dismisses them asynchronously.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.KeepMeInTheLoop
{
    public interface IKeepMeInTheLoopViewManager
    {
        void DisplayNotificationSummaryPage();
        void DisplayNotificationDetailPage();
        Task DismissNotificationPagesAsync();
        void NavigateBack();
    }
}
