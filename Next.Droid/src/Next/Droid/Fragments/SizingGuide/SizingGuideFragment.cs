/*
 * Shows a sizing guide as a vertical RecyclerView list backed by SizingGuidePhoneAdapter. The
 * injected style, string, value and analytics services are passed straight on to that adapter.
 * OnCreateView builds the adapter and sets up the toolbar title. On each start, OnStart has the
 * view model build its element list, then attaches the adapter and a vertical layout manager.
 * Error, IsFromSizeSelector and ProductTitleName must be set before the view is created and
 * started.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Activities.Start;
using Next.Droid.Adapters.SizingGuide;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace Next.Droid.Fragments.SizingGuide
{
    public class SizingGuideFragment : BaseViewModelFragment<SizingGuideViewModel>
    {
        private SizingGuidePhoneAdapter SizingGuidePhoneAdapter;
        private Activities.Start.StartBaseActivity parentPhoneAc;
        private View view;

        private readonly IAndroidViewStyleApplicator viewStyleApplicator;
        private readonly IAndroidLabelStyleApplicator labelStyleApplicator;
        private readonly IControlStyleProvider styleProvider;
        private readonly IStringProvider stringProvider;
        private readonly IAppValueProvider valueProvider;
        private readonly ITranslationProvider _translationProvider;
        private readonly IAnalyticsService _analyticsService;
        /// <summary>
        /// The title is translated again each time it is read.
        /// </summary>
        public override string Title => _translationProvider.Translate("Sizing Guide");
        protected override int LayoutResource => Resource.Layout.sizing_guide_fragment;

        protected RecyclerView SizingGuideRecyclerView { get; set; }

        /// <summary>
        /// Read in OnStart and passed to BuildElementList, so it must be set before the fragment
        /// starts.
        /// </summary>
        public bool Error { get; set; }

        /// <summary>
        /// When true, the toolbar shows ProductTitleName and SetToolbarTitle is skipped; when
        /// false, the translated title is used for both calls.
        /// </summary>
        public bool IsFromSizeSelector { get; set; }
        public string ProductTitleName { get; set; }

        public SizingGuideFragment(
            IAndroidViewStyleApplicator viewStyleApplicator,
            IAndroidLabelStyleApplicator labelStyleApplicator,
            IControlStyleProvider styleProvider,
            IStringProvider stringProvider,
            IAppValueProvider valueProvider,
            ITranslationProvider translationProvider,
            IAnalyticsService analyticsService)
        {
            this.viewStyleApplicator = viewStyleApplicator;
            this.labelStyleApplicator = labelStyleApplicator;
            this.styleProvider = styleProvider;
            this.stringProvider = stringProvider;
            this.valueProvider = valueProvider;
            _translationProvider = translationProvider;
            _analyticsService = analyticsService;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = base.OnCreateView(inflater, container, savedInstanceState);

            parentPhoneAc = Activity as StartPhoneActivity;
            SizingGuideRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.sizingGuideRecyclerView);

            SetupAdapter();
            HidePrimaryNavigation = true;

            // For example, when opened from the size selector with ProductTitleName "Jeans", the
            // toolbar text is "Jeans" rather than the translated "Sizing Guide".
            ToolbarController?.AddToolbarTitleText(IsFromSizeSelector ? ProductTitleName : Title);

            if (!IsFromSizeSelector)
            {
                ToolbarController?.SetToolbarTitle(Title, true);
            }

            ToolbarController?.ToggleToolbarScrolling(false);

            return view;
        }

        private void SetupAdapter()
        {
            SizingGuidePhoneAdapter = new SizingGuidePhoneAdapter(ViewModel, Activity, viewStyleApplicator, labelStyleApplicator, stringProvider, valueProvider, styleProvider,  _analyticsService)
            {
                SizingGuideRecyclerView = SizingGuideRecyclerView
            };
        }

        public override void OnStart()
        {
            base.OnStart();
            // The element list is built before the adapter is attached, so the adapter's first
            // bind sees the new items.
            ViewModel.BuildElementList(Error);
            SizingGuideRecyclerView.SetAdapter(SizingGuidePhoneAdapter);
            SizingGuideRecyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // Setting the adapter again after a configuration change makes the RecyclerView drop
            // its current rows and bind them afresh.
            SizingGuideRecyclerView.SetAdapter(SizingGuidePhoneAdapter);
        }
    }
}
