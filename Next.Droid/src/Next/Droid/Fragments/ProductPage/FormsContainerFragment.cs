/*
 * Shows a Forms page for a given view model inside a native fragment, adding a provider-built
 * child fragment to forms_container and keeping the toolbar title in step with the view model's
 * Title. The animated path runs only when the view model is an IPdpContext, TransitionFrom is set
 * and the CustomAnimations feature is on. On that path OnCreateView shows a placeholder image at
 * the carousel aspect ratio and schedules a delayed spinner. OnViewCreated then installs a
 * SharedElementCallback and delays adding the child fragment by 50 ms. The loading views are
 * cleared when the view model raises InitialLoadComplete, or on resume if loading has already
 * finished. OnDestroyView removes the child fragment and hands it back to the provider for
 * cleanup.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.App;
using AndroidX.Fragment.App;
using AndroidX.Transitions;
using Next.Droid.Platform.Controls;
using Next.Droid.Platform.Interfaces;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using TinyMessenger;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.VideoInApp;
using AndroidX.Navigation.Fragment;
using AndroidX.Navigation;
using Android.Runtime;

namespace Next.Droid.Fragments.ProductPage
{
    public class FormsContainerFragment<TViewModel> : BaseFragment, IDebugFragment where TViewModel : class, IHasTitle
    {
        private readonly TViewModel _viewModel;
        private readonly IFragmentProvider _fragmentProvider;
        private readonly bool _useAnimation;

        private Fragment _formsFragment;
        private FrameLayout _formsContainer;

        private string _currentTitle;
        private ImageView _loadingImage;
        private View _loadingSpinnerContainer;
        private NextLoadingSpinnerView _loadingSpinnerView;
        private readonly IAppValueProvider _valueProvider;
        private readonly IFeatureService _featureService;
        private readonly IAnalyticsService _analyticsService;

        /// <summary>
        /// TransitionFromDrawable and TransitionFrom must be set before OnCreate and OnCreateView
        /// run; when TransitionFrom is null, no shared-element transition or placeholder path is
        /// used.
        /// </summary>
        public Drawable TransitionFromDrawable { get; set; }
        public ImageView TransitionFrom { get; set; }

        protected override int LayoutResource => Resource.Layout.fragment_container_generic_forms;

        public override bool ShouldShowToolbar { get; }

        public string LoadingImageUrl { get; set; }
        /// <summary>
        /// This is true from the moment the delayed add is scheduled until AddFormsFragment commits
        /// the child fragment on the UI thread.
        /// </summary>
        public bool TransitionIsPostponed { get; private set; }

        /// <summary>
        /// Setting the title to use the HubTabView container
        /// </summary>
        public string TabTitle => _viewModel.Title;

        public FormsContainerFragment(TViewModel viewModel, bool showToolbar, IFragmentProvider fragmentProvider,
            IFeatureService featureService,
            IAnalyticsService analyticsService, IAppValueProvider valueProvider, bool useAnimation = false)
        {
            _viewModel = viewModel;
            ShouldShowToolbar = showToolbar;
            _fragmentProvider = fragmentProvider;
            _featureService = featureService;
            _useAnimation = useAnimation;
            _analyticsService = analyticsService;
            _valueProvider = valueProvider;
        }

        /// <summary>
        /// This handler is attached only between OnResume and OnPause. It caches the new title,
        /// because UpdateTitle reads only the cached value.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_viewModel.Title))
            {
                _currentTitle = _viewModel.Title;
                UpdateTitle();
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HidePrimaryNavigation = true;

            // The enter transition also needs _useAnimation here, while the placeholder and
            // delayed-add code in OnCreateView and OnViewCreated check only the view model type,
            // the feature and TransitionFrom.
            if (_featureService.IsFeatureActive("CustomAnimations")
                && _useAnimation
                && TransitionFrom != null)
            {
                SharedElementEnterTransition = TransitionInflater
                            .From(Context)
                            .InflateTransition(Resource.Transition.image_transform_list_to_detail)
                            .AddListener(new TransitionListener(TransitionFrom));
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // A new child fragment is built each time the view is created; it is only attached
            // later, in AddFormsFragment.
            _formsFragment = _fragmentProvider.CreateFragment(_viewModel, Context);
            _formsContainer = view.FindViewById<FrameLayout>(Resource.Id.forms_container);

            _loadingSpinnerContainer = view.FindViewById<View>(Resource.Id.loadingSpinnerContainer);
            _loadingSpinnerView = view.FindViewById<NextLoadingSpinnerView>(Resource.Id.loadingSpinner);
            _loadingImage = view.FindViewById<ImageView>(Resource.Id.loadingImage);

            if (_viewModel is IPdpContext pdpContext
                && _featureService.IsFeatureActive("CustomAnimations")
                && TransitionFrom != null)
            {
                // The spinner appears after 2000 ms only if RemoveLoadingViews has not yet made
                // the container Invisible. For example, if the load finishes at 800 ms, the
                // container is hidden at about 925 ms and the spinner never shows.
                var handler = new Handler(Looper.MainLooper);
                //don't want to show loading indicator if it's a fast load (<2sec)
                handler.PostDelayed(new Java.Lang.Runnable(() =>
                {
                    if (_loadingSpinnerContainer != null
                        && _loadingSpinnerView != null
                        && _loadingSpinnerContainer.Visibility != ViewStates.Invisible)
                    {
                        _loadingSpinnerView.Visibility = ViewStates.Visible;
                    }
                }), 2000);
                pdpContext.InitialLoadComplete += (s, a) =>
                {
                    // The 125 ms delay runs on a task continuation; RemoveLoadingViews marshals
                    // the view changes back to the UI thread.
                    Task.Delay(125).ContinueWith(res =>
                    {
                        RemoveLoadingViews();
                    });
                };

                var loadingClone = _loadingImage;
                if (loadingClone != null)
                {
                    var config = _valueProvider.PdpImageCarouselViewConfig;

                    if (loadingClone.LayoutParameters is ConstraintLayout.LayoutParams layoutParam)
                    {
                        // Invariant culture keeps a decimal point in the ratio string (for example
                        // "0.75" rather than "0,75" under a comma-decimal locale).
                        layoutParam.DimensionRatio = config.ImageAspectRatio.ToString(CultureInfo.InvariantCulture);
                    }

                    // The placeholder shows the same drawable as the source image, so the
                    // shared-element transition lands on a matching picture.
                    loadingClone.SetImageDrawable(TransitionFromDrawable);
                }
            }
            else
            {
                // On the non-animated path, every loading view is hidden right away and the child
                // fragment is added without delay in OnViewCreated.
                _loadingImage.Visibility = ViewStates.Invisible;
                _loadingSpinnerContainer.Visibility = ViewStates.Invisible;
                _loadingSpinnerView.Visibility = ViewStates.Gone;
            }

            return view;
        }

        public override void OnBackPressed()
        {
            // Back presses are forwarded only for PdpComponentHostViewModel; for any other view
            // model this override does nothing.
            if (_viewModel is PdpComponentHostViewModel pdpViewModel)
            {
                pdpViewModel.DeviceBackButtonPressed();
            }
        }

        private void RemoveLoadingViews()
        {
            Activity.RunOnUiThread(() =>
            {
                _loadingImage.Visibility = ViewStates.Invisible;
                _loadingImage.SetImageDrawable(null);
                _loadingSpinnerContainer.Visibility = ViewStates.Invisible;
                _loadingSpinnerView.Visibility = ViewStates.Gone;
            });
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            if (_featureService.IsFeatureActive("CustomAnimations")
                && _viewModel is IPdpContext
                && TransitionFrom != null)
            {
                // The delayed path also needs the placeholder view; without it, the fragment is
                // added immediately below, like the non-animated path.
                var loadingClone = _loadingImage;
                if (loadingClone != null)
                {
                    TransitionIsPostponed = true;
                    // The callback maps the placeholder as the shared element that the enter
                    // transition animates into.
                    SetEnterSharedElementCallback(new FormsContainerSharedElementCallback(loadingClone, TransitionFrom, this));
                    // The 50 ms wait runs off the UI thread and is not awaited, so OnViewCreated
                    // returns at once; AddFormsFragment itself posts back to the UI thread.
                    Task.Delay(50)
                        .ContinueWith(_ =>
                        {
                            AddFormsFragment();
                            return;
                        }
                    ).FireAndForget();
                    return;
                }
            }

            AddFormsFragment();
        }

        private void AddFormsFragment()
        {
            Activity.RunOnUiThread(() =>
            {
                // After OnDestroyView the container is null, so a late delayed add does nothing
                // and TransitionIsPostponed stays true.
                if (_formsContainer != null)
                {
                    var transaction = ChildFragmentManager.BeginTransaction();
                    // The tag "FormsProductPage" identifies the child fragment in
                    // ChildFragmentManager.
                    transaction.Add(_formsContainer.Id, _formsFragment, "FormsProductPage");
                    transaction.CommitAllowingStateLoss();
                    TransitionIsPostponed = false;
                }
            });
        }

        public override void OnDestroyView()
        {
            if (_formsFragment != null)
            {
                // The child fragment is removed before the provider cleans it up, and both fields
                // are nulled, so a later AddFormsFragment finds no container.
                var transaction = ChildFragmentManager.BeginTransaction();
                transaction.Remove(_formsFragment);
                transaction.CommitAllowingStateLoss();
                _fragmentProvider.CleanUpFormsPageFragment(_formsFragment);
            }

            _formsContainer?.RemoveAllViews();
            _formsContainer = null;
            _formsFragment = null;
            base.OnDestroyView();
        }

        public override void OnPause()
        {
            _viewModel.PropertyChanged -= ViewModel_PropertyChanged;

            base.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();

            _viewModel.PropertyChanged += ViewModel_PropertyChanged;

            // VideoPageViewModel pages skip the title refresh on resume; they still subscribe to
            // Title changes.
            if (!(_viewModel is VideoPageViewModel))
            {
                UpdateTitle();
            }

            if (_viewModel is IPdpContext viewContext)
            {
                _analyticsService.TrackScreenName("PDP", "PDP");
                // When the view model already reports the initial load as complete, the loading
                // views are cleared directly instead of waiting for the event.
                if (viewContext.IsInitialLoadComplete)
                {
                    RemoveLoadingViews();
                }
            }
        }

        private void UpdateTitle()
        {
            // _currentTitle is set only by the Title-change handler, so until Title changes, this
            // keeps the existing toolbar text and only syncs the toolbar and navigation.
            if (_currentTitle != null)
            {
                ToolbarController?.RemoveToolbarTitleText();
                ToolbarController?.SetToolbarTitle(_currentTitle, false);
            }

            SynchroniseToolbarAndMegaNav();
            ToolbarController?.ToggleToolbarScrolling(true);

            //set to always true, so that it is always hidden for the desired pages.
            //If set to false it won't update other pages that should always show the nav
            HidePrimaryNavigation = true;
        }

        /// <summary>
        /// Used only on the animated path to redirect the shared-element mapping to the placeholder
        /// image.
        /// </summary>
        private class FormsContainerSharedElementCallback : SharedElementCallback
        {
            private ImageView ContainerImageView { get; }
            private ImageView TransitionFrom { get; }
            public FormsContainerFragment<TViewModel> Fragment { get; set; }

            public FormsContainerSharedElementCallback(ImageView imageView, ImageView transitionFrom, FormsContainerFragment<TViewModel> fragment)
            {
                ContainerImageView = imageView;
                TransitionFrom = transitionFrom;
                Fragment = fragment;
            }

            public override void OnMapSharedElements(IList<string> names, IDictionary<string, View> sharedElements)
            {
                // If the source view has left the window, the callback clears the return
                // transition and the source's transition name and leaves the mapping unchanged.
                if (!IsTransitionFromViewHealthy())
                {
                    Fragment.SharedElementReturnTransition = null;
                    TransitionFrom.TransitionName = null;
                    return;
                }

                // Only the first transition name is mapped, to the placeholder; any further names
                // keep their default mapping.
                if (names.Count > 0)
                {
                    sharedElements[names[0]] = ContainerImageView;
                }
            }

            private bool IsTransitionFromViewHealthy()
            {
                return TransitionFrom.IsAttachedToWindow;
            }
        }
    }
}
