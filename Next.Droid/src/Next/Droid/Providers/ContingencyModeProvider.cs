/*
 * Adds and removes a contingency fragment on the AppCompat activity currently in the foreground,
 * adding Android fragment handling to a shared contingency provider. It subscribes to activity
 * state changes when constructed, and each resume calls the inherited ShowOrHideIfNeeded so a
 * newly shown activity reflects the current state. Show and hide both run on the main thread, find
 * any existing fragment by its tag, and commit allowing state loss. Dispose removes the
 * subscription.
 */
using System;
using Next.Droid.Activities;
using Next.Droid.Activities.Start;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;
using Xamarin.Essentials;
using AlmeTix.Android.Providers.SupportProviders;
using TinyMessenger;

namespace Next.Droid.Providers
{
    public class ContingencyModeProvider : AlmeTix.Android.Providers.SupportProviders.ContingencyModeProvider, IDisposable
    {
        #region Variables
        /// <summary>
        /// The tag names the back-stack entry and is also how IsViewInHierarchy and HideIfNeeded
        /// find the fragment, so every use must keep the same value.
        /// </summary>
        private const string ContingencyFragmentTag = "ContingencyPhoneFragment";
        private readonly IFragmentProvider _fragmentProvider;
        #endregion

        #region Constructors
        public ContingencyModeProvider(IEssentials essentials, IClientSession clientSession, ITinyMessengerHub messenger, IFragmentProvider fragmentProvider)
            :
            base(essentials, clientSession, messenger)
        {
            _fragmentProvider = fragmentProvider;
            // The static event keeps a reference to this instance until Dispose unsubscribes.
            Xamarin.Essentials.Platform.ActivityStateChanged += Platform_ActivityStateChanged;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Completes at once, so no asynchronous setup is done here.
        /// </summary>
        protected override System.Threading.Tasks.Task AttemptInitAsync()
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }

        private void Platform_ActivityStateChanged(object sender, ActivityStateChangedEventArgs e)
        {
            // Only Resumed is acted on; every other state change is ignored.
            if (e.State == ActivityState.Resumed)
            {
                ShowOrHideIfNeeded();
            }
        }

        private AndroidX.Fragment.App.Fragment CreateFragment(Context context)
        {
            return _fragmentProvider.CreateFragment<ContingencyViewModel>(context);
        }

        #endregion
        /// <summary>
        /// Returns null when the current activity is not an AppCompatActivity or is finishing or
        /// destroyed, because the fragment work below needs SupportFragmentManager on a live
        /// activity.
        /// </summary>
        private static AppCompatActivity GetActivity()
        {
            if (!(Xamarin.Essentials.Platform.CurrentActivity is AppCompatActivity activity))
                return null;

            if ((activity.IsFinishing) || (activity.IsDestroyed))
                return null;

            return activity;
        }
        /// <summary>
        /// Posted to the main thread because fragment transactions must run on the UI thread.
        /// </summary>
        protected override void ShowIfNeeded()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var activity = GetActivity();
                if (activity == null) { return; }
                if (IsViewInHierarchy()) { return; }
                if (activity is SplashActivity)
                {
                    ShowSplashContingency(activity);
                    return;
                }
                // A StartPhoneActivity that cannot show contingency is replaced by SplashActivity,
                // whose own resume triggers another ShowOrHideIfNeeded.
                if (activity is StartPhoneActivity startPhoneActivity && !startPhoneActivity.CanShowContingency)
                {
                    Intent intent = new Intent(Android.App.Application.Context, typeof(SplashActivity));
                    startPhoneActivity.StartActivity(intent);
                    return;
                }
                var fragment = CreateFragment(activity);
                var transaction = activity.SupportFragmentManager.BeginTransaction();
                if (transaction != null)
                {
                    // With a back-stack entry, pressing Back pops the fragment off again.
                    transaction.AddToBackStack(ContingencyFragmentTag);
                    transaction.Add(Next.Droid.Resource.Id.contingency_fragment_phone_container, fragment, ContingencyFragmentTag);
                }

                // CommitAllowingStateLoss still commits after the activity has saved its state, so
                // this change may be lost if that state is restored.
                transaction.CommitAllowingStateLoss();
            });
        }

        /// <summary>
        /// Uses the tablet container and adds no back-stack entry, so unlike the phone path, Back
        /// does not remove this fragment.
        /// </summary>
        private void ShowSplashContingency(AppCompatActivity activity)
        {
            var fragment = CreateFragment(activity);

            var transaction = activity.SupportFragmentManager.BeginTransaction();
            transaction.Add(Next.Droid.Resource.Id.contingency_fragment_tablet_container, fragment, ContingencyFragmentTag);
            transaction.CommitAllowingStateLoss();
        }

        protected override void HideIfNeeded()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var activity = GetActivity();
                if (activity == null) { return; }
                // Only a visible fragment is removed; one that has the tag but is not visible
                // stays in place.
                if (!IsViewInHierarchy()) { return; }

                var fragment = activity.SupportFragmentManager.FindFragmentByTag(ContingencyFragmentTag);
                var transaction = activity.SupportFragmentManager.BeginTransaction();
                transaction.Remove(fragment);
                transaction.CommitAllowingStateLoss();
            });
        }

        /// <summary>
        /// True only when a usable activity holds a fragment with the tag and that fragment is
        /// visible; otherwise false.
        /// </summary>
        public override bool IsViewInHierarchy()
        {
            var activity = GetActivity();
            if (activity == null) { return false; }

            var fragment = activity.SupportFragmentManager.FindFragmentByTag(ContingencyFragmentTag);
            return fragment?.IsVisible ?? false;
        }

        #region IDisposable Support
        private bool _disposedValue; // To detect redundant calls

        /// <summary>
        /// _disposedValue makes repeat calls do nothing, and the event is unsubscribed only when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    Xamarin.Essentials.Platform.ActivityStateChanged -= Platform_ActivityStateChanged;
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
