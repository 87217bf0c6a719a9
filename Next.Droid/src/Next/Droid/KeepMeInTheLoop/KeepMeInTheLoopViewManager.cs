/*
 * Opens and closes the notification summary and detail pages for a FragmentActivity that is
 * supplied through Init. Until Init is called, the display methods do nothing, because every step
 * is guarded on the stored activity. Pages are built through the service provider and pushed on
 * the UI thread via the start activity's Navigate. Closing depends on the AndroidTabBar feature:
 * with it, the manager either publishes a home message or goes back, and without it the manager
 * pops the back stack.
 */
using System;
using System.Threading.Tasks;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Fragments.InAppMessages;
using TinyMessenger;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.KeepMeInTheLoop;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.KeepMeInTheLoop
{
    public class KeepMeInTheLoopViewManager : IKeepMeInTheLoopViewManager
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly IFeatureService _featureService;
        private readonly ITinyMessengerHub _messengerHub;

        private FragmentActivity _activity;

        public KeepMeInTheLoopViewManager(IServiceProvider serviceProvider, IFeatureService featureService, ITinyMessengerHub messengerHub)
        {
            _serviceProvider = serviceProvider;
            _featureService = featureService;
            _messengerHub = messengerHub;
        }

        /// <summary>
        /// Must be called before any display or dismiss call; the activity is kept until Init is
        /// called again.
        /// </summary>
        public void Init(FragmentActivity activity)
        {
            _activity = activity;
        }

        public void DisplayNotificationSummaryPage()
        {
            _activity?.RunOnUiThread(() =>
            {
                // Built through the service provider so its constructor dependencies are injected;
                // nothing is shown if the activity is not a StartBaseActivity.
                KeepMeInTheLoopSummaryPageFragment destination = _serviceProvider.Construct<KeepMeInTheLoopSummaryPageFragment>();
                (_activity as StartBaseActivity)?.Navigate(destination, true, false, "KeepMeInTheLoopSummaryPageFragment", false,
                    ValvaVexTab.Home);
            });
        }

        public void DisplayNotificationDetailPage()
        {
            _activity?.RunOnUiThread(() =>
            {
                KeepMeInTheLoopNotificationPageFragment destination = _serviceProvider.Construct<KeepMeInTheLoopNotificationPageFragment>();
                (_activity as StartBaseActivity)?.Navigate(destination, true, false, nameof(KeepMeInTheLoopNotificationPageFragment), false,
                    ValvaVexTab.Home);
            });
        }

        public Task DismissNotificationPagesAsync()
        {
            // With the tab bar, the result depends on the home tab's child fragments: if none is
            // tagged "app_inbox", a HomeMessage is published; otherwise one back press returns
            // toward the inbox.
            if (_featureService.IsFeatureActive("AndroidTabBar"))
            {
                if (_activity is StartTabbedActivity startTabbedActivity)
                {
                    FragmentManager homeFragmentManager = _activity?.SupportFragmentManager.FindFragmentById(startTabbedActivity.HomeFragmentId)?.ChildFragmentManager;
                    
                    if (homeFragmentManager?.FindFragmentByTag("app_inbox") == null)
                    {
                        _messengerHub.Publish(new HomeMessage());
                    }
                    else
                    {
                        _activity?.OnBackPressed();
                    }
                }
            }
            else
            {
                // Without the tab bar, popping to the first back stack entry inclusively clears
                // the whole stack.
                FragmentManager.IBackStackEntry fragmentManager = _activity?.SupportFragmentManager.GetBackStackEntryAt(0);
             
                if (fragmentManager != null)
                {
                    _activity.SupportFragmentManager.PopBackStack(fragmentManager.Id, FragmentManager.PopBackStackInclusive);
                }
            }

            // All work is done synchronously, so the returned task has already completed.
            return Task.CompletedTask;
        }

        public void NavigateBack()
        {
            // The task is discarded because it is always already complete.
            _ = DismissNotificationPagesAsync();
        }
    }
}
