/*
 * Pairs asynchronous checks on whether the banner, onboarding prompt and settings should show with
 * methods recording a banner dismissal, onboarding dismissal or hard opt-out.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.KeepMeInTheLoop
{
    public interface IKeepMeInTheLoopService
    {
        Task<bool> ShouldDisplayKeepMeInTheLoopBannerAsync();

        Task DidDismissKeepMeInTheLoopBannerAsync(bool userCancelled);

        Task DidDismissOnboardingKeepMeInTheLoopAsync();

        Task<bool> ShouldDisplayOnboardingKeepMeInTheLoopAsync();

        Task DidHardOptOutKeepMeInTheLoopAsync();

        Task<bool> ShouldDisplaySettingsAsync();
    }
}
