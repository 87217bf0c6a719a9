/*
 * Runs a modal filter screen for search results, with a column of filter categories and, beside
 * it, either the options of the opened category or a price control. The price control is a range
 * slider, or, when the view model asks for the horizontal filter, two drop-downs whose choices are
 * shown in dialogs. Each tap is passed to the SearchFilterViewModel, which updates the filter
 * state and result count. The fragment then refreshes both adapters, the buttons, the
 * notifications and the price control. currentlyOpenIndex and the CategoryPosition of both
 * adapters are kept pointing at the same category. ApplyFilter is installed as the view model's
 * GetResults callback, and it hands the filters to the results fragment and reloads the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using AndroidX.Transitions;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Adapters.TabbedFilters;
using Next.Droid.Platform.Controls;
using Next.Droid.Platform.Interfaces;
using TelmeZo.Extensions;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms.Platform.Android;
using static TelmeZo.Extensions.StringExtensions;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Android.Runtime;
using Android.Graphics.Drawables;

namespace Next.Droid.Fragments.SearchResults
{
    /// <summary>
    /// The fragment handles its own header and button clicks through OnClick, and every row tap
    /// from both adapters through RecyclerViewClickListener.
    /// </summary>
    public class TabbedFiltersFragment : BaseViewModelFragment<SearchFilterViewModel>, View.IOnClickListener, IRecyclerViewClickListener
    {
        private readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IPixelDipConverterProvider _pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();

        /// <summary>
        /// Index into ViewModel.SearchFilters of the category whose options are shown. ShowOption
        /// sets it, and it is re-derived by name after ClearAll, or whenever a selection changes
        /// the number of categories.
        /// </summary>
        private int currentlyOpenIndex;
        /// <summary>
        /// True once the category column has been narrowed by ShowFilterOptionsRecyclerView.
        /// ShowOption only runs that transition while this is false, and OnResume sets it back to
        /// false.
        /// </summary>
        private bool isCollapsed;
        /// <summary>
        /// Re-entry guard for RecyclerViewClickListener, so a second tap is ignored while an
        /// awaited selection is still running.
        /// </summary>
        private bool loadingOption;
        /// <summary>
        /// Mirrors the last ToggleMaxFiltersNotification call. While it is true, option taps can
        /// only act on options already selected.
        /// </summary>
        private bool maxNotificationShowing;
        /// <summary>
        /// Current text of the brand search bar. It is reset to empty whenever a category is opened
        /// or all filters are cleared, and it is passed to UpdateFilteredBrands on every refresh.
        /// </summary>
        private string searchTerm = string.Empty;
        /// <summary>
        /// Chosen once in OnCreateView, before any view lookup. When true, the drop-down pickers
        /// are used and priceSlider is never created, so every slider call is guarded by this flag
        /// being false.
        /// </summary>
        private bool _isFromHorizontalFilter;
        /// <summary>
        /// Price choices for the drop-down dialog that is currently open. UpdatePriceRangeValues
        /// rebuilds it before each dialog is shown, and the dialog handler indexes it by the tapped
        /// row.
        /// </summary>
        private int[] _priceRangeValues = Array.Empty<int>();

        private TabbedFilterInfo tabbedFilterInfo;
        /// <summary>
        /// Section header decoration for the brand list. It is attached only while brand-style
        /// options are shown without a search term.
        /// </summary>
        private RecyclerSectionItemDecoration recyclerSectionItemDecoration;
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IPriceFormatter _priceFormatter = Ioc.Default.GetRequiredService<IPriceFormatter>();

        private IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
        private IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();

        private ConstraintLayout tabbedFiltersRootConstraintLayout;
        private TextView maxFiltersNotificationTextView;
        private TextView cancelTextView;
        private TextView titleTextView;
        private TextView clearAllTextView;
        private TextView noResultsTextView;
        private TextView _priceTextView;
        private Button _priceResetButton;
        private Button viewResultsButton;
        private RecyclerView filterCategoriesRecyclerView;
        private RecyclerViewStickyHeaderSearchBarSupport filterOptionsRecyclerView;
        private FilterOptionsAdapter filterOptionsAdapter;
        private FilterCategoriesAdapter filterCategoriesAdapter;
        private View mainBorder;
        private AndroidX.ConstraintLayout.Widget.Guideline filterMenusDividerGuideLine;
        private ImageView _headerBackgroundImageView;
        private ImageView filterCategoryBackgroundImageView;
        private RangeSliderControl priceSlider;

        private TextViewWithCustomFont _minPriceDropDown;
        private TextViewWithCustomFont _maxPriceDropDown;
        private LinearLayout _priceDropDownLinearLayout;

        /// <summary>
        /// Picker bounds and current choices in whole units, filled by UpdatePriceFilterPickers.
        /// The min and max are the full range, and from and to are the selected ends.
        /// </summary>
        private int _minFilterPrice;
        private int _maxFilterPrice;
        private int _fromFilterPrice;
        private int _toFilterPrice;

        /// <summary>
        /// 13 dp converted to pixels once in the constructor, then used as the margin for price and
        /// no-results views in every constraint change.
        /// </summary>
        private readonly int filterMargin;

        protected override int LayoutResource => Resource.Layout.layout_tabbed_filter;

        /// <summary>
        /// Set back to false in OnStart. Other code may set it to true before the fragment is
        /// shown.
        /// </summary>
        public bool IsFragmentAdded { get; set; }

        /// <summary>
        /// Optional name of the category to open on creation. It is matched case-insensitively in
        /// OnCreateView and then cleared.
        /// </summary>
        public string SelectedFilter { get; set; }

        private readonly Action<string, bool> _closeCallback;

        /// <summary>
        /// The screen is put in modal mode at construction, which ApplyFilter later uses to pop it
        /// off the back stack.
        /// </summary>
        public TabbedFiltersFragment(Action<string, bool> closeCallback)
        {
            filterMargin = _pixelDipConverter.GetPixelFromDips(13);
            _closeCallback = closeCallback;
            ViewModel.IsModal = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The order below matters. The horizontal flag must be known before FindViewsbyIds
            // applies styles, views must be found before the price control and adapters are built,
            // and the section decoration must exist before ShowOption uses it.
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _isFromHorizontalFilter = ViewModel.ShouldShowHorizontalFilter();
            FindViewsbyIds(view);
            SetOnClickListeners();
            InitPriceComponent();
            RecyclerViewSectionCallback sectionBarCallback = new RecyclerViewSectionCallback(ViewModel);
            recyclerSectionItemDecoration = new RecyclerSectionItemDecoration((int)Resources.GetDimension(Resource.Dimension.SearchSectionBarHeight), true, sectionBarCallback);

            // The price category is removed for sale clearance searches before the adapters are
            // built, so it never appears in the list.
            SaleClearanceCheckPriceSlider();

            filterCategoriesAdapter = new FilterCategoriesAdapter(ViewModel, this);
            filterCategoriesAdapter.ShowFilterOptionsRecyclerView = ShowFilterOptionsRecyclerView;
            filterCategoriesRecyclerView.SetAdapter(filterCategoriesAdapter);
            filterCategoriesRecyclerView.SetLayoutManager(new LinearLayoutManager(Context));

            filterOptionsAdapter = new FilterOptionsAdapter(ViewModel, this);
            filterOptionsRecyclerView.SetAdapter(filterOptionsAdapter);
            filterOptionsRecyclerView.SetLayoutManager(new LinearLayoutManager(Context));

            SetupNavigationHeader();
            UpdateViewResultsButton();
            UpdateClearAllTextButton();

            mainBorder.SetBackgroundColor(Color.Transparent);

            // From here on, the view model's GetResults callback goes to ApplyFilter on this
            // instance.
            ViewModel.GetResults = ApplyFilter;
            ViewModel.FiltersOpenedEvent(SelectedFilter);

            // When SelectedFilter names no category, selectedOrderIndex stays 0 and the first
            // category opens. For example, "Brand" matching a category named "brand" at index 3
            // opens index 3.
            if (!string.IsNullOrEmpty(SelectedFilter))
            {
                int selectedOrderIndex = 0;
                for (int i = 0; i < ViewModel.SearchFilters.Count; i++)
                {
                    if (string.Equals(ViewModel.SearchFilters[i].Name, SelectedFilter,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        selectedOrderIndex = i;
                        break;
                    }
                }

                ShowOption(selectedOrderIndex);
                // Cleared so that a later OnCreateView call opens the first-listed behaviour only
                // if SelectedFilter is set again.
                SelectedFilter = string.Empty;
            }

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Marks the root as important for accessibility and asks it to take accessibility
            // focus as soon as the screen starts.
            View.ImportantForAccessibility = ImportantForAccessibility.Yes;
            View.PerformAccessibilityAction(Android.Views.Accessibility.Action.Focus, null);
            IsFragmentAdded = false;
        }

        private void SetupNavigationHeader()
        {
            _labelStyleApplicator.ApplyStyle(titleTextView, "PLPTabbedFilterTitleLabel");
            _labelStyleApplicator.ApplyStyle(cancelTextView, "PLPTabbedFilterCancelLabel");
            _labelStyleApplicator.ApplyStyle(clearAllTextView, "PLPTabbedFilterClearAllLabel");
            _headerBackgroundImageView.SetBackgroundResource(Resource.Drawable.plp_filter_gradient);
        }

        /// <summary>
        /// In horizontal mode, this wires the two drop-downs and returns early, leaving priceSlider
        /// null. Otherwise it creates the slider in code, hidden (Gone), and places it with a
        /// ConstraintSet: below the price label, spanning from the end of the category column to
        /// the end of the options list.
        /// </summary>
        private void InitPriceComponent()
        {
            var constraintSet = new ConstraintSet();
            // The set is cloned from the live layout so that ApplyTo keeps every existing
            // constraint and only adds the slider's.
            constraintSet.Clone(tabbedFiltersRootConstraintLayout);

            if (_isFromHorizontalFilter)
            {
                _priceTextView.Text = _translationProvider.Translate($"Price Range:");
                _minPriceDropDown.Click += MinPriceDropDown_Click;
                _maxPriceDropDown.Click += MaxPriceDropDown_Click;

                UpdatePriceFilterPickers();
                return;
            }

            // The slider starts Gone. TogglePriceComponentVisibility shows it only while the price
            // category is open.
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
                ThumbDrawable = Resource.Drawable.thumb_custom,
                DefaultColor = new Color(ContextCompat.GetColor(Context, Resource.Color.grey_500)),
                ActiveColor = new Color(ContextCompat.GetColor(Context, Resource.Color.redOrange))
            };
            // Both thumbs share one handler, which sends the whole selected range to the view
            // model whichever end moved.
            priceSlider.LowerValueChanged += PriceSliderValueChanged;
            priceSlider.UpperValueChanged += PriceSliderValueChanged;
            tabbedFiltersRootConstraintLayout.AddView(priceSlider);

            constraintSet.Connect(priceSlider.Id, ConstraintSet.Top, _priceTextView.Id, ConstraintSet.Bottom);
            constraintSet.ConstrainDefaultHeight(priceSlider.Id, ConstraintSet.MatchConstraintWrap);
            constraintSet.Connect(priceSlider.Id, ConstraintSet.Start, filterCategoriesRecyclerView.Id, ConstraintSet.End);
            constraintSet.Connect(priceSlider.Id, ConstraintSet.End, filterOptionsRecyclerView.Id, ConstraintSet.End);

            constraintSet.ApplyTo(tabbedFiltersRootConstraintLayout);
            UpdatePriceSliderValues();
        }

        /// <summary>
        /// Bridges the slider's synchronous events to the async update. Errors go to FireAndForget
        /// rather than back to the event.
        /// </summary>
        private void PriceSliderValueChanged(object sender, EventArgs e)
        {
            if (sender is RangeSliderControl rangeSliderControl)
                PriceSliderValueChangedAsync(rangeSliderControl).FireAndForget(callerMemberName: nameof(PriceSliderValueChanged));
        }

        /// <summary>
        /// The slider is disabled during the view model call so that no new value is sent before
        /// the previous one has finished. ConfigureAwait(false) means the rest may run off the UI
        /// thread, so every view update is posted with RunOnUiThread, and only while the fragment
        /// still has an Activity.
        /// </summary>
        private async Task PriceSliderValueChangedAsync(RangeSliderControl priceSlider)
        {
            DisablePriceSlider();

            await ViewModel.PriceRangeChange((int)priceSlider.GetSelectedMinValue(), (int)priceSlider.GetSelectedMaxValue(), true)
                .ConfigureAwait(false);

            Activity?.RunOnUiThread(() =>
            {
                UpdateViewResultsButton();
                filterCategoriesAdapter.NotifyDataSetChanged();
                // The slider is re-read from the view model so that it shows the range and
                // selection the view model settled on.
                UpdatePriceSliderValues();
                EnablePriceSlider();
            });
        }

        public override void OnResume()
        {
            base.OnResume();
            isCollapsed = false;
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            // The keyboard is hidden before the base handles the new configuration.
            HideKeyboard();
            base.OnConfigurationChanged(newConfig);
        }

        private void FindViewsbyIds(View v)
        {
            tabbedFiltersRootConstraintLayout = v.FindViewById<ConstraintLayout>(Resource.Id.tabbed_filters_root_constraint_layout);
            maxFiltersNotificationTextView = v.FindViewById<TextView>(Resource.Id.max_filters_notification_text_view);
            cancelTextView = v.FindViewById<TextView>(Resource.Id.cancel_text_view);
            titleTextView = v.FindViewById<TextView>(Resource.Id.title_text_view);
            clearAllTextView = v.FindViewById<TextView>(Resource.Id.clear_all_text_view);
            filterCategoriesRecyclerView = v.FindViewById<RecyclerView>(Resource.Id.filter_categories_recycler_view);
            filterCategoryBackgroundImageView = v.FindViewById<ImageView>(Resource.Id.category_background_image_view);
            filterOptionsRecyclerView = v.FindViewById<RecyclerViewStickyHeaderSearchBarSupport>(Resource.Id.filter_options_recycler_view);
            filterMenusDividerGuideLine = v.FindViewById<Guideline>(Resource.Id.filter_menus_divider_guide_line);
            viewResultsButton = v.FindViewById<Button>(Resource.Id.view_results_button);
            mainBorder = v.FindViewById<View>(Resource.Id.main_border);
            noResultsTextView = v.FindViewById<TextView>(Resource.Id.no_results_text_view);
            _priceTextView = v.FindViewById<TextView>(Resource.Id.price_text_view);
            _priceResetButton = v.FindViewById<Button>(Resource.Id.price_reset_button);
            _headerBackgroundImageView = v.FindViewById<ImageView>(Resource.Id.header_background_image_view);
            _priceDropDownLinearLayout = v.FindViewById<LinearLayout>(Resource.Id.price_drop_down_linear_layout);
            _minPriceDropDown = v.FindViewById<TextViewWithCustomFont>(Resource.Id.min_price_drop_down);
            _maxPriceDropDown = v.FindViewById<TextViewWithCustomFont>(Resource.Id.max_price_drop_down);

            // Styling and translation run here because they need the views just found, and
            // ApplyStyling reads the flag set before this call.
            ApplyStyling(_isFromHorizontalFilter);
            SetupTranslations();
        }

        /// <summary>
        /// isSofas receives _isFromHorizontalFilter. The first branch styles the drop-downs and the
        /// label used for horizontal mode, and the second styles the slider label. Both branches
        /// style the reset button, the notification and the no-results text.
        /// </summary>
        private void ApplyStyling(bool isSofas)
        {
            if (isSofas)
            {
                _labelStyleApplicator.ApplyStyle(_priceTextView, "PlpTabbedFilterPriceRangeLabel");
                _labelStyleApplicator.ApplyStyle(_minPriceDropDown, "FavTableViewCellSizePickerTextButton");
                _labelStyleApplicator.ApplyStyle(_maxPriceDropDown, "FavTableViewCellSizePickerTextButton");
                _buttonStyleApplicator.ApplyStyle(_priceResetButton, "PlpTabbedFilterSofasPriceResetButton");
            }
            else
            {
                _labelStyleApplicator.ApplyStyle(_priceTextView, "PLPTabbedFilterPriceSliderLabel");
                _buttonStyleApplicator.ApplyStyle(_priceResetButton, "PLPTabbedFilterPriceResetButton");
            }

            _labelStyleApplicator.ApplyStyle(maxFiltersNotificationTextView, "PLPTabbedFilterNotificationLabel");
            _labelStyleApplicator.ApplyStyle(noResultsTextView, "PLPTabbedFilterNotificationLabel");
        }

        /// <summary>
        /// Each view's own layout text is used as the translation key and replaced in place, so
        /// calling this twice would translate already translated text.
        /// </summary>
        private void SetupTranslations()
        {
            maxFiltersNotificationTextView.Text = maxFiltersNotificationTextView.Text.Translate();
            cancelTextView.Text = cancelTextView.Text.Translate();
            titleTextView.Text = titleTextView.Text.Translate();
            clearAllTextView.Text = clearAllTextView.Text.Translate();
            noResultsTextView.Text = noResultsTextView.Text.Translate();
            _priceResetButton.Text = _priceResetButton.Text.Translate();
        }

        private void SetOnClickListeners()
        {
            cancelTextView.SetOnClickListener(this);
            clearAllTextView.SetOnClickListener(this);
            viewResultsButton.SetOnClickListener(this);
            _priceResetButton.SetOnClickListener(this);
        }

        /// <summary>
        /// Narrows the category column by moving the divider guideline to 33% of the width,
        /// animated over 200 ms. The two recycler views are excluded from the transition so that
        /// their rows are not animated. BeginDelayedTransition must come before ApplyTo for the
        /// constraint change to animate. CollapsedView is set on the adapter first, so the
        /// refreshed rows draw in their collapsed form.
        /// </summary>
        public void ShowFilterOptionsRecyclerView()
        {
            isCollapsed = true;
            mainBorder.SetBackgroundColor(_colorResources.Grey500Color.ToAndroid());
            filterCategoriesAdapter.NotifyDataSetChanged();
            filterCategoryBackgroundImageView.SetBackgroundColor(Color.Rgb(247, 247, 247));
            var constraintSet = new ConstraintSet();

            AutoTransition autoTransition = new AutoTransition();
            autoTransition.SetDuration(200);
            autoTransition.ExcludeChildren(filterCategoriesRecyclerView.Id, true);
            autoTransition.ExcludeChildren(filterOptionsRecyclerView.Id, true);

            filterCategoriesAdapter.CollapsedView = true;
            constraintSet.Clone(tabbedFiltersRootConstraintLayout);
            constraintSet.SetGuidelinePercent(filterMenusDividerGuideLine.Id, (float)0.33);
            TransitionManager.BeginDelayedTransition(tabbedFiltersRootConstraintLayout, autoTransition);
            constraintSet.ApplyTo(tabbedFiltersRootConstraintLayout);
        }

        /// <summary>
        /// Moves the notification rather than changing its visibility. Shown, its top sits below
        /// the title. Hidden, its top is tied to the root's top. The flag records which state was
        /// chosen.
        /// </summary>
        public void ToggleMaxFiltersNotification(bool shouldShow)
        {
            var constraintSet = new ConstraintSet();
            constraintSet.Clone(tabbedFiltersRootConstraintLayout);

            if (shouldShow)
            {
                constraintSet.Connect(maxFiltersNotificationTextView.Id, ConstraintSet.Top, titleTextView.Id, ConstraintSet.Bottom);
                maxNotificationShowing = true;
            }
            else
            {
                constraintSet.Connect(Resource.Id.max_filters_notification_text_view, ConstraintSet.Top, tabbedFiltersRootConstraintLayout.Id, ConstraintSet.Top);
                maxNotificationShowing = false;
            }

            constraintSet.ApplyTo(tabbedFiltersRootConstraintLayout);
        }

        /// <summary>
        /// Shows the no-results text (0 = VISIBLE) only when the open category exists and has an
        /// options list with a count of 0. A missing category or a null list compares as not equal
        /// to 0, so the text is set GONE (8) and anchored above the options list.
        /// </summary>
        private void ToggleNoResultsAlert()
        {
            var constraintSet = new ConstraintSet();
            constraintSet.Clone(tabbedFiltersRootConstraintLayout);
            if (ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex)?.FilterOptions?.Count == 0)
            {
                constraintSet.SetVisibility(noResultsTextView.Id, 0);
                constraintSet.Clear(noResultsTextView.Id, ConstraintSet.Bottom);
                constraintSet.Connect(noResultsTextView.Id, ConstraintSet.Top, filterOptionsRecyclerView.Id, ConstraintSet.Top, filterMargin);
            }
            else
            {
                constraintSet.SetVisibility(noResultsTextView.Id, 8);
                constraintSet.Clear(noResultsTextView.Id, ConstraintSet.Top);
                constraintSet.Connect(noResultsTextView.Id, ConstraintSet.Bottom, filterOptionsRecyclerView.Id, ConstraintSet.Top);
            }
            constraintSet.ApplyTo(tabbedFiltersRootConstraintLayout);
        }

        /// <summary>
        /// When the open category is named "price" in any case, the options list is made INVISIBLE
        /// (4). It keeps its size, so the price views can still be anchored to it while the active
        /// price control is shown. The price label is moved to the top of the options area, and the
        /// reset button is placed under the control at the end edge. For any other category, the
        /// list is shown, the control is made GONE, and the label and button are re-anchored above
        /// the list's top at its end.
        /// </summary>
        private void TogglePriceComponentVisibility()
        {
            var constraintSet = new ConstraintSet();
            constraintSet.Clone(tabbedFiltersRootConstraintLayout);

            if (ViewModel.SearchFilters?.ElementAtOrDefault(currentlyOpenIndex)?.Name?.ToLower() == "price")
            {
                if (_isFromHorizontalFilter)
                {
                    constraintSet.SetVisibility(filterOptionsRecyclerView.Id, 4);
                    constraintSet.SetVisibility(_priceDropDownLinearLayout.Id, 0);

                    constraintSet.Clear(_priceTextView.Id, ConstraintSet.Bottom);
                    constraintSet.Clear(_priceResetButton.Id, ConstraintSet.Bottom);
                    constraintSet.Clear(_priceResetButton.Id, ConstraintSet.Start);
                    constraintSet.Connect(_priceTextView.Id, ConstraintSet.Top, filterOptionsRecyclerView.Id, ConstraintSet.Top, filterMargin);
                    constraintSet.Connect(_priceTextView.Id, ConstraintSet.Start, filterOptionsRecyclerView.Id, ConstraintSet.Start);
                    constraintSet.Connect(_priceResetButton.Id, ConstraintSet.Top, _priceDropDownLinearLayout.Id, ConstraintSet.Bottom, filterMargin);
                    constraintSet.Connect(_priceResetButton.Id, ConstraintSet.End, filterOptionsRecyclerView.Id, ConstraintSet.End, filterMargin);

                    constraintSet.ApplyTo(tabbedFiltersRootConstraintLayout);
                    UpdatePriceFilterPickers();
                }
                else
                {
                    constraintSet.SetVisibility(filterOptionsRecyclerView.Id, 4);
                    constraintSet.SetVisibility(priceSlider.Id, 0);

                    constraintSet.Clear(_priceTextView.Id, ConstraintSet.Bottom);
                    constraintSet.Clear(_priceResetButton.Id, ConstraintSet.Bottom);
                    constraintSet.Clear(_priceResetButton.Id, ConstraintSet.Start);
                    constraintSet.Connect(_priceTextView.Id, ConstraintSet.Top, filterOptionsRecyclerView.Id, ConstraintSet.Top, filterMargin);
                    constraintSet.Connect(_priceTextView.Id, ConstraintSet.Start, filterOptionsRecyclerView.Id, ConstraintSet.Start);
                    constraintSet.Connect(_priceResetButton.Id, ConstraintSet.Top, priceSlider.Id, ConstraintSet.Bottom, filterMargin);
                    constraintSet.Connect(_priceResetButton.Id, ConstraintSet.End, filterOptionsRecyclerView.Id, ConstraintSet.End, filterMargin);

                    constraintSet.ApplyTo(tabbedFiltersRootConstraintLayout);

                    UpdatePriceSliderValues();
                }
            }
            else
            {
                if (_isFromHorizontalFilter)
                {
                    constraintSet.SetVisibility(filterOptionsRecyclerView.Id, 0);
                    constraintSet.SetVisibility(_priceDropDownLinearLayout.Id, 8);
                }
                else
                {
                    constraintSet.SetVisibility(filterOptionsRecyclerView.Id, 0);
                    constraintSet.SetVisibility(priceSlider.Id, 8);
                }

                constraintSet.Clear(_priceTextView.Id, ConstraintSet.Top);
                constraintSet.Clear(_priceResetButton.Id, ConstraintSet.Top);
                constraintSet.Clear(_priceResetButton.Id, ConstraintSet.End);
                constraintSet.Connect(_priceTextView.Id, ConstraintSet.Bottom, filterOptionsRecyclerView.Id, ConstraintSet.Top);
                constraintSet.Connect(_priceTextView.Id, ConstraintSet.Start, filterOptionsRecyclerView.Id, ConstraintSet.End);
                constraintSet.Connect(_priceResetButton.Id, ConstraintSet.Bottom, filterOptionsRecyclerView.Id, ConstraintSet.Top);
                constraintSet.Connect(_priceResetButton.Id, ConstraintSet.Start, filterOptionsRecyclerView.Id, ConstraintSet.End);

                constraintSet.ApplyTo(tabbedFiltersRootConstraintLayout);
            }
        }

        /// <summary>
        /// Maps the view model's price state onto the slider. The bounds are rounded outwards, with
        /// min down and max up, and the selected ends are rounded the same way. The label shows the
        /// selection as formatted currency. An adjusted-price analytics event is raised on every
        /// call, including plain refreshes.
        /// </summary>
        private void UpdatePriceSliderValues()
        {
            priceSlider.SetRangeValues(
                SearchFilterViewModel.PriceFilterShedPenceRoundDown(ViewModel.PriceFilterMinValue),
                SearchFilterViewModel.PriceFilterShedPenceRoundUp(ViewModel.PriceFilterMaxValue));
            priceSlider.SetSelectedMinValue(SearchFilterViewModel.PriceFilterShedPenceRoundDown(ViewModel.PriceFilterFromValue));
            priceSlider.SetSelectedMaxValue(SearchFilterViewModel.PriceFilterShedPenceRoundUp(ViewModel.PriceFilterToValue));

            var minValue = SearchFilterViewModel.PriceFilterShedPenceRoundDown(ViewModel.PriceFilterFromValue);
            var maxValue = SearchFilterViewModel.PriceFilterShedPenceRoundUp(ViewModel.PriceFilterToValue);
            _priceTextView.Text =
                $"{ClientSession.Current?.ContentConfig?.Currency?.FormattedPrice(minValue)} - {ClientSession.Current?.ContentConfig?.Currency?.FormattedPrice(maxValue)}";
            ViewModel.PriceFilterAdjustedAnalyticsEvent(minValue, maxValue);
        }

        /// <summary>
        /// Fades the slider to half opacity and blocks input while a price change is being sent.
        /// </summary>
        private void DisablePriceSlider()
        {
            priceSlider.Alpha = 0.5f;
            priceSlider.Enabled = false;
            priceSlider.Clickable = false;
        }

        private void EnablePriceSlider()
        {
            priceSlider.Alpha = 1f;
            priceSlider.Enabled = true;
            priceSlider.Clickable = true;
        }

        /// <summary>
        /// Installed as ViewModel.GetResults. It looks up the results fragment by tag in the active
        /// tab's fragment manager, or in the activity's own manager when the activity is not a
        /// StartTabbedActivity. It then copies the filters across, updates that fragment's filter
        /// button and reloads its results. If no fragment has that tag, nothing happens. The search
        /// type is kept only for sale events, and is Undefined otherwise.
        /// </summary>
        private async void ApplyFilter(string apiUrl, bool excludeResults)
        {
            var fragmentManager = (Activity as StartTabbedActivity)?.GetActiveTabFragmentManager() ?? Activity.SupportFragmentManager;
            var fragment = (SearchResultsBaseFragment)fragmentManager.FindFragmentByTag("SearchResultsFragment");
            if (fragment != null)
            {
                fragment.ViewModel.ClearResults();
                fragment.ViewModel.SearchFilters = ViewModel.SearchFilters;
                fragment.UpdateFilterOptionButton();

                if (ViewModel.IsModal)
                {
                    // Modal mode is set in the constructor, so the filter screen is popped before
                    // the new results load, from the manager that holds it with the results.
                    fragmentManager.PopBackStack();
                }

                fragment.ScrollToTop();
                var searchType = fragment.ViewModel.IsSaleEvent() ? fragment.ViewModel.SearchType : SearchType.Undefined;
                await fragment.ViewModel.GetResultsAsync(apiUrl, excludeResults, searchType, SourceContextType.Filter, false);
            }
        }

        /// <summary>
        /// Rebuilds the brand list for the current search term. The decoration is removed before it
        /// is added, so it is attached only once however often this runs.
        /// </summary>
        private void UpdateBrandsFilterOptions()
        {
            ViewModel.UpdateFilteredBrands(searchTerm, true);

            filterOptionsAdapter.SetBrandsData(ViewModel.FilteredBrandOptions);
            filterOptionsRecyclerView.RemoveItemDecoration(recyclerSectionItemDecoration);
            filterOptionsRecyclerView.AddItemDecoration(recyclerSectionItemDecoration);
        }

        /// <summary>
        /// Removes the category named "price" (compared in lower case) when the search type is a
        /// sale clearance. It is also called after selections, because a selection can change
        /// SearchFilters.
        /// </summary>
        private void SaleClearanceCheckPriceSlider()
        {
            if (ViewModel.SearchType.IsSaleClearance())
            {
                var filter = ViewModel.SearchFilters.FirstOrDefault(filter => filter.Name.ToLower() == "price");
                if (filter != null)
                    ViewModel.SearchFilters.Remove(filter);
            }
        }

        /// <summary>
        /// Dispatches header and button taps by view id, hiding the keyboard first in every case.
        /// Cancel pops the activity's support back stack and raises the cancel event. View Results
        /// applies the selection in the view model.
        /// </summary>
        public async void OnClick(View v)
        {
            HideKeyboard();

            if (v.Id == Resource.Id.cancel_text_view)
            {
                Log.Debug("TabbedFilter", "Close Button Pressed");
                Activity.SupportFragmentManager.PopBackStack();
                ViewModel.FiltersCancelledEvent();
            }
            else if (v.Id == Resource.Id.clear_all_text_view)
            {
                await ClearAllTextViewClickAsync();
            }
            else if (v.Id == Resource.Id.view_results_button)
            {
                ViewModel.ApplySelection();
                ViewModel.ApplyFiltersAnalyticsEvent();
            }
            else if (v.Id == Resource.Id.price_reset_button)
            {
                await ResetPriceFiltersAsync();
            }
        }

        /// <summary>
        /// The open category's name is captured before clearing, because clearing can change
        /// SearchFilters. Afterwards the index is found again by exact, case-sensitive name. If the
        /// name is gone, FindIndex gives -1, which is passed to both adapters as it is. When no
        /// category was open (not collapsed), only the shared refreshes below run.
        /// </summary>
        private async Task ClearAllTextViewClickAsync()
        {
            Log.Debug("TabbedFilter", "ClearAll Button Pressed");
            var selectedCategoryFilterName = isCollapsed ? ViewModel.SearchFilters?.ElementAtOrDefault(currentlyOpenIndex)?.Name ?? string.Empty : string.Empty;

            await ViewModel.ClearFiltersAsync();

            // Recover previous collapsed state
            if (isCollapsed)
            {
                currentlyOpenIndex = ViewModel.SearchFilters.FindIndex(x => x.Name == selectedCategoryFilterName);

                filterCategoriesAdapter.CategoryPosition = currentlyOpenIndex;
                filterOptionsAdapter.CategoryPosition = currentlyOpenIndex;

                // For the brand category, the search term is dropped so that the rebuilt brand
                // list shows every brand.
                if (selectedCategoryFilterName.Equals("brand", StringComparison.InvariantCultureIgnoreCase))
                {
                    searchTerm = string.Empty;
                    UpdateBrandsFilterOptions();
                }

                filterOptionsAdapter.NotifyDataSetChanged();
            }

            ViewModel.ClearAllFiltersAnalyticsEvent();
            filterCategoriesAdapter.UpdateFirstNonStockItemPosition();
            filterCategoriesAdapter.NotifyDataSetChanged();
            UpdateViewResultsButton();
            UpdateClearAllTextButton();
            // Only the price control that exists in this mode is refreshed, since priceSlider is
            // null in horizontal mode.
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
        /// Offers minimum prices from the picker's lower bound up to one step below the upper bound
        /// (start position 0). The chosen value is paired with the current upper choice.
        /// </summary>
        private void MinPriceDropDown_Click(object sender, EventArgs e)
        {
            UpdatePriceRangeValues(_minFilterPrice, _maxFilterPrice, 0);

            var priceSelections = _priceRangeValues.Select(price => _priceFormatter.FormatPrice(price)).ToArray();

            ShowPriceFilterDialog(priceSelections, (object sender, DialogClickEventArgs e) =>
            {
                var priceChanged = PriceDialog_ChoiceSelectedAsync(_priceRangeValues[e.Which], _toFilterPrice);
                priceChanged.FireAndForget(callerMemberName: nameof(MinPriceDropDown_Click));
            });
        }

        /// <summary>
        /// Offers maximum prices from one step above the lower bound up to the upper bound itself
        /// (start position 1). The chosen value is paired with the current lower choice.
        /// </summary>
        private void MaxPriceDropDown_Click(object sender, EventArgs e)
        {
            UpdatePriceRangeValues(_minFilterPrice, _maxFilterPrice, 1);

            var priceSelections = _priceRangeValues.Select(price => _priceFormatter.FormatPrice(price)).ToArray();

            ShowPriceFilterDialog(priceSelections, (object sender, DialogClickEventArgs e) =>
            {
                var priceChanged = PriceDialog_ChoiceSelectedAsync(_fromFilterPrice, _priceRangeValues[e.Which]);
                priceChanged.FireAndForget(callerMemberName: nameof(MaxPriceDropDown_Click));
            });
        }

        /// <summary>
        /// Sends the picked range to the view model and then raises the analytics event. Because of
        /// ConfigureAwait(false), the picker, button and category refresh are posted back to the UI
        /// thread.
        /// </summary>
        private async Task PriceDialog_ChoiceSelectedAsync(int lower, int upper)
        {
            await ViewModel.PriceRangeChange(lower, upper, true).ConfigureAwait(false);
            ViewModel.PriceFilterAdjustedAnalyticsEvent(lower, upper);

            Activity?.RunOnUiThread(() =>
            {
                UpdatePriceFilterPickers();
                UpdateViewResultsButton();
                filterCategoriesAdapter.NotifyDataSetChanged();
            });
        }

        /// <summary>
        /// Builds a two-line label, "text" then the formatted price. Only the first text.Length
        /// characters are shrunk to 80% and set in regular italic. For example, with "Min.",
        /// characters 0 to 3 are styled and the price line keeps the view's own style.
        /// </summary>
        private void SetPriceDropDownText(TextView textView, string text, int price)
        {
            var spanString = $"{text}\n{_priceFormatter.FormatPrice(price)}";
            var spannableString = new SpannableString(spanString);

            spannableString.SetSpan(new RelativeSizeSpan(.8f), 0, text.Length, SpanTypes.ExclusiveExclusive);
            spannableString.SetSpan(new TypefaceSpanWithCustomFont(ValvaVexFontWeight.RegularItalic), 0, text.Length, SpanTypes.ExclusiveExclusive);

            textView.SetText(spannableString, TextView.BufferType.Spannable);
        }

        /// <summary>
        /// In horizontal mode, the full picker range last read by UpdatePriceFilterPickers is sent.
        /// Otherwise, the slider thumbs are reset and its absolute bounds are sent, in reversed
        /// order when the selected language is right-to-left. Both paths then point both adapters
        /// at the price category and refresh them.
        /// </summary>
        private async Task ResetPriceFiltersAsync()
        {
            if (_isFromHorizontalFilter)
            {
                await ViewModel.PriceRangeChange(_minFilterPrice, _maxFilterPrice, true);
                UpdatePriceFilterPickers();
            }
            else
            {
                priceSlider.ResetSelectedValues();
                if (ClientSession.Current?.Country?.SelectedLanguage?.IsRightToLeft == true)
                {
                    await ViewModel.PriceRangeChange((int)priceSlider.GetAbsoluteMaxValue(), (int)priceSlider.GetAbsoluteMinValue(), true);
                }
                else
                {
                    await ViewModel.PriceRangeChange((int)priceSlider.GetAbsoluteMinValue(), (int)priceSlider.GetAbsoluteMaxValue(), true);
                }
                UpdatePriceSliderValues();
            }

            var priceFilterPosition = ViewModel.SearchFilters.IndexOf(
                filter => string.Equals(filter.Name, "price", StringComparison.OrdinalIgnoreCase));
            filterCategoriesAdapter.CategoryPosition = priceFilterPosition;
            filterOptionsAdapter.CategoryPosition = priceFilterPosition;
            filterOptionsAdapter.NotifyDataSetChanged();
            filterCategoriesAdapter.UpdateFirstNonStockItemPosition();
            filterCategoriesAdapter.NotifyDataSetChanged();
            UpdateViewResultsButton();
        }

        /// <summary>
        /// Handles taps from both adapters. A category row (NonStockViewHolder) opens that
        /// category. A stock row toggles the first option of its category. An option row toggles
        /// that option. The search bar branch at the end runs even while loadingOption is set, so
        /// typing is never blocked by a pending selection. A negative position returns before
        /// anything else, including the search bar branch.
        /// </summary>
        public async void RecyclerViewClickListener(View v, RecyclerView.ViewHolder viewHolder, int position)
        {
            if (!loadingOption)
            {
                if (position < 0)
                    return;

                // Set before the first await so that taps arriving during the view model call are
                // dropped.
                loadingOption = true;

                if (viewHolder is NonStockViewHolder)
                {
                    ShowOption(position);
                }
                else if (viewHolder is StockViewHolder)
                {
                    // For a stock row, the tapped position indexes SearchFilters directly, and the
                    // whole category acts as a single switch through its first option.
                    var currentFilter = ViewModel.SearchFilters.ElementAtOrDefault(position);
                    await ViewModel.FilterSelected(currentFilter?.FilterOptions?.FirstOrDefault(), currentFilter.DisplayName);

                    SendToggleFilterGAEvent(position, 0);
                    SaleClearanceCheckPriceSlider();
                    filterCategoriesAdapter.UpdateFirstNonStockItemPosition();
                    filterCategoriesAdapter.NotifyDataSetChanged();
                    filterOptionsAdapter.NotifyDataSetChanged();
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
                    // The analytics key is chosen from the first option's Selected value as read
                    // after the toggle. Non-null gives filter_option_deselect, and null gives
                    // filter_option_select.
                    if (currentFilter?.FilterOptions?.FirstOrDefault()?.Selected != null)
                    {
                        var analyticsParams = new Dictionary<object, object>
                        {
                            {"filter_option_deselect", currentFilter.DisplayName},
                            {"expand_filter_open", ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex)?.Name}
                        };
                        _analytics.SendEventToFirebase("filter", analyticsParams);
                    }
                    else
                    {
                        var analyticsParams = new Dictionary<object, object>
                        {
                            {"filter_option_select", currentFilter.DisplayName},
                            {"expand_filter_open", ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex)?.Name}
                        };
                        _analytics.SendEventToFirebase("filter", analyticsParams);
                    }
                }
                else if (viewHolder is OptionViewHolder optionViewHolder)
                {
                    optionViewHolder.ShowLoadingSpinner();
                    // Options come from the category shown on the right. With a search bar,
                    // position indexes the filtered brand list. Otherwise it indexes the
                    // category's own options.
                    var currentFilter = ViewModel.SearchFilters.ElementAtOrDefault(filterOptionsAdapter.CategoryPosition);
                    var filterOption = !filterOptionsAdapter.HasSearchBarInOptions ? currentFilter?.FilterOptions?.ElementAtOrDefault(position) : ViewModel.FilteredBrandOptions.ElementAtOrDefault(position);
                    var filterCount = ViewModel.SearchFilters.Count();
                    var optionCount = ViewModel.SearchFilters.ElementAtOrDefault(filterOptionsAdapter.CategoryPosition)?.FilterOptions?.Count ?? 0;

                    // While the max notification is showing, only an option whose Selected is
                    // "true" reaches the view model, so the only change allowed is deselecting.
                    if (!maxNotificationShowing || (maxNotificationShowing && filterOption.Selected == "true"))
                    {
                        await ViewModel.FilterSelected(filterOption, currentFilter.Name);
                        SaleClearanceCheckPriceSlider();
                    }

                    // If the selection changed the number of categories, the open category is
                    // found again by case-insensitive name, and the last match wins. Otherwise the
                    // stored indexes are kept as they are.
                    if (ViewModel.SearchFilters.Count() != filterCount)
                    {
                        for (int i = 0; i < ViewModel.SearchFilters.Count(); i++)
                        {
                            if (currentFilter.Name?.ToLower() == ViewModel.SearchFilters.ElementAtOrDefault(i)?.Name?.ToLower())
                            {
                                currentlyOpenIndex = i;
                                filterCategoriesAdapter.CategoryPosition = i;
                                filterOptionsAdapter.CategoryPosition = i;
                            }
                        }
                    }

                    filterCategoriesAdapter.UpdateFirstNonStockItemPosition();
                    filterCategoriesAdapter.NotifyDataSetChanged();

                    // The search-bar list is re-sorted and re-filtered after the change. Then the
                    // tapped row's new state decides which analytics event fires: add or remove
                    // without a search term, or a keyword-search event when a term is set.
                    if (filterOptionsAdapter.HasSearchBarInOptions)
                    {
                        ViewModel.GetSortedFilterOptions(ViewModel.SearchFilters.ElementAtOrDefault(filterOptionsAdapter.CategoryPosition)?.Name?.ToLower());
                        ViewModel.UpdateFilteredBrands(searchTerm, true);
                        filterOptionsAdapter.SetBrandsData(ViewModel.FilteredBrandOptions);

                        // Apply proper selection in PLP
                        if (string.IsNullOrEmpty(searchTerm))
                        {
                            var filterOptionApplySelection = ViewModel.FilteredBrandOptions.ElementAtOrDefault(position);
                            if (filterOptionApplySelection?.Selected == "true")
                                ViewModel.AddFilterAnalyticsEvent(currentFilter?.Name, position);
                            else if (filterOptionApplySelection?.Selected == null)
                                ViewModel.RemoveFilterAnalyticsEvent(currentFilter?.Name, position);
                        }
                        else
                        {
                            if (ViewModel.FilteredBrandOptions.ElementAtOrDefault(position).Selected == "true")
                                ViewModel.KeywordSearchFilterSelectedAnalyticsEvent(searchTerm, filterOption.Name);
                        }

                        filterOptionsAdapter.NotifyItemChanged(position);
                    }
                    else
                    {
                        // If the category still has the same number of options and is not "isort",
                        // only the tapped row is redrawn. Otherwise the whole list is redrawn,
                        // since other rows may have changed.
                        if (optionCount == ViewModel.SearchFilters.ElementAtOrDefault(filterOptionsAdapter.CategoryPosition)?.FilterOptions?.Count && !string.Equals(currentFilter.Name, "isort", StringComparison.OrdinalIgnoreCase))
                        {
                            filterOptionsAdapter.NotifyItemChanged(position);
                        }
                        else
                        {
                            filterOptionsAdapter.NotifyDataSetChanged();
                        }

                        SendToggleFilterGAEvent(filterOptionsAdapter.CategoryPosition, position);
                    }

                    ToggleMaxFiltersNotification(ViewModel.ShouldShowMaxNotification);
                    HideKeyboard();
                    UpdateViewResultsButton();
                    UpdateClearAllTextButton();
                }

                loadingOption = false;
            }

            // Search bar taps pass the EditText itself as v. An empty term restores the section
            // headers and a non-empty term removes them, before the brand list is filtered again.
            if (viewHolder is SearchBarViewHolder)
            {
                searchTerm = (v as EditText)?.Text ?? string.Empty;

                if (string.IsNullOrEmpty(searchTerm))
                {
                    filterOptionsRecyclerView.AddItemDecoration(recyclerSectionItemDecoration);
                }
                else
                {
                    filterOptionsRecyclerView.RemoveItemDecoration(recyclerSectionItemDecoration);
                }

                ViewModel.UpdateFilteredBrands(searchTerm, true);
                filterOptionsAdapter.SetBrandsData(ViewModel.FilteredBrandOptions);
            }
        }

        /// <summary>
        /// Selected equal to "true" raises an add event and null raises a remove event. Any other
        /// value raises nothing, as does a category index that is out of range.
        /// </summary>
        private void SendToggleFilterGAEvent(int categoryPosition, int position)
        {
            var filterCategory = ViewModel.SearchFilters.ElementAtOrDefault(categoryPosition);
            if (filterCategory != null)
            {
                if (filterCategory.FilterOptions.ElementAtOrDefault(position)?.Selected == "true")
                {
                    ViewModel.AddFilterAnalyticsEvent(filterCategory?.Name, position);
                }
                else if (filterCategory.FilterOptions.ElementAtOrDefault(position)?.Selected == null)
                {
                    ViewModel.RemoveFilterAnalyticsEvent(filterCategory?.Name, position);
                }
            }
        }

        /// <summary>
        /// The button text always comes from the view model. The button is enabled and given the
        /// active style only when TotalResults is above 0.
        /// </summary>
        private void UpdateViewResultsButton()
        {
            viewResultsButton.Text = ViewModel.ViewResultsTitle;
            if (ViewModel.TotalResults > 0)
            {
                viewResultsButton.Enabled = true;
                _buttonStyleApplicator.ApplyStyle(viewResultsButton, "PLPTabbedFilterViewResultsButton");
            }
            else
            {
                viewResultsButton.Enabled = false;
                _buttonStyleApplicator.ApplyStyle(viewResultsButton, "PLPTabbedFilterDisabledViewResultsButton");
            }
        }

        /// <summary>
        /// Invisible rather than Gone, so the header keeps its layout when no filters are selected.
        /// </summary>
        private void UpdateClearAllTextButton()
        {
            if (ViewModel.SelectedFilterCount == 0)
            {
                clearAllTextView.Enabled = false;
                clearAllTextView.Visibility = ViewStates.Invisible;
            }
            else
            {
                clearAllTextView.Enabled = true;
                clearAllTextView.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Both adapters are pointed at the new category. The old row is notified before
        /// currentlyOpenIndex changes, so both the old and the new category rows redraw. ElementAt
        /// requires position to be a valid index.
        /// </summary>
        private void ShowOption(int position)
        {
            filterCategoriesAdapter.CategoryPosition = position;
            filterOptionsAdapter.CategoryPosition = position;
            filterCategoriesAdapter.NotifyItemChanged(currentlyOpenIndex);
            filterCategoriesAdapter.NotifyItemChanged(position);
            currentlyOpenIndex = position;
            searchTerm = string.Empty;

            ViewModel.FilterTrayExpandedEvent(ViewModel.SearchFilters.ElementAt(currentlyOpenIndex).Name);
            filterOptionsAdapter.IsBrands = string.Equals(ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex)?.Name, "brand", StringComparison.OrdinalIgnoreCase);
            // The search bar for the "sofarange" category applies only in horizontal mode.
            filterOptionsAdapter.IsSofaRangeAndShouldShowSearchBar = string.Equals(ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex)?.Name, "sofarange", StringComparison.OrdinalIgnoreCase) && ViewModel.ShouldShowHorizontalFilter();
            recyclerSectionItemDecoration.IsBrands = filterOptionsAdapter.IsBrands;

            // With a search bar, the options are sorted and the brand list is rebuilt from an
            // empty term. Without one, the section decoration is removed and the brand layout is
            // turned off.
            if (filterOptionsAdapter.HasSearchBarInOptions)
            {
                ViewModel.GetSortedFilterOptions(ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex)?.Name?.ToLower());
                searchTerm = string.Empty;
                UpdateBrandsFilterOptions();
            }
            else
            {
                filterOptionsAdapter.IsBrands = false;
                filterOptionsRecyclerView.RemoveItemDecoration(recyclerSectionItemDecoration);
            }

            filterOptionsAdapter.NotifyDataSetChanged();
            TogglePriceComponentVisibility();
            ToggleNoResultsAlert();

            // The column collapse runs only on the first category opened after creation or resume.
            if (!isCollapsed)
            {
                ShowFilterOptionsRecyclerView();
            }

            ToggleMaxFiltersNotification(ViewModel.ShouldShowMaxNotification);
            HideKeyboard();

            // Opening the "isort" category raises a sort-box event. Any other category raises an
            // expand event with its name.
            var filter = ViewModel.SearchFilters.ElementAtOrDefault(currentlyOpenIndex);
            if (string.Equals(filter?.Name, "isort", StringComparison.OrdinalIgnoreCase))
            {
                _analytics.SendEventToFirebase("PLP", "sort_box", "Open");
            }
            else
            {
                _analytics.SendEventToFirebase("filter", "expand_filter_open", filter?.Name);
            }
        }

        /// <summary>
        /// Starts from the full range, with both ends rounded down, and uses it as the current
        /// choice too. Only when the price category has more than two options are the from and to
        /// values parsed from those options' names.
        /// </summary>
        private void UpdatePriceFilterPickers()
        {
            var priceFilter = ViewModel.SearchFilters.FirstOrDefault(filter => string.Equals(filter.Name, "price", StringComparison.OrdinalIgnoreCase));

            _minFilterPrice = SearchFilterViewModel.PriceFilterShedPenceRoundDown(ViewModel.PriceFilterMinValue);
            _maxFilterPrice = SearchFilterViewModel.PriceFilterShedPenceRoundDown(ViewModel.PriceFilterMaxValue);
            _fromFilterPrice = _minFilterPrice;
            _toFilterPrice = _maxFilterPrice;

            if (priceFilter?.FilterOptions.Count > 2)
            {
                var minFilter = priceFilter.FilterOptions.Find(fo => fo.Value == "from");
                var maxFilter = priceFilter.FilterOptions.Find(fo => fo.Value == "to");
                var minPriceFilter = priceFilter.FilterOptions.Find(fo => fo.Value == "min-price");
                var maxPriceFilter = priceFilter.FilterOptions.Find(fo => fo.Value == "max-price");

                // A "from" option takes precedence over "min-price", and "to" over "max-price". If
                // the preferred option is missing, the fallback option's name is used.
                _fromFilterPrice = _priceFormatter.ParsePriceShedPence(minFilter?.Name ?? minPriceFilter?.Name);
                _toFilterPrice = _priceFormatter.ParsePriceShedPence(maxFilter?.Name ?? maxPriceFilter?.Name);
            }

            SetPriceDropDownText(_minPriceDropDown, _translationProvider.Translate("Min."), _fromFilterPrice);
            SetPriceDropDownText(_maxPriceDropDown, _translationProvider.Translate("Max."), _toFilterPrice);
        }

        /// <summary>
        /// Builds the dialog list in steps of PriceFilterPickerStepSize, capped at upper. The step
        /// count rounds up. For example, with lower 0, upper 250 and step 100, there are 3 steps:
        /// start 0 gives 0, 100, 200, and start 1 gives 100, 200, 250. A step size of 0 would
        /// divide by zero.
        /// </summary>
        private void UpdatePriceRangeValues(int lower, int upper, int startPosition)
        {
            var range = upper - lower;

            var stepSize = ViewModel.PriceFilterPickerStepSize;
            var results = range / stepSize;
            var steps = results + (range % stepSize == 0 ? 0 : 1);

            _priceRangeValues =
                Enumerable.Range(startPosition, steps)
                .Select(i => Math.Min(lower + i * stepSize, upper))
                .ToArray();
        }

        /// <summary>
        /// Tapping an item calls choiceHandler with the row index in e.Which. The Cancel button has
        /// an empty handler, so it only dismisses the dialog.
        /// </summary>
        private void ShowPriceFilterDialog(string[] choiceItems, EventHandler<DialogClickEventArgs> choiceHandler)
        {
            new AlertDialog.Builder(Context, Resource.Style.MyAlertDialogTheme)
                .SetTitle(_translationProvider.Translate("Select a Price"))
                .SetItems(choiceItems, choiceHandler)
                .SetNegativeButton(_translationProvider.Translate("Cancel"), (sender, e) => { })
                .Create()
                .Show();
        }
    }
}
