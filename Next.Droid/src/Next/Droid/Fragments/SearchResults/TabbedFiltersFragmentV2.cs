/*
 * Implements a filter screen with two side-by-side lists: filter categories on one side, and the
 * options of the open category on the other. Price is shown either as a range slider built in code
 * or as min/max pickers backed by list dialogs; ShouldShowHorizontalFilter decides which.
 * OnCreateView finds and styles views, builds the price component, wires both adapters and can
 * open a preselected category. Row taps go to RecyclerViewClickListener and header taps go to
 * OnClick; both call the view model and then refresh the adapters, buttons and max-filters notice.
 * The view model owns the filter list, while currentlyOpenIndex, isCollapsed and searchTerm track
 * which category is open and how it is laid out.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using AndroidX.Transitions;
using Next.Droid.Activities.Start;
using Next.Droid.Adapters.TabbedFilters;
using Next.Droid.Platform.Controls;
using Next.Droid.Platform.Interfaces;
using TelmeZo.Extensions;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using Filter = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.Filter;

namespace Next.Droid.Fragments.SearchResults
{
    /// <summary>
    /// Serves as the click listener for the header views and the Apply/Reset buttons (OnClick), and
    /// as the row-click target passed to both adapters (RecyclerViewClickListener).
    /// </summary>
    public class TabbedFiltersFragmentV2 : BaseViewModelFragment<SearchFilterViewModelV2>, View.IOnClickListener, IRecyclerViewClickListener
    {
        /// <summary>
        /// Index into ViewModel.SearchFilters of the category whose options are shown. It starts at
        /// 0, is set by ShowOption and re-resolved by name after list changes. It can become -1
        /// after Clear All if the open category no longer exists.
        /// </summary>
        private int currentlyOpenIndex;
        /// <summary>
        /// Becomes true once ShowFilterOptionsRecyclerView has switched to the narrowed two-column
        /// layout, and is reset in OnResume. Clear All only restores the open category when this is
        /// true.
        /// </summary>
        private bool isCollapsed;
        /// <summary>
        /// Set while a row tap is being processed so further taps are ignored until the awaited
        /// view model calls finish.
        /// </summary>
        private bool loadingOption;
        /// <summary>
        /// Mirrors the last state applied by ToggleMaxFiltersNotification. While true, option taps
        /// may only deselect already selected options.
        /// </summary>
        private bool maxNotificationShowing;

        private readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IPixelDipConverterProvider _pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private RecyclerSectionItemDecoration? recyclerSectionItemDecoration;
        /// <summary>
        /// 13 dp converted to pixels once at construction, then reused as the margin in every
        /// constraint set built here.
        /// </summary>
        private readonly int filterMargin;
        /// <summary>
        /// Chooses between the min/max picker price UI (true) and the slider (false). It is read in
        /// OnCreateView before any view is styled.
        /// </summary>
        private bool _isFromHorizontalFilter;
        private ConstraintLayout? tabbedFiltersRootConstraintLayout;

        private TextView? maxFiltersNotificationTextView;
        private TextView? cancelTextView;
        private TextView? titleTextView;
        private TextView? clearAllTextView;
        private TextView? noResultsTextView;
        private TextView? _priceTextView;
        private Button? _priceResetButton;
        private Button? viewResultsButton;
        private RecyclerView? filterCategoriesRecyclerView;
        private RecyclerViewStickyHeaderSearchBarSupport? filterOptionsRecyclerView;
        private FilterOptionsAdapterV2? filterOptionsAdapter;
        private FilterCategoriesAdapter? filterCategoriesAdapter;
        private View? mainBorder;
        private Guideline? filterMenusDividerGuideLine;
        private ImageView? _headerBackgroundImageView;
        private ImageView? filterCategoryBackgroundImageView;
        private RangeSliderControl? priceSlider;
        private TextViewWithCustomFont? _minPriceDropDown;
        private TextViewWithCustomFont? _maxPriceDropDown;
        private LinearLayout? _priceDropDownLinearLayout;
        private readonly IPriceFormatter _priceFormatter = Ioc.Default.GetRequiredService<IPriceFormatter>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly Action<string?, bool> _closeCallback;
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();

        /// <summary>
        /// Current brand search text. It is emptied whenever a category is opened or the brand list
        /// is rebuilt after a selection.
        /// </summary>
        private string searchTerm = string.Empty;
        /// <summary>
        /// Price bounds captured once in InitPriceComponent, or 0 when there is no price filter.
        /// The picker-mode reset restores these.
        /// </summary>
        private int _minFilterPrice;
        private int _maxFilterPrice;
        /// <summary>
        /// Choices offered by the most recently opened price dialog. The dialog's item index
        /// (e.Which) indexes straight into this array.
        /// </summary>
        private int[] _priceRangeValues = Array.Empty<int>();
        /// <summary>
        /// Current lower and upper price selection, refreshed by UpdatePriceFilterPickers. Each
        /// picker dialog keeps the opposite end fixed at these values.
        /// </summary>
        private int _fromFilterPrice;
        private int _toFilterPrice;
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

        protected override int LayoutResource => Resource.Layout.fragment_tabbed_filters;

        /// <summary>
        /// Converts the margin once and marks the view model modal, which makes ApplyFilter pop
        /// this fragment off the back stack before results reload.
        /// </summary>
        public TabbedFiltersFragmentV2(Action<string?, bool> closeCallback)
        {
            filterMargin = _pixelDipConverter.GetPixelFromDips(13);
            _closeCallback = closeCallback;
            ViewModel.IsModal = true;
        }

        /// <summary>
        /// Only reset to false in OnStart within this class.
        /// </summary>
        public bool IsFragmentAdded { get; set; }

        /// <summary>
        /// Category name to open when the view is created, matched case-insensitively. It is
        /// consumed and cleared in OnCreateView.
        /// </summary>
        public string? SelectedFilter { get; set; }

        /// <summary>
        /// Order matters: the horizontal flag is needed for styling, views must be found before the
        /// price component is built, and adapters must exist before ShowOption runs for a
        /// preselected category.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState)!;
            // Must be set before FindViewsbyIds, because ApplyStyling inside it branches on this
            // flag.
            _isFromHorizontalFilter = ViewModel.ShouldShowHorizontalFilter();
            FindViewsbyIds(view);
            SetOnClickListeners();
            // Needs the views found above. It creates priceSlider in slider mode, which
            // TogglePriceComponentVisibility and UpdatePriceSliderValues later dereference.
            InitPriceComponent();

            // Section-header decoration for the options list, sized from the
            // tabbed_filter_sections_height dimension. It is attached or detached depending on
            // whether a brand list with an empty search is shown.
            RecyclerViewSectionCallback sectionCallback = new RecyclerViewSectionCallback(ViewModel);
            recyclerSectionItemDecoration = new RecyclerSectionItemDecoration((int)Resources!.GetDimension(Resource.Dimension.tabbed_filter_sections_height), true, sectionCallback);

            // Runs before the adapters are created, so for clearance searches the price category
            // is never listed.
            SaleClearanceCheckPriceSlider();

            filterCategoriesAdapter = new FilterCategoriesAdapter(ViewModel, this);
            // Lets the categories adapter trigger the switch to the two-column layout.
            filterCategoriesAdapter.ShowFilterOptionsRecyclerView = new Action(ShowFilterOptionsRecyclerView);
            filterCategoriesRecyclerView!.SetAdapter(filterCategoriesAdapter);
            filterCategoriesRecyclerView.SetLayoutManager(new LinearLayoutManager(Context));

            filterOptionsAdapter = new FilterOptionsAdapterV2(ViewModel, this);
            filterOptionsRecyclerView!.SetAdapter(filterOptionsAdapter);
            filterOptionsRecyclerView.SetLayoutManager(new LinearLayoutManager(Context));

            SetupNavigationHeader();
            UpdateViewResultsButton();
            UpdateClearAllTextButton();

            mainBorder!.SetBackgroundColor(Color.Transparent);

            // The view model calls this delegate to load results. ApplyFilter pushes the filter
            // list into the results fragment.
            ViewModel.GetResults = new Action<string?, bool>(ApplyFilter);

            ViewModel.FiltersOpenedEvent(SelectedFilter);

            // When no filter name matches, index stays 0 and the first category is opened. For
            // example, SelectedFilter "colour" matching SearchFilters[2].Name "Colour" opens index
            // 2.
            if (!string.IsNullOrEmpty(SelectedFilter))
            {
                int index = 0;
                for (var i = 0; i < ViewModel.SearchFilters.Count; i++)
                {
                    if (string.Equals(ViewModel.SearchFilters[i].Name, SelectedFilter, StringComparison.OrdinalIgnoreCase))
                    {
                        index = i;
                        break;
                    }
                }
                ShowOption(index);
                // Cleared so a later recreation of the view does not reopen the same category.
                SelectedFilter = string.Empty;
            }

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();
            // Marks the root as important for accessibility and moves accessibility focus to it
            // when the screen starts.
            View!.ImportantForAccessibility = ImportantForAccessibility.Yes;
            View.PerformAccessibilityAction(Android.Views.Accessibility.Action.Focus, null);
            IsFragmentAdded = false;
        }

        private void SetupNavigationHeader()
        {
            _labelStyleApplicator.ApplyStyle(titleTextView!, "PLPTabbedFilterTitleLabel");
            _labelStyleApplicator.ApplyStyle(cancelTextView!, "PLPTabbedFilterCancelLabel");
            _labelStyleApplicator.ApplyStyle(clearAllTextView!, "PLPTabbedFilterClearAllLabel");

            _headerBackgroundImageView!.SetBackgroundResource(Resource.Drawable.header_shadow_for_filters);
        }

        /// <summary>
        /// Captures the price bounds, then sets up one of the two price UIs. Picker mode hooks the
        /// two drop-down views in the layout and returns early, leaving priceSlider null. Slider
        /// mode creates a RangeSliderControl, adds it to the root layout and constrains it.
        /// </summary>
        private void InitPriceComponent()
        {
            ConstraintSet set = new ConstraintSet();
            set.Clone(tabbedFiltersRootConstraintLayout);

            // Min/Max fall back to 0 when unset or when no price filter is present. These bounds
            // are what the picker reset restores.
            Filter? priceFilter = ViewModel?.SearchFilters?.FirstOrDefault(f => f.Type == FilterType.Price);

            _minFilterPrice = priceFilter?.Min ?? 0;
            _maxFilterPrice = priceFilter?.Max ?? 0;

            if (_isFromHorizontalFilter)
            {
                // Picker mode shows a fixed translated caption in the price label; slider mode
                // overwrites the label with the selected range instead.
                _priceTextView!.Text = _translationProvider.Translate("Price Range:");
                _minPriceDropDown!.Click += MinPriceDropDown_Click;
                _maxPriceDropDown!.Click += MaxPriceDropDown_Click;
                UpdatePriceFilterPickers();
                return;
            }

            // Created hidden with a generated id, so a ConstraintSet can position it and
            // TogglePriceComponentVisibility can show it when the price category opens.
            priceSlider = new RangeSliderControl(Context)
            {
                Id = View.GenerateViewId(),
                Visibility = ViewStates.Gone,
                Tag = "PriceSlider",
                CurrencySymbol = ClientSession.Current?.ContentConfig?.Currency?.Symbol,
                NotifyWhileDragging = false,
                ActivateOnDefaultValues = true,
                AlwaysActive = true,
                ShowTextAboveThumbs = true,
                ThumbDrawable = Resource.Drawable.thumb,
                DefaultColor = new Color(ContextCompat.GetColor(Context!, Resource.Color.slider_gray)),
                ActiveColor = new Color(ContextCompat.GetColor(Context!, Resource.Color.slider_blue))
            };

            // Both thumbs share one handler, which reads both selected values, so either change
            // sends the full range.
            priceSlider.LowerValueChanged += PriceSliderValueChanged;
            priceSlider.UpperValueChanged += PriceSliderValueChanged;

            tabbedFiltersRootConstraintLayout!.AddView(priceSlider);

            // Places the slider below the price label and spans it from the categories list's end
            // to the options list's end, with wrap-content height.
            set.Connect(priceSlider.Id, (int)ConstraintSet.Top, _priceTextView!.Id, (int)ConstraintSet.Bottom);
            set.ConstrainDefaultHeight(priceSlider.Id, (int)ConstraintSet.MatchConstraintWrap);
            set.Connect(priceSlider.Id, (int)ConstraintSet.Start, filterCategoriesRecyclerView!.Id, (int)ConstraintSet.End);
            set.Connect(priceSlider.Id, (int)ConstraintSet.End, filterOptionsRecyclerView!.Id, (int)ConstraintSet.End);
            set.ApplyTo(tabbedFiltersRootConstraintLayout);

            UpdatePriceSliderValues();
        }

        /// <summary>
        /// Only a RangeSliderControl sender is handled. The async work is started without awaiting
        /// so the event handler returns immediately.
        /// </summary>
        private void PriceSliderValueChanged(object sender, EventArgs e)
        {
            if (sender is RangeSliderControl priceSlider)
            {
                PriceSliderValueChangedAsync(priceSlider).FireAndForget();
            }
        }

        /// <summary>
        /// Greys out and disables the slider until the view model has applied the new range, so no
        /// second change starts meanwhile.
        /// </summary>
        private async Task PriceSliderValueChangedAsync(RangeSliderControl priceSlider)
        {
            DisablePriceSlider();
            // ConfigureAwait(false) can resume off the UI thread, which is why all view updates
            // below are posted through RunOnUiThread.
            await ViewModel.PriceRangeChange((int)priceSlider.GetSelectedMinValue(), (int)priceSlider.GetSelectedMaxValue()).ConfigureAwait(false);
            // Activity is read once. If the fragment has been detached it is null and no refresh
            // runs, so the slider is not re-enabled.
            var activity = Activity;
            activity?.RunOnUiThread(new Action(() =>
            {
                UpdateViewResultsButton();
                filterCategoriesAdapter!.NotifyDataSetChanged();
                // Re-reads the range from the view model so the slider and its label reflect what
                // the view model actually stored.
                UpdatePriceSliderValues();
                EnablePriceSlider();
            }));
        }

        public override void OnResume()
        {
            base.OnResume();
            isCollapsed = false;
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            // The keyboard is hidden before the base class handles the new configuration.
            HideKeyboard();
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Besides looking up every view, this styles and translates them. All lookups therefore
        /// have to finish before ApplyStyling and SetupTranslations run.
        /// </summary>
        private void FindViewsbyIds(View v)
        {
            tabbedFiltersRootConstraintLayout = v.FindViewById<ConstraintLayout>(Resource.Id.tabbedFiltersRootConstraintLayout);
            maxFiltersNotificationTextView = v.FindViewById<TextView>(Resource.Id.maxFilterLabelTextView);
            cancelTextView = v.FindViewById<TextView>(Resource.Id.cancelTextView);
            titleTextView = v.FindViewById<TextView>(Resource.Id.titleTextView);
            clearAllTextView = v.FindViewById<TextView>(Resource.Id.clearAllTextView);
            filterCategoriesRecyclerView = v.FindViewById<RecyclerView>(Resource.Id.filterCategoriesRecyclerView);
            filterCategoryBackgroundImageView = v.FindViewById<ImageView>(Resource.Id.filterCategoryBackgroundImageView);
            filterOptionsRecyclerView = v.FindViewById<RecyclerViewStickyHeaderSearchBarSupport>(Resource.Id.filtersOptionRecyclerView);
            filterMenusDividerGuideLine = v.FindViewById<Guideline>(Resource.Id.filterMenusDividerGuideLine);
            viewResultsButton = v.FindViewById<Button>(Resource.Id.viewResultsButton);
            mainBorder = v.FindViewById<View>(Resource.Id.mainBorder);
            noResultsTextView = v.FindViewById<TextView>(Resource.Id.noResultsTextView);
            _priceTextView = v.FindViewById<TextView>(Resource.Id.priceTextView);
            _priceResetButton = v.FindViewById<Button>(Resource.Id.priceResetButton);
            _headerBackgroundImageView = v.FindViewById<ImageView>(Resource.Id.headerBackgroundImageView);
            _priceDropDownLinearLayout = v.FindViewById<LinearLayout>(Resource.Id.priceDropDownLinearLayout);
            _minPriceDropDown = v.FindViewById<TextViewWithCustomFont>(Resource.Id.minPriceDropDown);
            _maxPriceDropDown = v.FindViewById<TextViewWithCustomFont>(Resource.Id.maxPriceDropDown);

            ApplyStyling(_isFromHorizontalFilter);
            SetupTranslations();
        }

        /// <summary>
        /// The argument is the horizontal-filter flag. True styles the price label, both drop-downs
        /// and the reset button for picker mode; false styles only the label and reset button for
        /// slider mode.
        /// </summary>
        private void ApplyStyling(bool isSofas)
        {
            if (isSofas)
            {
                _labelStyleApplicator.ApplyStyle(_priceTextView!, "PlpTabbedFilterPriceRangeLabel");
                _labelStyleApplicator.ApplyStyle(_minPriceDropDown!, "FavTableViewCellSizePickerTextButton");
                _labelStyleApplicator.ApplyStyle(_maxPriceDropDown!, "FavTableViewCellSizePickerTextButton");
                _buttonStyleApplicator.ApplyStyle(_priceResetButton!, "PlpTabbedFilterSofasPriceResetButton");
            }
            else
            {
                _labelStyleApplicator.ApplyStyle(_priceTextView!, "PLPTabbedFilterPriceSliderLabel");
                _buttonStyleApplicator.ApplyStyle(_priceResetButton!, "PLPTabbedFilterPriceResetButton");
            }
            _labelStyleApplicator.ApplyStyle(maxFiltersNotificationTextView!, "PLPTabbedFilterNotificationLabel");
            _labelStyleApplicator.ApplyStyle(noResultsTextView!, "PLPTabbedFilterNotificationLabel");
        }

        /// <summary>
        /// Each text is replaced with the translation of its own layout text, so the strings in the
        /// layout act as the translation keys.
        /// </summary>
        private void SetupTranslations()
        {
            maxFiltersNotificationTextView!.Text = maxFiltersNotificationTextView.Text.Translate();
            cancelTextView!.Text = cancelTextView.Text.Translate();
            titleTextView!.Text = titleTextView.Text.Translate();
            clearAllTextView!.Text = clearAllTextView.Text.Translate();
            noResultsTextView!.Text = noResultsTextView.Text.Translate();
            _priceResetButton!.Text = _priceResetButton.Text.Translate();
        }

        private void SetOnClickListeners()
        {
            cancelTextView!.SetOnClickListener(this);
            clearAllTextView!.SetOnClickListener(this);
            viewResultsButton!.SetOnClickListener(this);
            _priceResetButton!.SetOnClickListener(this);
        }

        /// <summary>
        /// Narrows the categories column to a third of the width with a 200 ms animated change, and
        /// marks the layout as collapsed. ShowOption calls this only while isCollapsed is false, so
        /// the animation runs once per resume.
        /// </summary>
        public void ShowFilterOptionsRecyclerView()
        {
            isCollapsed = true;

            mainBorder!.SetBackgroundColor(_colorResources.Grey500Color.ToAndroid());
            filterCategoriesAdapter!.NotifyDataSetChanged();
            filterCategoryBackgroundImageView!.SetBackgroundColor(Color.Rgb(247, 247, 247));
            ConstraintSet set = new ConstraintSet();

            AutoTransition? transition = new AutoTransition();
            transition!.SetDuration(200);
            // Children of both lists are excluded, so only the list bounds animate and rows are
            // not animated individually.
            transition.ExcludeChildren(filterCategoriesRecyclerView!.Id, true);
            transition.ExcludeChildren(filterOptionsRecyclerView!.Id, true);

            filterCategoriesAdapter.CollapsedView = true;

            set.Clone(tabbedFiltersRootConstraintLayout);
            // The guideline separating the two lists moves to 33% of the root width.
            set.SetGuidelinePercent(filterMenusDividerGuideLine!.Id, 0.33f);

            // BeginDelayedTransition must come before ApplyTo so the constraint change is captured
            // and animated instead of jumping.
            TransitionManager.BeginDelayedTransition(tabbedFiltersRootConstraintLayout, transition);
            set.ApplyTo(tabbedFiltersRootConstraintLayout);
        }

        /// <summary>
        /// Shows the max-filters label by anchoring its top under the title. Hiding it re-anchors
        /// its top to the root's top instead; visibility itself is not changed here. The flag
        /// records the state for the option-tap rule.
        /// </summary>
        public void ToggleMaxFiltersNotification(bool shouldShow)
        {
            ConstraintSet set = new ConstraintSet();
            set.Clone(tabbedFiltersRootConstraintLayout);
            if (shouldShow)
            {
                set.Connect(maxFiltersNotificationTextView!.Id, (int)ConstraintSet.Top, titleTextView!.Id, (int)ConstraintSet.Bottom);
                maxNotificationShowing = true;
            }
            else
            {
                // Resource.Id.maxFilterLabelTextView is the same view looked up into
                // maxFiltersNotificationTextView.
                set.Connect(Resource.Id.maxFilterLabelTextView, (int)ConstraintSet.Top, tabbedFiltersRootConstraintLayout!.Id, (int)ConstraintSet.Top);
                maxNotificationShowing = false;
            }
            set.ApplyTo(tabbedFiltersRootConstraintLayout);
        }

        /// <summary>
        /// Shows the no-results label one margin below the top of the options list when the open
        /// category has an empty option list. Otherwise it hides the label and anchors its bottom
        /// to the list's top.
        /// </summary>
        private void ToggleNoResultsAlert()
        {
            var openFilter = ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex);

            ConstraintSet set = new ConstraintSet();
            set.Clone(tabbedFiltersRootConstraintLayout);

            // A category whose Options is null compares as not-equal here, so the label stays
            // hidden for it.
            if (openFilter?.Options?.Count == 0)
            {
                set.SetVisibility(noResultsTextView!.Id, (int)ViewStates.Visible);
                set.Clear(noResultsTextView.Id, (int)ConstraintSet.Bottom);
                set.Connect(noResultsTextView.Id, (int)ConstraintSet.Top, filterOptionsRecyclerView!.Id, (int)ConstraintSet.Top, filterMargin);
            }
            else
            {
                set.SetVisibility(noResultsTextView!.Id, (int)ViewStates.Gone);
                set.Clear(noResultsTextView.Id, (int)ConstraintSet.Top);
                set.Connect(noResultsTextView.Id, (int)ConstraintSet.Bottom, filterOptionsRecyclerView!.Id, (int)ConstraintSet.Top);
            }

            set.ApplyTo(tabbedFiltersRootConstraintLayout);
        }

        private void TogglePriceComponentVisibility()
        {
            ConstraintSet set = new ConstraintSet();
            set.Clone(tabbedFiltersRootConstraintLayout);

            // Price filter cells are stacked and the slider is added as a subview to the root constraint layout so visibility needs to be toggled
            // The price text label and reset button need to be cleared and reconnected depending on which mode is being used (stacked or horizontal)

            if (ViewModel.SearchFilters?.ElementAtOrDefault(currentlyOpenIndex)?.Name?.ToLower() == "price")
            {
                // Picker mode: hides the option rows and shows the drop-downs, puts the price
                // label at the top-left of the options area and puts the reset button under the
                // drop-downs at the end edge.
                if (_isFromHorizontalFilter)
                {
                    // Invisible rather than Gone keeps the list's bounds in the layout, and the
                    // price label and reset button are anchored to those bounds.
                    set.SetVisibility(filterOptionsRecyclerView!.Id, (int)ViewStates.Invisible);
                    set.SetVisibility(_priceDropDownLinearLayout!.Id, (int)ViewStates.Visible);
                    set.Clear(_priceTextView!.Id, (int)ConstraintSet.Bottom);
                    set.Clear(_priceResetButton!.Id, (int)ConstraintSet.Bottom);
                    set.Clear(_priceResetButton.Id, (int)ConstraintSet.Start);

                    set.Connect(_priceTextView.Id, (int)ConstraintSet.Top, filterOptionsRecyclerView.Id, (int)ConstraintSet.Top, filterMargin);
                    set.Connect(_priceTextView.Id, (int)ConstraintSet.Start, filterOptionsRecyclerView.Id, (int)ConstraintSet.Start);
                    set.Connect(_priceResetButton.Id, (int)ConstraintSet.Top, _priceDropDownLinearLayout.Id, (int)ConstraintSet.Bottom, filterMargin);
                    set.Connect(_priceResetButton.Id, (int)ConstraintSet.End, filterOptionsRecyclerView.Id, (int)ConstraintSet.End, filterMargin);
                    set.ApplyTo(tabbedFiltersRootConstraintLayout);

                    // Refreshes the Min/Max texts so the drop-downs show the current selection
                    // when the category opens.
                    UpdatePriceFilterPickers();
                    return;
                }

                // Slider mode uses the same placement, but the reset button sits under the slider
                // instead of the drop-down row.
                set.SetVisibility(filterOptionsRecyclerView!.Id, (int)ViewStates.Invisible);
                set.SetVisibility(priceSlider!.Id, (int)ViewStates.Visible);
                set.Clear(_priceTextView!.Id, (int)ConstraintSet.Bottom);
                set.Clear(_priceResetButton!.Id, (int)ConstraintSet.Bottom);
                set.Clear(_priceResetButton.Id, (int)ConstraintSet.Start);

                set.Connect(_priceTextView.Id, (int)ConstraintSet.Top, filterOptionsRecyclerView.Id, (int)ConstraintSet.Top, filterMargin);
                set.Connect(_priceTextView.Id, (int)ConstraintSet.Start, filterOptionsRecyclerView.Id, (int)ConstraintSet.Start);
                set.Connect(_priceResetButton.Id, (int)ConstraintSet.Top, priceSlider.Id, (int)ConstraintSet.Bottom, filterMargin);
                set.Connect(_priceResetButton.Id, (int)ConstraintSet.End, filterOptionsRecyclerView.Id, (int)ConstraintSet.End, filterMargin);

                set.ApplyTo(tabbedFiltersRootConstraintLayout);

                UpdatePriceSliderValues();

                return;
            }

            // For any non-price category, the options list is shown again and whichever price
            // control the mode uses is removed from the layout.
            if (_isFromHorizontalFilter)
            {
                set.SetVisibility(filterOptionsRecyclerView!.Id, (int)ViewStates.Visible);
                set.SetVisibility(_priceDropDownLinearLayout!.Id, (int)ViewStates.Gone);
            }
            else
            {
                set.SetVisibility(filterOptionsRecyclerView!.Id, (int)ViewStates.Visible);
                set.SetVisibility(priceSlider!.Id, (int)ViewStates.Gone);
            }

            // The price label and reset button are parked past the options list's end edge and
            // above its top, out of the visible area, until price is opened again.
            set.Clear(_priceTextView!.Id, (int)ConstraintSet.Top);
            set.Clear(_priceResetButton!.Id, (int)ConstraintSet.Top);
            set.Clear(_priceResetButton.Id, (int)ConstraintSet.End);

            set.Connect(_priceTextView.Id, (int)ConstraintSet.Bottom, filterOptionsRecyclerView.Id, (int)ConstraintSet.Top);
            set.Connect(_priceTextView.Id, (int)ConstraintSet.Start, filterOptionsRecyclerView.Id, (int)ConstraintSet.End);
            set.Connect(_priceResetButton.Id, (int)ConstraintSet.Bottom, filterOptionsRecyclerView.Id, (int)ConstraintSet.Top);
            set.Connect(_priceResetButton.Id, (int)ConstraintSet.Start, filterOptionsRecyclerView.Id, (int)ConstraintSet.End);

            set.ApplyTo(tabbedFiltersRootConstraintLayout);
        }

        /// <summary>
        /// Copies the price filter's bounds and selection into the slider and label. It returns
        /// early when there are no filters or no price filter. It also sends the price-adjusted
        /// analytics event every time it runs, including on open, clear and reset.
        /// </summary>
        private void UpdatePriceSliderValues()
        {
            if (ViewModel?.SearchFilters is null || !ViewModel.SearchFilters.Any())
            {
                return;
            }

            Filter? priceFilter = ViewModel.SearchFilters?.FirstOrDefault(f => f.Type == FilterType.Price);

            if (priceFilter is null)
            {
                return;
            }

            // Unset values fall back outward. For example, Min 10, Max 200 and SelectedMin null
            // give a lower thumb at 10 and an upper thumb at the selected maximum, or 200 if that
            // is unset.
            var min = priceFilter.Min.HasValue ? priceFilter.Min.Value : 0;
            var max = priceFilter.Max.HasValue ? priceFilter.Max.Value : 0;
            var currentMin = priceFilter.SelectedMin.HasValue ? priceFilter.SelectedMin.Value : min;
            var currentMax = priceFilter.SelectedMax.HasValue ? priceFilter.SelectedMax.Value : max;

            priceSlider!.SetRangeValues(min, max);
            priceSlider!.SetSelectedMinValue(currentMin);
            priceSlider!.SetSelectedMaxValue(currentMax);

            // The label reads the two selected ends formatted by the session currency. If the
            // session has no currency, each side is empty.
            _priceTextView!.Text = $"{ClientSession.Current?.ContentConfig?.Currency?.FormattedPrice((double)currentMin)} - {ClientSession.Current?.ContentConfig?.Currency?.FormattedPrice((double)currentMax)}";
            ViewModel.PriceFilterAdjustedAnalyticsEvent((int)currentMin, (int)currentMax);
        }

        /// <summary>
        /// Half opacity marks the slider as busy while it is disabled.
        /// </summary>
        private void DisablePriceSlider()
        {
            priceSlider!.Alpha = 0.5f;
            priceSlider!.Enabled = false;
            priceSlider!.Clickable = false;
        }

        private void EnablePriceSlider()
        {
            priceSlider!.Alpha = 1f;
            priceSlider!.Enabled = true;
            priceSlider!.Clickable = true;
        }

        /// <summary>
        /// Assigned to ViewModel.GetResults. Looks up the results fragment by tag in the active
        /// tab's fragment manager, falling back to the activity's manager. If that fragment is not
        /// found, nothing happens.
        /// </summary>
        private async void ApplyFilter(string? apiUrl, bool excludeResults)
        {
            var searchResultsFragment = (SearchResultsBaseFragmentV2?)((Activity as StartTabbedActivity)?.GetActiveTabFragmentManager() ?? Activity!.SupportFragmentManager).FindFragmentByTag("SearchResultsFragment");

            if (searchResultsFragment is not null)
            {
                // The results view model receives the same filter list instance, and its filter
                // button is refreshed before this fragment closes.
                searchResultsFragment.ViewModel.SearchFilters = ViewModel.SearchFilters;
                searchResultsFragment.UpdateFilterOptionButton();

                // Set true in the constructor, so this fragment is popped before results reload.
                if (ViewModel.IsModal)
                {
                    Activity!.SupportFragmentManager.PopBackStack();
                }

                searchResultsFragment.ScrollToTop();

                // Results are reloaded first, and product summaries are loaded after the search
                // completes.
                await searchResultsFragment.ViewModel.LoadSearchAsync(true);

                await searchResultsFragment.ViewModel.LoadProductSummariesAsync();
            }
        }

        /// <summary>
        /// Rebuilds the brand options for the current search term and hands them to the adapter.
        /// </summary>
        private void UpdateBrandsFilterOptions()
        {
            ViewModel.UpdateFilteredBrands(searchTerm, true);

            filterOptionsAdapter!.SetBrandsData(ViewModel.FilteredBrandOptions);
            // Removing before adding keeps a single instance of the section decoration attached,
            // however often this runs.
            filterOptionsRecyclerView!.RemoveItemDecoration(recyclerSectionItemDecoration);
            filterOptionsRecyclerView.AddItemDecoration(recyclerSectionItemDecoration);
        }

        /// <summary>
        /// For clearance searches, removes the filter named "price" (case-insensitive via ToLower)
        /// from the shared list. It is called again after selections, so a price filter present in
        /// the list afterwards is dropped again.
        /// </summary>
        private void SaleClearanceCheckPriceSlider()
        {
            if (ViewModel.SearchType.IsClearance())
            {
                var price = ViewModel.SearchFilters.FirstOrDefault(filter => filter.Name.ToLower() == "price");

                if (price != null)
                {
                    ViewModel.SearchFilters.Remove(price);
                }
            }
        }

        /// <summary>
        /// Header and button clicks. The keyboard is hidden first for every click. The view's id
        /// selects Cancel, Clear All, Apply or price Reset.
        /// </summary>
        public async void OnClick(View? v)
        {
            HideKeyboard();

            if (v!.Id == Resource.Id.cancelTextView)
            {
                Android.Util.Log.Debug("TabbedFilter", "Close Button Pressed");

                // Cancel only closes the screen and sends the cancel event; it does not call the
                // view model's apply step.
                Activity!.SupportFragmentManager.PopBackStack();
                ViewModel.FiltersCancelledEvent();
            }
            else if (v.Id == Resource.Id.clearAllTextView)
            {
                await ClearAllTextViewClickAsync();
            }
            else if (v.Id == Resource.Id.viewResultsButton)
            {
                // Apply hands the selection to the view model, then sends the apply-filters
                // analytics event.
                ViewModel.ApplySelection();
                ViewModel.ApplyFiltersAnalyticsEvent();
            }
            else if (v.Id == Resource.Id.priceResetButton)
            {
                await ResetPriceFiltersAsync();
            }
        }

        /// <summary>
        /// Clears every filter through the view model, then restores the open category, refreshes
        /// both lists and buttons, resets the price UI for the current mode and re-evaluates both
        /// notices.
        /// </summary>
        private async Task ClearAllTextViewClickAsync()
        {
            Android.Util.Log.Debug("TabbedFilter", "ClearAll Button Pressed");

            // The open category's name is captured before clearing, because clearing can change
            // the list and invalidate currentlyOpenIndex.
            var selectedCategoryFilterName = isCollapsed ? ViewModel.SearchFilters?.ElementAtOrDefault(currentlyOpenIndex)?.Name : string.Empty;
            selectedCategoryFilterName ??= string.Empty;

            await ViewModel.ClearFiltersAsync();
            if (isCollapsed)
            {
                // The category is found again by exact name. For example, "Colour" at index 4
                // before clearing and at index 2 after means both adapters switch to 2. If it has
                // gone, the index is -1.
                currentlyOpenIndex = ViewModel.SearchFilters.FindIndex(x => x.Name == selectedCategoryFilterName);
                filterCategoriesAdapter!.CategoryPosition = currentlyOpenIndex;
                filterOptionsAdapter!.CategoryPosition = currentlyOpenIndex;

                // For brands, the search is also reset and the brand list rebuilt so no stale
                // filtered subset remains.
                if (selectedCategoryFilterName.Equals("brand", StringComparison.InvariantCultureIgnoreCase))
                {
                    searchTerm = string.Empty;
                    UpdateBrandsFilterOptions();
                }

                filterOptionsAdapter.NotifyDataSetChanged();
            }

            ViewModel.ClearAllFiltersAnalyticsEvent();

            // The categories adapter recomputes its first non-stock row, since clearing can change
            // which categories are listed.
            filterCategoriesAdapter!.UpdateFirstNonStockItemPosition();
            filterCategoriesAdapter.NotifyDataSetChanged();

            UpdateViewResultsButton();
            UpdateClearAllTextButton();
            if (_isFromHorizontalFilter)
            {
                UpdatePriceFilterPickers();
            }
            else
            {
                UpdatePriceSliderValues();
            }
            ToggleMaxFiltersNotification(ViewModel.ShouldShowMaxNotification);
            ToggleNoResultsAlert();
        }

        /// <summary>
        /// Opens the Min picker. Choices run from the filter's minimum toward the current upper
        /// selection. Picking one changes only the lower end and keeps _toFilterPrice as the upper
        /// end.
        /// </summary>
        private void MinPriceDropDown_Click(object sender, EventArgs e)
        {
            Filter? priceFilter = ViewModel?.SearchFilters?.FirstOrDefault(f => f.Type == FilterType.Price);

            var max = priceFilter!.Max.HasValue ? priceFilter.Max.Value : 0;
            var currentMax = priceFilter.SelectedMax.HasValue ? priceFilter.SelectedMax.Value : max;

            // startPosition 0 includes the filter minimum itself as the first choice.
            UpdatePriceRangeValues(priceFilter.Min ?? 0, (int)currentMax, 0);

            // Each value is formatted the same way the drop-down texts format prices.
            var choiceItems = _priceRangeValues.Select(price => _priceFormatter.FormatPrice(price, false)).ToArray();

            ShowPriceFilterDialog(
                choiceItems,
                (sender, e) => PriceDialog_ChoiceSelectedAsync(_priceRangeValues![e.Which], _toFilterPrice).FireAndForget());
        }

        /// <summary>
        /// Opens the Max picker. Choices start one step above the current lower selection and end
        /// at the filter maximum, and _fromFilterPrice is kept as the lower end.
        /// </summary>
        private void MaxPriceDropDown_Click(object sender, EventArgs e)
        {
            Filter? priceFilter = ViewModel?.SearchFilters?.FirstOrDefault(f => f.Type == FilterType.Price);

            var min = priceFilter!.Min.HasValue ? priceFilter.Min.Value : 0;
            var currentMin = priceFilter.SelectedMin.HasValue ? priceFilter.SelectedMin.Value : min;

            // startPosition 1 skips the current lower value, so the upper choice is always above
            // it.
            UpdatePriceRangeValues((int)currentMin, (int)priceFilter.Max!.Value, 1);

            var choiceItems = _priceRangeValues.Select(price => _priceFormatter.FormatPrice(price, false)).ToArray();

            ShowPriceFilterDialog(
                choiceItems,
                (sender, e) => PriceDialog_ChoiceSelectedAsync(_fromFilterPrice, _priceRangeValues![e.Which]).FireAndForget());
        }

        /// <summary>
        /// Applies a picked range, logs it, then refreshes the drop-downs, the Apply button and the
        /// categories list on the UI thread, because ConfigureAwait(false) may resume elsewhere.
        /// </summary>
        private async Task PriceDialog_ChoiceSelectedAsync(int lower, int upper)
        {
            await ViewModel.PriceRangeChange(lower, upper).ConfigureAwait(false);
            ViewModel.PriceFilterAdjustedAnalyticsEvent(lower, upper);
            var activity = Activity;
            activity?.RunOnUiThread(new Action(() =>
            {
                UpdatePriceFilterPickers();
                UpdateViewResultsButton();
                filterCategoriesAdapter!.NotifyDataSetChanged();
            }));
        }

        /// <summary>
        /// Writes a two-line value: the label, a line break, then the formatted price. The label
        /// line is shrunk to 80% and set in the medium font weight.
        /// </summary>
        private void SetPriceDropDownText(TextView textView, string text, int price)
        {
            var priceText = new SpannableString($"{text}\n{_priceFormatter.FormatPrice(price, false)}");
            // Both spans cover only the label's characters, from 0 to text.Length, so the price
            // line keeps the view's own size and font.
            priceText.SetSpan(new RelativeSizeSpan(0.8f), 0, text.Length, SpanTypes.ExclusiveExclusive);
            priceText.SetSpan(new TypefaceSpanWithCustomFont(ValvaVexFontWeight.Medium), 0, text.Length, SpanTypes.ExclusiveExclusive);
            textView.SetText(priceText, TextView.BufferType.Spannable);
        }

        /// <summary>
        /// Restores the full price range for the current mode, then re-selects the price category
        /// in both adapters and refreshes the lists and Apply button.
        /// </summary>
        private async Task ResetPriceFiltersAsync()
        {
            if (_isFromHorizontalFilter)
            {
                // Picker mode resets to the bounds captured in InitPriceComponent, not to bounds
                // re-read from the current filter.
                await ViewModel.PriceRangeChange(_minFilterPrice, _maxFilterPrice);
                UpdatePriceFilterPickers();
            }
            else
            {
                priceSlider!.ResetSelectedValues();
                // With a right-to-left language, the slider's absolute maximum is passed as the
                // first argument and the minimum as the second.
                if (ClientSession.Current?.Country?.SelectedLanguage?.IsRightToLeft == true)
                {
                    await ViewModel.PriceRangeChange((int)priceSlider!.GetAbsoluteMaxValue(), (int)priceSlider!.GetAbsoluteMinValue());
                }
                else
                {
                    await ViewModel.PriceRangeChange((int)priceSlider!.GetAbsoluteMinValue(), (int)priceSlider!.GetAbsoluteMaxValue());
                }
                UpdatePriceSliderValues();
            }

            // The price category is located by case-insensitive name; if it is absent, the index
            // is -1.
            var index = ViewModel.SearchFilters.IndexOf(filter => string.Equals(filter.Name, "price", StringComparison.OrdinalIgnoreCase));

            filterCategoriesAdapter!.CategoryPosition = index;
            filterOptionsAdapter!.CategoryPosition = index;

            filterOptionsAdapter.NotifyDataSetChanged();

            filterCategoriesAdapter.UpdateFirstNonStockItemPosition();
            filterCategoriesAdapter.NotifyDataSetChanged();
            UpdateViewResultsButton();
        }

        /// <summary>
        /// Handles row taps from both lists. Non-stock category rows open that category. Stock
        /// category rows toggle that filter's first option directly. Option rows toggle the tapped
        /// option. A search-bar row filters the brand list by the typed text.
        /// </summary>
        public async void RecyclerViewClickListener(View? v, RecyclerView.ViewHolder? viewHolder, int position)
        {
            // Taps arriving while a previous tap is still awaiting the view model are dropped.
            if (loadingOption)
            {
                return;
            }

            // Negative positions skip the selection handling; a search-bar tap is still processed
            // below.
            if (position >= 0)
            {
                loadingOption = true;

                switch (viewHolder)
                {
                    case NonStockViewHolder:
                        ShowOption(position);
                        break;

                    // A stock row toggles its filter's first option without opening the category,
                    // then refreshes everything a selection can affect.
                    case StockViewHolder:
                        Filter? loadFilter = ViewModel.SearchFilters.ElementAtOrDefault(position);

                        await ViewModel.FilterSelectedAsync(loadFilter?.Options?.FirstOrDefault(), loadFilter!.DisplayName);

                        SendToggleFilterGAEvent(position, 0);

                        // Runs again because the selection may have produced a filter list that
                        // contains a price filter.
                        SaleClearanceCheckPriceSlider();

                        filterCategoriesAdapter!.UpdateFirstNonStockItemPosition();
                        filterCategoriesAdapter.NotifyDataSetChanged();
                        filterOptionsAdapter!.NotifyDataSetChanged();

                        ToggleMaxFiltersNotification(ViewModel.ShouldShowMaxNotification);
                        UpdateViewResultsButton();
                        UpdateClearAllTextButton();
                        HideKeyboard();

                        if (_isFromHorizontalFilter)
                        {
                            UpdatePriceFilterPickers();
                        }
                        else
                        {
                            UpdatePriceSliderValues();
                        }

                        // Sends a select or deselect analytics event carrying the filter's display
                        // name and the name of the currently open category.
                        if (loadFilter?.Options?.FirstOrDefault()?.Selected != null)
                        {
                            Dictionary<object, object> metadataDeselect = new Dictionary<object, object>();
                            metadataDeselect.Add("filter_option_deselect", loadFilter!.DisplayName);
                            metadataDeselect.Add("expand_filter_open", ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex)?.Name);

                            _analytics.SendEventToFirebase("filter", metadataDeselect);
                        }
                        else
                        {
                            Dictionary<object, object> metadataSelect = new Dictionary<object, object>();
                            metadataSelect.Add("filter_option_select", loadFilter!.DisplayName);
                            metadataSelect.Add("expand_filter_open", ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex)?.Name);

                            _analytics.SendEventToFirebase("filter", metadataSelect);
                        }
                        break;

                    // The tapped option shows a spinner while the view model applies the change.
                    case OptionViewHolderV2 optionViewHolder:
                        optionViewHolder.ShowLoadingSpinner();

                        Filter? nonStockfilter = ViewModel.SearchFilters.ElementAtOrDefault(filterOptionsAdapter!.CategoryPosition);
                        // With a search bar, positions index the filtered brand list; otherwise
                        // they index the open category's own options.
                        FilterOption? filterOption = filterOptionsAdapter!.HasSearchBarInOptions ? ViewModel.FilteredBrandOptions.ElementAtOrDefault(position) : nonStockfilter?.Options?.ElementAtOrDefault(position);
                        var initialFilterOptionsCount = ViewModel.SearchFilters.Count();

                        // While the max-filters notice is showing, only options that are already
                        // selected go through, so the user can deselect but not add.
                        if (!maxNotificationShowing || (maxNotificationShowing && filterOption.Selected))
                        {
                            await ViewModel.FilterSelectedAsync(filterOption, nonStockfilter?.Name);
                        }

                        SaleClearanceCheckPriceSlider();

                        // When the number of filters changes, the open category is found again by
                        // case-insensitive name and both adapters are pointed at its new index.
                        if (ViewModel.SearchFilters.Count() != initialFilterOptionsCount)
                        {
                            for (var i= 0; i < ViewModel.SearchFilters.Count(); i++)
                            {
                                if (nonStockfilter?.Name?.ToLower() == ViewModel.SearchFilters?.ElementAtOrDefault(i)?.Name?.ToLower())
                                {
                                    currentlyOpenIndex = i;
                                    filterCategoriesAdapter!.CategoryPosition = i;
                                    filterOptionsAdapter!.CategoryPosition = i;
                                }
                            }
                        }

                        filterCategoriesAdapter!.UpdateFirstNonStockItemPosition();
                        filterCategoriesAdapter.NotifyDataSetChanged();
                        // Search-bar categories are re-sorted and their search reset, so the list
                        // is rebuilt and only the tapped row is redrawn.
                        if (filterOptionsAdapter.HasSearchBarInOptions)
                        {
                            ViewModel.GetSortedFilterOptions(ViewModel.SearchFilters.ElementAtOrDefault(filterOptionsAdapter.CategoryPosition)?.Name?.ToLower());

                            searchTerm = string.Empty;
                            ViewModel.UpdateFilteredBrands(searchTerm, true);

                            filterOptionsAdapter.SetBrandsData(ViewModel.FilteredBrandOptions);
                            if (string.IsNullOrEmpty(searchTerm))
                            {
                                var brandFilterOption = ViewModel.FilteredBrandOptions.ElementAtOrDefault(position);
                                if (brandFilterOption?.Selected == true)
                                {
                                    ViewModel.AddFilterAnalyticsEvent(nonStockfilter?.Name, position);
                                }
                                else if (brandFilterOption?.Selected == false)
                                {
                                    ViewModel.RemoveFilterAnalyticsEvent(nonStockfilter?.Name, position);
                                }
                            }
                            else
                            {
                                if (ViewModel.FilteredBrandOptions.ElementAtOrDefault(position).Selected)
                                {
                                    ViewModel.KeywordSearchFilterSelectedAnalyticsEvent(searchTerm, filterOption.Name);
                                }
                            }
                            // Only the tapped row is redrawn for search-bar categories.
                            filterOptionsAdapter.NotifyItemChanged(position);
                        }
                        else
                        {
                            // Plain option lists are fully redrawn, and the add or remove
                            // analytics event is chosen from the option's new state.
                            filterOptionsAdapter!.NotifyDataSetChanged();
                            SendToggleFilterGAEvent(filterOptionsAdapter!.CategoryPosition, position);
                        }
                        ToggleMaxFiltersNotification(ViewModel.ShouldShowMaxNotification);
                        HideKeyboard();
                        UpdateViewResultsButton();
                        UpdateClearAllTextButton();
                        break;
                }

                // Cleared only after all awaited work and refreshes for a valid position are done.
                loadingOption = false;
            }

            // This is for when the searchbar is clicked
            if (viewHolder is SearchBarViewHolder)
            {
                // For a search-bar row, the tapped view is treated as an EditText; if it is not
                // one, the term is empty.
                searchTerm = (v as Android.Widget.EditText)?.Text ?? string.Empty;

                // Section headers are shown only for the unfiltered brand list and removed while a
                // search term is active.
                if (string.IsNullOrEmpty(searchTerm))
                {
                    filterOptionsRecyclerView!.AddItemDecoration(recyclerSectionItemDecoration);
                }
                else
                {
                    filterOptionsRecyclerView!.RemoveItemDecoration(recyclerSectionItemDecoration);
                }

                ViewModel.UpdateFilteredBrands(searchTerm, true);

                filterOptionsAdapter!.SetBrandsData(ViewModel.FilteredBrandOptions);
            }
        }

        /// <summary>
        /// Sends an add event when the option is now selected, or a remove event when it is not.
        /// Nothing is sent if the filter or option does not exist.
        /// </summary>
        private void SendToggleFilterGAEvent(int categoryPosition, int position)
        {
            Filter? filter = ViewModel.SearchFilters.ElementAtOrDefault(categoryPosition);
            if (filter is not null)
            {
                if (filter!.Options.ElementAtOrDefault(position)?.Selected ?? false)
                {
                    ViewModel.AddFilterAnalyticsEvent(filter?.Name, position);
                }
                else if (filter!.Options.ElementAtOrDefault(position)?.Selected == false)
                {
                    ViewModel.RemoveFilterAnalyticsEvent(filter?.Name, position);
                }
            }
        }

        /// <summary>
        /// Shows the view model's results title, and disables and restyles the button when
        /// TotalResults is zero or negative.
        /// </summary>
        private void UpdateViewResultsButton()
        {
            viewResultsButton!.Text = ViewModel.ViewResultsTitle;

            if (ViewModel.TotalResults <= 0)
            {
                viewResultsButton.Enabled = false;
                _buttonStyleApplicator.ApplyStyle(viewResultsButton, "PLPTabbedFilterDisabledViewResultsButton");
            }
            else
            {
                viewResultsButton.Enabled = true;
                _buttonStyleApplicator.ApplyStyle(viewResultsButton, "PLPTabbedFilterViewResultsButton");
            }
        }

        /// <summary>
        /// Clear All is usable only while at least one filter is selected. Invisible rather than
        /// Gone keeps the header row's layout unchanged.
        /// </summary>
        private void UpdateClearAllTextButton()
        {
            if (ViewModel.SelectedFilterCount != 0)
            {
                clearAllTextView!.Enabled = true;
                clearAllTextView.Visibility = ViewStates.Visible;
            }
            else
            {
                clearAllTextView!.Enabled = false;
                clearAllTextView.Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Opens the category at position: updates both adapters, resets the search, configures
        /// brand or sofa-range search, swaps price or options content, refreshes notices, collapses
        /// the layout on first use and logs the open.
        /// </summary>
        private void ShowOption(int position)
        {
            filterCategoriesAdapter!.CategoryPosition = position;
            filterOptionsAdapter!.CategoryPosition = position;

            // The previously open row is redrawn before currentlyOpenIndex moves, so both the old
            // and the new category rows update their highlight.
            filterCategoriesAdapter!.NotifyItemChanged(currentlyOpenIndex);
            filterCategoriesAdapter.NotifyItemChanged(position);

            currentlyOpenIndex = position;
            searchTerm = string.Empty;

            // ElementAt throws when position is outside the filter list, unlike the
            // ElementAtOrDefault lookups below.
            ViewModel.FilterTrayExpandedEvent(ViewModel.SearchFilters.ElementAt(currentlyOpenIndex).Name);

            filterOptionsAdapter!.IsBrands = string.Equals(ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex)?.Name, "brand", StringComparison.OrdinalIgnoreCase);
            // The sofa-range search bar is enabled only for a category named "sofarange" and only
            // when the horizontal filter is active.
            filterOptionsAdapter.IsSofaRangeAndShouldShowSearchBar = string.Equals(ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex)?.Name, "sofarange", StringComparison.OrdinalIgnoreCase) && ViewModel.ShouldShowHorizontalFilter();
            recyclerSectionItemDecoration!.IsBrands = filterOptionsAdapter.IsBrands;

            // Search-bar categories get sorted options and a fresh brand list with section
            // headers; other categories drop the brand flag and the headers.
            if (filterOptionsAdapter.HasSearchBarInOptions)
            {
                ViewModel.GetSortedFilterOptions(ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex)?.Name?.ToLower());

                searchTerm = string.Empty;
                UpdateBrandsFilterOptions();
            }
            else
            {
                filterOptionsAdapter.IsBrands = false;
                filterOptionsRecyclerView!.RemoveItemDecoration(recyclerSectionItemDecoration);
            }

            filterOptionsAdapter.NotifyDataSetChanged();

            // Runs after the adapter refresh so the price controls and the no-results label match
            // the newly opened category.
            TogglePriceComponentVisibility();
            ToggleNoResultsAlert();

            if (!isCollapsed)
            {
                ShowFilterOptionsRecyclerView();
            }

            ToggleMaxFiltersNotification(ViewModel.ShouldShowMaxNotification);
            HideKeyboard();

            Filter? filter = ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex);
            // Opening the "iSort" category logs a sort-box open; any other category logs a filter
            // expand with its name.
            if (string.Equals(filter?.Name, "iSort", StringComparison.OrdinalIgnoreCase))
            {
                _analytics.SendEventToFirebase("PLP", "sort_box", "Open");
            }
            else
            {
                _analytics.SendEventToFirebase("filter", "expand_filter_open", filter?.Name);
            }
        }

        /// <summary>
        /// Stores the current selection into _fromFilterPrice and _toFilterPrice and writes the Min
        /// and Max drop-down texts. It returns early without a price filter.
        /// </summary>
        private void UpdatePriceFilterPickers()
        {
            Filter? priceFilter = ViewModel?.SearchFilters?.FirstOrDefault(f => f.Type == FilterType.Price);

            if (priceFilter is null)
            {
                return;
            }

            var min = priceFilter.Min.HasValue ? priceFilter.Min.Value : 0;
            var max = priceFilter.Max.HasValue ? priceFilter.Max.Value : 0;

            // An unset selection falls back to the bound, and casting to int drops any fraction.
            // For example, SelectedMin null with Min 50 gives 50.
            _fromFilterPrice = (int)(priceFilter.SelectedMin.HasValue ? priceFilter.SelectedMin.Value : min);
            _toFilterPrice = (int)(priceFilter.SelectedMax.HasValue ? priceFilter.SelectedMax.Value : max);

            SetPriceDropDownText(_minPriceDropDown!, _translationProvider.Translate("Min."), _fromFilterPrice);
            SetPriceDropDownText(_maxPriceDropDown!, _translationProvider.Translate("Max."), _toFilterPrice);
        }

        /// <summary>
        /// Builds picker choices in fixed steps from lower, capping each at upper. The step count
        /// rounds up so a partial last step still reaches upper.
        /// </summary>
        private void UpdatePriceRangeValues(int lower, int upper, int startPosition)
        {
            var range = upper - lower;
            var stepSize = ViewModel.PriceFilterPickerStepSize;

            // Worked example: lower 100, upper 550, step 100 gives range 450 and steps 4 + 1 = 5.
            // Start 0 yields 100, 200, 300, 400, 500; start 1 yields 200, 300, 400, 500, 550.
            // Equal bounds give an empty array.
            var steps = (range / stepSize) + (range % stepSize == 0 ? 0 : 1);

            _priceRangeValues = Enumerable.Range(startPosition, steps).Select(i => Math.Min(lower + i * stepSize, upper)).ToArray();
        }

        /// <summary>
        /// Shows a single-choice list dialog with a translated title. Choosing an item runs
        /// choiceHandler with its index. Cancel only closes the dialog.
        /// </summary>
        private void ShowPriceFilterDialog(string[] choiceItems, EventHandler<DialogClickEventArgs> choiceHandler)
        {
            new AlertDialog.Builder(Context!, Resource.Style.PriceFilterAlertDialogStyle)
                .SetTitle(_translationProvider.Translate("Select a Price"))
                .SetItems(choiceItems, choiceHandler)
                .SetNegativeButton(_translationProvider.Translate("Cancel"), (sender, e) => { })
                .Create()
                .Show();
        }
    }
}
