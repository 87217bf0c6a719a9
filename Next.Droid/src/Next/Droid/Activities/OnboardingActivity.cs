/*
 * Shows a keep-me-in-the-loop onboarding screen and then hands off to the home activity. OnCreate
 * builds a KeepMeInTheLoopOnboardingViewModel, wraps it in a FormsContainerFragment and adds that
 * fragment to the container. Two paths lead to LaunchHome: the view model's completion callback,
 * and a permission result with request code 11111. LaunchHome picks the home activity from the
 * "AndroidTabBar" feature flag, forwards the "push_attributes" extra and finishes this activity.
 * Every start goes through the StartActivity override, which strips the FromBackground flag on API
 * 26 and later.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using Java.Util;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Fragments.ProductPage;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.KeepMeInTheLoop;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.InAppMessage;
using AlertDialog = Android.App.AlertDialog;
using AndroidApp = Android.App.Application;
using AndroidX.AppCompat.App;
using Android.Content.PM;

namespace Next.Droid.Activities
{
    [Activity(Theme = "@style/OnboardingTheme", NoHistory = true, LaunchMode = LaunchMode.SingleTop)]
    public class OnboardingActivity : AppCompatActivity
    {
        /// <summary>
        /// These services are resolved from Ioc.Default when the activity is constructed; the Lazy
        /// ones are only created on their first Value access.
        /// </summary>
        private readonly IServiceProvider _serviceProvider = Ioc.Default.GetRequiredService<IServiceProvider>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly Lazy<IKeepMeInTheLoopService> _keepMeInTheLoopService = Ioc.Default.GetRequiredService<Lazy<IKeepMeInTheLoopService>>();
        private readonly Lazy<IAnalyticsService> _analyticsService = Ioc.Default.GetRequiredService<Lazy<IAnalyticsService>>();
        private readonly Lazy<IFragmentProvider> _fragmentProvider = Ioc.Default.GetRequiredService<Lazy<IFragmentProvider>>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // With false, content lays out behind the system bars instead of being inset by them.
            WindowCompat.SetDecorFitsSystemWindows(Window, false);

            SetContentView(Resource.Layout.framelayout_container);

            var keepMeInTheLoopOnboardingViewModel = _serviceProvider.Construct<KeepMeInTheLoopOnboardingViewModel>();
            keepMeInTheLoopOnboardingViewModel.OnboardingKeepMeInTheLoopCompleted = () =>
            {
                LaunchHome();
            };
            // The boolean argument is the inverse of the same "AndroidTabBar" flag that LaunchHome
            // checks, so the fragment and the chosen home activity follow one setting.
            var keepMeInTheLoopOnboardingFragment = _serviceProvider.Construct<FormsContainerFragment<KeepMeInTheLoopOnboardingViewModel>>(
                  keepMeInTheLoopOnboardingViewModel,
                  !_featureService.IsFeatureActive("AndroidTabBar", null),
                  _fragmentProvider.Value);
            // CommitNow runs the transaction synchronously, so the fragment is attached before
            // OnCreate returns.
            SupportFragmentManager.BeginTransaction().Add(Resource.Id.container, keepMeInTheLoopOnboardingFragment).CommitNow();
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Any other request code is only passed to the base implementation.
            if (requestCode == 11111)
            {
                // Only the first result is read, which assumes a single permission was requested;
                // an empty result array records no status.
                if(grantResults.Length > 0 && grantResults[0] == Permission.Denied)
                {
                    // The hard opt-out is recorded before the "not_allowed" analytics event.
                    _keepMeInTheLoopService.Value.DidHardOptOutKeepMeInTheLoopAsync();
                    _analyticsService.Value.SendEventToFirebase("push_notification", "push_notification_status", "not_allowed");
                }
                else if (grantResults.Length > 0)
                {
                    _analyticsService.Value.SendEventToFirebase("push_notification", "push_notification_status", "allowed");
                }

                // This runs for request code 11111 whatever the outcome, even when grantResults is
                // empty.
                LaunchHome();
            }
        }

        /// <remarks>
        /// In Android 12 StartActivity and StartActivities method is changed to AndroidX Fragment StartActivity methods. 
        /// When it launch PushNotificationActivity it goes to StartActivity method which causes and application crash for https://issuetracker.google.com/issues/229628167 Android issue.
        /// To solve this issue overridden StartActivity can remove the flags.
        /// We need to overridden StartActivity method to remove the flags.
        /// </remarks>
        /// <param name="intent">Intent intent</param>
        public override void StartActivity(Intent intent)
        {
            // The null check keeps RemoveFlags from being called on a missing intent; the base
            // call still receives the intent unchanged.
            if ((int)Build.VERSION.SdkInt >= ((int)Android.OS.BuildVersionCodes.O) && intent != null)
            {
                intent.RemoveFlags(ActivityFlags.FromBackground);
            }

            base.StartActivity(intent);
        }

        private void LaunchHome()
        {
            // For example, with the flag active the target is StartTabbedActivity, and otherwise
            // StartPhoneActivity.
            var homeActivityType = _featureService.IsFeatureActive("AndroidTabBar", null) ? typeof(StartTabbedActivity) : typeof(StartPhoneActivity);
            var homeActivityIntent = new Intent(AndroidApp.Context, homeActivityType);
            // Intent here is the intent that started this activity; when it has no such extra,
            // null is forwarded.
            var pushAttributesString = Intent.GetStringExtra("push_attributes");
            homeActivityIntent.PutExtra("push_attributes", pushAttributesString);
            // This passes through the overridden StartActivity above, so the flag removal also
            // applies here.
            StartActivity(homeActivityIntent);
            // With NoHistory set as well, onboarding does not stay in the back stack.
            Finish();
        }
    }
}
