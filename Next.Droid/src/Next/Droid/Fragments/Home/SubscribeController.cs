/*
 * Adds the newsletter subscribe fragment to the homepage when the SubscribeToNewsletter feature is
 * on, and lets the host remove it again inside its own fragment transaction. SetUpAsync builds the
 * view model, then on the UI thread adds or replaces the fragment in its slot and shows the
 * measured container. It gives up if the activity or the child fragment manager is already gone.
 * SetUpAsync, DetachSubscribeFragment and Dispose each wrap their body in a try that reports
 * failures through the logging provider, tagged with the method name.
 */
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using AndroidX.Fragment.App;
using TinyMessenger;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Home;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments.Home
{
    public class SubscribeController : IDisposable
    {
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        private readonly IFragmentProvider _fragmentProvider;
        private readonly IServiceProvider _serviceProvider;
        private readonly MeasuredFormsContentViewGroup _subscribeContainer;
        private readonly FragmentManager _childFragmentManager;
        private readonly FragmentActivity _activity;
        private readonly IFeatureService _featureService;
        private readonly ILoggingProvider _loggingProvider;
        private SubscribeViewModel _subscribeViewModel;
        /// <summary>
        /// Kept so that DetachSubscribeFragment can remove the same instance. It stays null until a
        /// setup callback has run.
        /// </summary>
        private Fragment _subscribeFragment;

        private const int EstimatedHeight = 458;

        public SubscribeController(IFragmentProvider fragmentProvider,
            IServiceProvider serviceProvider,
            MeasuredFormsContentViewGroup bannerContainer,
            FragmentManager childFragmentManager,
            FragmentActivity activity,
            IFeatureService featureService,
            ILoggingProvider loggingProvider)
        {
            _fragmentProvider = fragmentProvider;
            _serviceProvider = serviceProvider;
            // The constructor's bannerContainer is the view that is shown once the fragment has
            // been added.
            _subscribeContainer = bannerContainer;
            _childFragmentManager = childFragmentManager;
            _activity = activity;
            _featureService = featureService;
            _loggingProvider = loggingProvider;
        }

        public async Task SetUpAsync()
        {
            try
            {
                // With the feature off, nothing is built and the container keeps its current
                // visibility.
                if (_featureService.IsFeatureActive("SubscribeToNewsletter"))
                {
                    _subscribeViewModel = _serviceProvider.Construct<SubscribeViewModel>();
                    // A null or destroyed activity ends setup before any UI work is posted.
                    if (_activity?.IsDestroyed ?? true)
                    {
                        return;
                    }

                    _activity.RunOnUiThread(() =>
                    {
                        // Checked again on the UI thread, because the manager can be destroyed
                        // before the posted callback runs.
                        if (_childFragmentManager?.IsDestroyed ?? true)
                        {
                            return;
                        }

                        var transaction = _childFragmentManager.BeginTransaction();
                        _subscribeFragment = _fragmentProvider.CreateFragment(_subscribeViewModel, _activity);

                        // Adds on first setup and replaces when the slot is already filled, so the
                        // slot holds one subscribe fragment.
                        if (_childFragmentManager.FindFragmentById(Resource.Id.fragment_subscribe) == null)
                        {
                            transaction.Add(Resource.Id.fragment_subscribe, _subscribeFragment);
                        }
                        else
                        {
                            transaction.Replace(Resource.Id.fragment_subscribe, _subscribeFragment);
                        }

                        // Allows the commit after state has been saved; the change may then be
                        // lost on restore.
                        transaction.CommitAllowingStateLoss();
                        _subscribeContainer.Visibility = Android.Views.ViewStates.Visible;
                    });
                }
            }
            catch (Exception ex)
            {
                // The failure is logged with the controller name mapped to the method name, and
                // the returned task still completes normally.
                _loggingProvider.TrackError(ex, new Dictionary<string, string> { { nameof(SubscribeController), "SetUpAsync" } });
            }
        }

        /// <summary>
        /// Only queues a removal on the caller's transaction, so the caller must commit it. Does
        /// nothing if SetUpAsync never created a fragment.
        /// </summary>
        public void DetachSubscribeFragment(FragmentTransaction transaction)
        {
            try
            {
                if (_subscribeFragment != null)
                {
                    transaction.Remove(_subscribeFragment);
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged and not passed on, so the caller's transaction is left
                // without the removal.
                _loggingProvider.TrackError(ex, new Dictionary<string, string> { { nameof(SubscribeController), "DetachSubscribeFragment" } });
            }
        }

        public void Dispose()
        {
            try
            {
                _disposables.Dispose();
            }
            catch (Exception ex)
            {
                _loggingProvider.TrackError(ex, new Dictionary<string, string> { { nameof(SubscribeController), "Dispose" } });
            }
        }
    }
}
