/*
 * Creates a homepage fragment inside a host's child fragment manager and keeps the view model it
 * built, so later calls can resubscribe or dispose it. SetUpNativeHomepage returns at once if the
 * activity is missing or destroyed. Otherwise, on the UI thread, it constructs a fresh
 * HomepageViewModel, wraps it in a fragment from the fragment provider, puts it in the
 * nativeHomepageLayout slot and shows both container views. SubscribeToMessages,
 * UnSubscribeToMessages and Dispose act only on the most recent view model and do nothing before
 * setup has run.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Homepage;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments.Home
{
    public class NativeHomepageController : IDisposable
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly IFeatureService _featureService;
        private readonly IFragmentProvider _fragmentProvider;

        private HomepageViewModel _nativeHomepageViewModel;
        private Fragment _nativeHomepageFragment;

        private readonly MeasuredFormsContentViewGroup _nativeHomepageContainer;
        private readonly FrameLayout _nativeHomepageView;
        private readonly FragmentManager _childFragmentManager;
        private readonly FragmentActivity _activity;

        public NativeHomepageController(
            IServiceProvider serviceProvider,
            IFeatureService featureService,
            IFragmentProvider fragmentProvider,
            MeasuredFormsContentViewGroup nativeHomepageContainer,
            FrameLayout nativeHomepageView,
            FragmentManager childFragmentManager,
            FragmentActivity activity)
        {
            _serviceProvider = serviceProvider;
            _featureService = featureService;
            _fragmentProvider = fragmentProvider;
            _nativeHomepageContainer = nativeHomepageContainer;
            _nativeHomepageView = nativeHomepageView;
            _childFragmentManager = childFragmentManager;
            _activity = activity;
        }

        public void SetUpNativeHomepage()
        {
            // A null activity counts as destroyed through `?? true`, so setup is skipped and no
            // UI-thread work is posted.
            if (_activity?.IsDestroyed ?? true)
            {
                return;
            }

            // The fragment manager is checked again inside the posted action, because it can be
            // destroyed between posting and running; a null manager also skips the work.
            _activity.RunOnUiThread(() =>
            {
                if (_childFragmentManager?.IsDestroyed ?? true)
                {
                    return;
                }

                // Every call builds a new view model and fragment and overwrites both fields, so
                // Dispose and the subscribe methods afterwards reach only the newest view model.
                _nativeHomepageViewModel = _serviceProvider.Construct<HomepageViewModel>();
                var transaction = _childFragmentManager.BeginTransaction();
                _nativeHomepageFragment = _fragmentProvider.CreateFragment<IHomepageViewModel>(_nativeHomepageViewModel, _activity);

                // Add is used when the slot is empty and Replace when a fragment already sits
                // there, so calling setup again swaps the homepage instead of stacking a second
                // one.
                if (_childFragmentManager.FindFragmentById(Resource.Id.nativeHomepageLayout) is null)
                {
                    transaction.Add(Resource.Id.nativeHomepageLayout, _nativeHomepageFragment);
                }
                else
                {
                    transaction.Replace(Resource.Id.nativeHomepageLayout, _nativeHomepageFragment);
                }
                // CommitAllowingStateLoss lets the commit go ahead even after the host has saved
                // its state; in that case the change may be missing after a restore.
                transaction.CommitAllowingStateLoss();
                _nativeHomepageContainer.Visibility = ViewStates.Visible;
                _nativeHomepageView.Visibility = ViewStates.Visible;
            });
        }

        public void Dispose()
        {
            // The field is nulled so that later Dispose, SubscribeToMessages or
            // UnSubscribeToMessages calls become no-ops.
            _nativeHomepageViewModel?.Dispose();
            _nativeHomepageViewModel = null;
        }

        public void UnSubscribeToMessages()
        {
            // This disposes the view model but keeps the field, unlike Dispose, so a later
            // SubscribeToMessages still reaches the same instance.
            _nativeHomepageViewModel?.Dispose();
        }

        public void SubscribeToMessages()
        {
            _nativeHomepageViewModel?.SubscribeToMessages();
        }
    }
}
