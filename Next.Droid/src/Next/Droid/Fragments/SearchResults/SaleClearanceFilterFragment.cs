/*
 * Shows a sale and clearance search filter panel. A collapsed summary line expands into a keyword
 * box and department, category, size and price pickers, all backed by a
 * SaleClearanceFilterViewModel. Watchers registered in OnStart push view-model changes into the
 * views, and each picker opens a single-choice dialog whose pick is handed back to the view model.
 * Results are requested through the view model's GetResults delegate, which OnCreateView points at
 * a message publish, a tablet handler or a reload of an existing results fragment. On tablets, a
 * store-front image with a hotspot map lets a tap pick a department link directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using Bumptech.Glide;
using Next.Droid.Adapters;
using Next.Droid.Platform.Controls;
using Next.Droid.Helpers;
using TelmeZo.Extensions;
using TelmeZo.Models;
using TelmeZo.Infrastructure;
using TelmeZo.ViewModels;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Helpers;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders;
using Xamarin.Essentials;
using Category = AlmeTix.Shared.Models.Category;
using SubCategory = AlmeTix.Shared.Models.SubCategory;
using TelmeZo.Messages;
using AlmeTix.Shared.Messages;
using AlmeTix.Android.Extensions;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;
using AndroidX.Fragment.App;
using ResizableImageView = AlmeTix.Android.Controls.ResizableImageView;

namespace Next.Droid.Fragments.SearchResults
{
    public class SaleClearanceFilterFragment : BaseViewModelFragment<SaleClearanceFilterViewModel>
    {
        /// <summary>
        /// Only the constructors assign this; the parameterless constructor leaves it null.
        /// </summary>
        private Context context;
        /// <summary>
        /// When true, OnCreateView expands the filters at once and routes GetResults to the phone
        /// or tablet result handlers instead of ApplyFilter.
        /// </summary>
        private bool isStandAlone;
        /// <summary>
        /// Always equal to isStandAlone; when true, the Cancel button is hidden, since there is no
        /// summary state to return to.
        /// </summary>
        private bool hideCancelBtn;
        /// <summary>
        /// The four "All ..." strings are compared against the selected items to recognise the
        /// catch-all entry of each list.
        /// </summary>
        private const string allDepartmentsString = "All Departments";
        private const string allCategoriesString = "All Categories";
        private const string allSizesString = "All Sizes";
        private const string allPricesString = "All Prices";

        private BitmapDrawable searchIcon;
        private BitmapDrawable clearTextIcon;
        private BitmapDrawable downIcon;
        private ResizableImageView storeFrontImageView;
        /// <summary>
        /// Hotspot areas for the store-front image. It is null until Glide reports a successful
        /// load, and touches do nothing while it is null.
        /// </summary>
        private List<AlmeTix.Shared.Models.MapArea> imageMap;
        /// <summary>
        /// Reference size the hotspot coordinates are expressed in. It is set to 2048 when the
        /// image loads and passed to each hit test.
        /// </summary>
        private int imageMapCoordsRelativeTo;
        private NextLoadingSpinnerView saleClearanceFilterLoadingView;

        // Minimized View
        private RelativeLayout searchSummaryView;
        private ImageView searchSummarySearchIcon;
        private ImageView searchSummaryDownIcon;
        private TextViewWithCustomFont searchSummaryText;

        // Expanded View
        private RelativeLayout expandedFilterView;
        private RelativeLayout expandedFilterLevel2View;

        private RelativeLayout searchKeywordView;
        private ImageView searchKeywordSearchIcon;
        private ImageView searchKeywordClearTextIcon;
        public EditText searchKeywordEditText;

        private RelativeLayout departmentFilterView;
        private TextViewWithCustomFont departmentFilterText;
        private ImageView departmentFilterDownIcon;
        private RelativeLayout categoryFilterView;
        private TextViewWithCustomFont categoryFilterText;
        private RelativeLayout sizeFilterView;
        private TextViewWithCustomFont sizeFilterText;
        private RelativeLayout priceFilterView;
        private TextViewWithCustomFont priceFilterText;

        private ButtonWithCustomFont searchDepartmentButton;
        private ButtonWithCustomFont searchKeywordButton;

        private TextViewWithCustomFont clearBtn;
        private TextViewWithCustomFont moreOptionsBtn;
        private TextViewWithCustomFont cancelBtn;
        private ButtonWithCustomFont searchBtn;

        /// <summary>
        /// The four dialogs are kept so that OnPause and DismissActiveDialogue can dismiss
        /// whichever is open.
        /// </summary>
        private SingleChoiceDialogFragment departmentFilterDialog;
        private SingleChoiceDialogFragment categoryFilterDialog;
        private SingleChoiceDialogFragment sizeFilterDialog;
        private SingleChoiceDialogFragment priceFilterDialog;

        /// <summary>
        /// Resolved from the shared container when the fragment is constructed; GetRequiredService
        /// throws if no implementation is registered.
        /// </summary>
        private readonly IImageMapProvider _imageMapProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IImageMapProvider>();
        private readonly ITranslationProvider _translationProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITranslationProvider>();

        /// <summary>
        /// Tracks whether the level-2 panel is open; MoreOptionsBtn_Click flips it after each
        /// toggle.
        /// </summary>
        private bool moreOptionsExpanded;

        private ButtonWithCustomFont clearAllButtonTablet;
        private RelativeLayout storeFrontImageLayout;

        /// <summary>
        /// Set true only by the Glide success callback. ClearFiltersTablet checks it to decide
        /// whether to show the loading spinner.
        /// </summary>
        private bool storeFrontLoaded;
        /// <summary>
        /// These flags are reset to false by SelectCategoryFilter and ClearFiltersTablet.
        /// </summary>
        private bool allDepartmentsAdded;
        private bool allCategoriesAdded;
        private bool allSizesAdded;
        private bool allPricesAdded;

        private string lastKeywordTerm;
        /// <summary>
        /// ClearFiltersTablet sets this to false when the store front has already loaded.
        /// </summary>
        private bool blockStoreFrontShow;

        /// <summary>
        /// The base class inflates this layout in OnCreateView.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.SaleClearanceFilterFragment;
        protected override bool ShouldRetainInstance => true;

        /// <summary>
        /// Used when Android recreates the fragment. In that case context is null and both mode
        /// flags stay false, so the fragment behaves as embedded with a visible Cancel button.
        /// </summary>
        public SaleClearanceFilterFragment()
        {
        }

        public SaleClearanceFilterFragment(Context context)
        {
            this.context = context;
        }

        public SaleClearanceFilterFragment(Context context, bool isStandAlone)
        {
            this.context = context;
            this.isStandAlone = isStandAlone;
            hideCancelBtn = isStandAlone;
        }

        /// <summary>
        /// The view model is assigned before anything else so it is in place when OnCreateView
        /// wires its delegates.
        /// </summary>
        public SaleClearanceFilterFragment(Context context, bool isStandAlone, SaleClearanceFilterViewModel viewModel)
        {
            ViewModel = viewModel;
            this.context = context;
            this.isStandAlone = isStandAlone;
            hideCancelBtn = isStandAlone;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // AdjustPan makes the keyboard pan the window instead of resizing it. The setting
            // applies to the whole hosting activity's window, not just this fragment.
            Activity.Window.SetSoftInputMode(SoftInput.AdjustPan);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base call inflates LayoutResource; every FindViewById below relies on those ids
            // being present in it.
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            // Views
            searchSummaryView = view.FindViewById<RelativeLayout>(Resource.Id.saleClearanceFilterFragmentSummaryView);
            searchSummarySearchIcon = view.FindViewById<ImageView>(Resource.Id.saleClearanceFilterFragmentSummarySearchIcon);
            searchSummaryDownIcon = view.FindViewById<ImageView>(Resource.Id.saleClearanceFilterFragmentSummaryDownIcon);
            searchSummaryText = view.FindViewById<TextViewWithCustomFont>(Resource.Id.saleClearanceFilterFragmentSummaryText);
            searchSummarySearchIcon.SetImageResource(Resource.Drawable.SearchResultsMenu);
            searchSummaryDownIcon.SetImageResource(Resource.Drawable.DownChevron);
            searchSummaryView.Click += SummaryView_Click;

            expandedFilterView = view.FindViewById<RelativeLayout>(Resource.Id.saleClearanceFilterFragmentExpandedView);
            expandedFilterLevel2View = view.FindViewById<RelativeLayout>(Resource.Id.saleClearanceFilterFragmentExpandedViewLevel2);

            searchKeywordView = view.FindViewById<RelativeLayout>(Resource.Id.saleClearanceFilterFragmentKeywordView);
            searchKeywordSearchIcon = view.FindViewById<ImageView>(Resource.Id.saleClearanceFilterFragmentSummarySearchIcon);
            searchKeywordClearTextIcon = view.FindViewById<ImageView>(Resource.Id.saleClearanceFilterFragmentKeywordClearTextIcon);
            searchKeywordEditText = view.FindViewById<EditText>(Resource.Id.saleClearanceFilterFragmentKeywordEditText);
            searchKeywordSearchIcon.SetImageDrawable(searchIcon);
            searchKeywordClearTextIcon.SetImageResource(Resource.Drawable.CloseIcon);
            // The text, editor-action and clear-icon handlers attached here are detached again in
            // OnDestroyView.
            searchKeywordEditText.TextChanged += KeywordEditText_Changed;
            searchKeywordEditText.EditorAction += KeywordEditText_EditorAction;
            searchKeywordClearTextIcon.Click += KeywordClearTextIcon_Click;
            // Only the hint is translated here; the typed text is read back on search or on the
            // keyboard's search action.
            searchKeywordEditText.Hint = _translationProvider.Translate("Search by Keyword");

            departmentFilterView = view.FindViewById<RelativeLayout>(Resource.Id.saleClearanceFilterFragmentDepartmentFilterView);
            departmentFilterDownIcon = view.FindViewById<ImageView>(Resource.Id.saleClearanceFilterFragmentDepartmentFilterDownIcon);
            departmentFilterText = view.FindViewById<TextViewWithCustomFont>(Resource.Id.saleClearanceFilterFragmentDepartmentFilterText);
            departmentFilterDownIcon.SetImageDrawable(downIcon);
            departmentFilterView.Click += DepartmentFilter_Click;

            categoryFilterView = view.FindViewById<RelativeLayout>(Resource.Id.saleClearanceFilterFragmentCategoryFilterView);
            // Category, size and price rows start hidden. Of the shown methods, only the two
            // tablet state methods change the category row's visibility.
            categoryFilterView.Visibility = ViewStates.Gone;

            sizeFilterView = view.FindViewById<RelativeLayout>(Resource.Id.saleClearanceFilterFragmentSizeFilterView);
            sizeFilterView.Visibility = ViewStates.Gone;

            priceFilterView = view.FindViewById<RelativeLayout>(Resource.Id.saleClearanceFilterFragmentPriceFilterView);
            priceFilterView.Visibility = ViewStates.Gone;

            // The tablet-only views are bound only in tablet mode. On a phone these fields stay
            // null, so the store-front, clear-all and spinner paths must only run on tablets.
            if (DeviceDetail.Current.Client.AppMode == AppMode.Tablet)
            {
                clearAllButtonTablet = view.FindViewById<ButtonWithCustomFont>(Resource.Id.saleClearanceFilterFragmentClearAllButtonTablet);
                // The tablet clear-all button shares the Clear handler, which branches on the app
                // mode again.
                clearAllButtonTablet.Click += ClearBtn_Click;

                storeFrontImageLayout = view.FindViewById<RelativeLayout>(Resource.Id.saleClearanceFilterImageLayout);
                storeFrontImageView = view.FindViewById<ResizableImageView>(Resource.Id.saleClearanceFilterImageView);
                storeFrontImageView.Touch += StoreFrontImageView_Touch;
                saleClearanceFilterLoadingView = view.FindViewById<NextLoadingSpinnerView>(Resource.Id.SaleClearanceFilteringStillLoadingView);
            }

            clearBtn = view.FindViewById<TextViewWithCustomFont>(Resource.Id.saleClearanceFilterFragmentClearBtn);
            clearBtn.Translate();
            clearBtn.Click += ClearBtn_Click;

            moreOptionsBtn = view.FindViewById<TextViewWithCustomFont>(Resource.Id.saleClearanceFilterFragmentMoreOptionsBtn);
            moreOptionsBtn.Translate();
            moreOptionsBtn.Click += MoreOptionsBtn_Click;
            // More Options starts hidden, so the level-2 panel is reachable only after this
            // visibility changes.
            moreOptionsBtn.Visibility = ViewStates.Gone;

            cancelBtn = view.FindViewById<TextViewWithCustomFont>(Resource.Id.saleClearanceFilterFragmentCancelBtn);
            cancelBtn.Translate();
            cancelBtn.Click += CancelBtn_Click;
            if (hideCancelBtn)
            {
                cancelBtn.Visibility = ViewStates.Gone;
            }

            searchBtn = view.FindViewById<ButtonWithCustomFont>(Resource.Id.saleClearanceFilterFragmentSearchBtn);
            searchBtn.Translate();
            searchBtn.Click += SearchBtn_Click;

            // Picks the results route. Standalone phone publishes a message through GetResults,
            // standalone tablet uses GetResultsTablet, and embedded mode reloads the sibling
            // results fragment through ApplyFilter. Standalone mode also opens the filters right
            // away.
            if (isStandAlone)
            {
                if (DeviceDetail.Current.Client.AppMode != AppMode.Tablet)
                {
                    ViewModel.GetResults = (apiUrl, persistFilters, searchType) => { GetResults(apiUrl, persistFilters, searchType); };
                }
                else
                {
                    ViewModel.GetResults = (apiUrl, persistFilters, searchType) => { GetResultsTablet(apiUrl, persistFilters, searchType); };
                }
                ExpandFilters();
            }
            else
            {
                ViewModel.GetResults = (apiUrl, persistFilters, searchType) => { ApplyFilter(apiUrl, persistFilters, searchType); };
            }
            // Lets the view model send the user back to the sale or clearance home without knowing
            // about messaging.
            ViewModel.RedirectToSaleClearanceHome = () => { RedirectToSaleClearanceHome(); };

            return view;
        }
        /// <summary>
        /// Dismisses any visible picker while pausing. DismissAllowingStateLoss avoids the
        /// exception Android throws when a fragment transaction is committed after state has been
        /// saved. Any failure is swallowed so base.OnPause always runs.
        /// </summary>
        public override void OnPause()
        {
            try
            {
                if (departmentFilterDialog?.IsVisible ?? false)
                    departmentFilterDialog?.DismissAllowingStateLoss();

                if (categoryFilterDialog?.IsVisible ?? false)
                    categoryFilterDialog?.DismissAllowingStateLoss();

                if (sizeFilterDialog?.IsVisible ?? false)
                    sizeFilterDialog?.DismissAllowingStateLoss();

                if (priceFilterDialog?.IsVisible ?? false)
                    priceFilterDialog?.DismissAllowingStateLoss();
            }
            catch (Exception)
            {
            }
            base.OnPause();
        }

        public override void OnDestroyView()
        {
            // Detaches the handlers attached in OnCreateView, so the old view tree stops calling
            // into this fragment.
            base.OnDestroyView();
            searchSummaryView.Click -= SummaryView_Click;
            searchKeywordEditText.TextChanged -= KeywordEditText_Changed;
            searchKeywordEditText.EditorAction -= KeywordEditText_EditorAction;
            searchKeywordClearTextIcon.Click -= KeywordClearTextIcon_Click;
            departmentFilterView.Click -= DepartmentFilter_Click;
            categoryFilterView.Click -= CategoryFilter_Click;
            sizeFilterView.Click -= SizeFilter_Click;
            priceFilterView.Click -= PriceFilter_Click;
            clearBtn.Click -= ClearBtn_Click;
            moreOptionsBtn.Click -= MoreOptionsBtn_Click;
            cancelBtn.Click -= CancelBtn_Click;
            searchBtn.Click -= SearchBtn_Click;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Watchers are registered before InitUI. That way, if InitUI starts a data load, the
            // property changes it produces reach the views.
            InitWatchers();

            InitUI();
        }

        /// <summary>
        /// Refreshes only the department row. The other rows follow later through the watchers as
        /// their lists change.
        /// </summary>
        public void InitUI()
        {
            UpdateDepartmentFilterState();
        }

        /// <summary>
        /// Each watcher maps a view-model property name to a UI refresh. Both a list and its
        /// selected item lead to the same row update. FiltersCleared is watched only on tablets
        /// because the clear-all button exists only there.
        /// </summary>
        public virtual void InitWatchers()
        {
            ViewModel.WatchProperty(nameof(ViewModel.SearchSummaryText), () => { searchSummaryText.Text = ViewModel.SearchSummaryText; });
            ViewModel.WatchProperty(nameof(ViewModel.KeywordTerm), () => { searchKeywordEditText.Text = ViewModel.KeywordTerm; });
            ViewModel.WatchProperty(nameof(ViewModel.Departments), () => { UpdateDepartmentFilterState(); });
            ViewModel.WatchProperty(nameof(ViewModel.Categories), () => { UpdateCategoryFilterState(); });
            ViewModel.WatchProperty(nameof(ViewModel.Sizes), () => { UpdateSizeFilterState(); });
            ViewModel.WatchProperty(nameof(ViewModel.PriceRanges), () => { UpdatePriceFilterState(); });
            ViewModel.WatchProperty(nameof(ViewModel.SelectedDepartment), () => UpdateDepartmentFilterState());
            ViewModel.WatchProperty(nameof(ViewModel.SelectedCategory), () => UpdateCategoryFilterState());
            ViewModel.WatchProperty(nameof(ViewModel.SelectedSize), () => UpdateSizeFilterState());
            ViewModel.WatchProperty(nameof(ViewModel.SelectedPrice), () => UpdatePriceFilterState());
            ViewModel.WatchProperty(nameof(ViewModel.LandscapeStoreFrontContent), () => UpdateStoreFrontImages());
            if (DeviceDetail.Current.Client.AppMode == AppMode.Tablet)
            {
                ViewModel.WatchProperty(nameof(ViewModel.FiltersCleared), () => SetClearButtonState());
            }
        }

        /// <summary>
        /// Tablet department mode. It selects the department button, clears the keyword, shows the
        /// category row and hides the keyword box. With no department or "All Departments", the
        /// category, size and price rows are greyed and disabled. Otherwise they are enabled, the
        /// styling is reset and clear-all is shown.
        /// </summary>
        private void UpdateDepartmentTabletFilterState()
        {
            Activity.RunOnUiThread(() =>
            {
                searchKeywordButton.Selected = false;
                searchDepartmentButton.Selected = true;
                ViewModel.KeywordTerm = string.Empty;
                categoryFilterView.Visibility = ViewStates.Visible;

                searchKeywordView.Visibility = ViewStates.Gone;
                if (ViewModel.SelectedDepartment?.DisplayName == null || ViewModel.SelectedDepartment?.DisplayName == allDepartmentsString)
                {
                    departmentFilterView.Enabled = true;
                    SetViewAndTextState(categoryFilterView, categoryFilterText, false);
                    SetViewAndTextState(sizeFilterView, sizeFilterText, false);
                    SetViewAndTextState(priceFilterView, priceFilterText, false);
                }
                else
                {
                    departmentFilterView.Enabled = true;
                    SetViewAndTextState(categoryFilterView, categoryFilterText, true);
                    SetViewAndTextState(sizeFilterView, sizeFilterText, true);
                    SetViewAndTextState(priceFilterView, priceFilterText, true);
                    ResetViewAndTextState();
                    SetVisiblityForClearAllButton(ViewStates.Visible);
                }
            });
        }

        /// <summary>
        /// Tablet keyword mode. It shows the keyword box and hides the category row. With no
        /// department, category is enabled while size and price are disabled. With a department,
        /// category and price are enabled and size stays disabled.
        /// </summary>
        private void UpdateSearchTabletFilterState()
        {
            Activity.RunOnUiThread(() =>
            {
                searchDepartmentButton.Selected = false;
                searchKeywordButton.Selected = true;
                searchKeywordView.Visibility = ViewStates.Visible;
                categoryFilterView.Visibility = ViewStates.Gone;

                if (ViewModel.SelectedDepartment?.DisplayName == null)
                {
                    departmentFilterView.Enabled = true;
                    SetViewAndTextState(categoryFilterView, categoryFilterText, true);
                    SetViewAndTextState(sizeFilterView, sizeFilterText, false);
                    SetViewAndTextState(priceFilterView, priceFilterText, false);
                }
                else
                {
                    departmentFilterView.Enabled = true;
                    SetViewAndTextState(categoryFilterView, categoryFilterText, true);
                    SetViewAndTextState(sizeFilterView, sizeFilterText, false);
                    SetViewAndTextState(priceFilterView, priceFilterText, true);
                    ResetViewAndTextState();
                }
            });
        }

        /// <summary>
        /// Enabled rows get black text and disabled rows light grey text. The view's Enabled flag
        /// is switched along with the colour.
        /// </summary>
        private void SetViewAndTextState(View view, TextView textView, bool enabled)
        {
            if (enabled)
            {
                view.Enabled = true;
                textView.SetTextColor(Color.Black);
            }
            else
            {
                view.Enabled = false;
                textView.SetTextColor(Color.LightGray);
            }
        }

        /// <summary>
        /// Restores the keyword box's hint, hint colour and border, and sets the department text
        /// back to black.
        /// </summary>
        private void ResetViewAndTextState()
        {
            searchKeywordEditText.SetHintTextColor(Color.Gray);
            searchKeywordEditText.Hint = "Item Description";
            searchKeywordView.SetBackgroundResource(Resource.Drawable.input_border);
            departmentFilterText.SetTextColor(Color.Black);
        }

        /// <summary>
        /// With departments loaded, the row is enabled and shows the selected name, or "Department"
        /// when nothing is selected. With no list, the row is disabled and LoadData starts without
        /// being awaited. If loading sets Departments, the watcher calls this method again and
        /// takes the first branch.
        /// </summary>
        private void UpdateDepartmentFilterState()
        {
            if (ViewModel.Departments != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    UpdateFilterState(departmentFilterView, true);
                    departmentFilterText?.SetTextColor(Color.Black);
                    departmentFilterText?.SetText(ViewModel.SelectedDepartment?.DisplayName ?? "Department", TextView.BufferType.Normal);
                });
            }
            else
            {
                Activity.RunOnUiThread(() =>
                {
                    UpdateFilterState(departmentFilterView, false);
                    departmentFilterText.Text = "Department";
                });
                ViewModel.LoadData(ViewModel.SearchType).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// A null Categories list disables the row but leaves its text as it was. A loaded list
        /// shows the selected DisplayName, or "Category" when nothing is selected.
        /// </summary>
        private void UpdateCategoryFilterState()
        {
            Activity.RunOnUiThread(() =>
            {
                if (ViewModel.Categories != null)
                {
                    categoryFilterText?.SetText(ViewModel.SelectedCategory?.DisplayName ?? "Category", (TextView.BufferType.Normal));
                    UpdateFilterState(categoryFilterView, true);
                }
                else
                {
                    UpdateFilterState(categoryFilterView, false);
                }
            });
        }

        /// <summary>
        /// Same pattern as the category row, but the label comes from Description rather than
        /// DisplayName.
        /// </summary>
        private void UpdateSizeFilterState()
        {
            Activity.RunOnUiThread(() =>
            {
                if (ViewModel.Sizes != null)
                {
                    sizeFilterText?.SetText(ViewModel.SelectedSize?.Description ?? "Size", (TextView.BufferType.Normal));
                    UpdateFilterState(sizeFilterView, true);
                }
                else
                {
                    UpdateFilterState(sizeFilterView, false);
                }
            });
        }

        /// <summary>
        /// Same pattern for price ranges, again labelled by Description, with "Price" as the
        /// placeholder.
        /// </summary>
        private void UpdatePriceFilterState()
        {
            Activity.RunOnUiThread(() =>
            {
                if (ViewModel.PriceRanges != null)
                {
                    priceFilterText?.SetText(ViewModel.SelectedPrice?.Description ?? "Price", (TextView.BufferType.Normal));
                    UpdateFilterState(priceFilterView, true);
                }
                else
                {
                    UpdateFilterState(priceFilterView, false);
                }
            });
        }

        /// <summary>
        /// Styles a row as enabled or disabled on phones only; on tablets this does nothing, and
        /// the tablet code uses SetViewAndTextState instead. Disabled rows drop to 40% opacity and
        /// get a white Multiply colour filter. The row's Background must not be null. RunOnUiThread
        /// runs at once when already on the UI thread, so nested calls from the update methods do
        /// not queue.
        /// </summary>
        private void UpdateFilterState(RelativeLayout filterView, bool enabled)
        {
            Activity.RunOnUiThread(() =>
            {
                if (DeviceDetail.Current.Client.AppMode != AppMode.Tablet)
                {
                    if (enabled)
                    {
                        filterView.Alpha = 1.0f;
                        filterView.Background.SetColorFilter(null);
                        filterView.Enabled = true;
                    }
                    else
                    {
                        filterView.Alpha = 0.4f;
                        filterView.Background.SetColorFilter(Color.White, PorterDuff.Mode.Multiply);
                        filterView.Enabled = false;
                    }
                }
            });
        }

        /// <summary>
        /// Saves the current filter state before expanding, so that Cancel can put it back through
        /// RestoreFilterState.
        /// </summary>
        private void SummaryView_Click(object sender, EventArgs e)
        {
            ViewModel.BackupFilterState();
            ExpandFilters();
        }

        /// <summary>
        /// Shows the clear icon when the first character is typed and hides it when the box
        /// empties. The visibility checks skip redundant updates while typing continues.
        /// </summary>
        private void KeywordEditText_Changed(object sender, EventArgs e)
        {
            if (searchKeywordEditText.Text.Length > 0 && searchKeywordClearTextIcon.Visibility != ViewStates.Visible)
            {
                searchKeywordClearTextIcon.Visibility = ViewStates.Visible;
                searchKeywordEditText.SetTextColor(Color.Black);
            }
            else if (searchKeywordEditText.Text.Length < 1 && searchKeywordClearTextIcon.Visibility == ViewStates.Visible)
            {
                searchKeywordClearTextIcon.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Only the keyboard's Search action is consumed; any other action is left unhandled for
        /// default processing. The typed text is used as is, even when empty, whereas the Search
        /// button substitutes "*".
        /// </summary>
        private void KeywordEditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;
            if (e.ActionId == ImeAction.Search)
            {
                HideKeyboard();
                ViewModel.KeywordTerm = searchKeywordEditText.Text;
                ViewModel.ApplySelection();
                e.Handled = true;
            }
        }

        private void SearchDepartmentButton_Click(object sender, EventArgs e)
        {
            ResetViewAndTextState();
        }

        private void SearchKeywordButton_Click(object sender, EventArgs e)
        {
            ResetViewAndTextState();
        }

        /// <summary>
        /// Clears the keyword through the view model. The KeywordTerm watcher then writes the value
        /// back into the edit box, whose change handler hides the clear icon.
        /// </summary>
        private void KeywordClearTextIcon_Click(object sender, EventArgs e)
        {
            ViewModel.KeywordTerm = null;
        }

        /// <summary>
        /// Builds a dialog from the department display names, preselecting the current selection's
        /// index. The choice handler is attached to each new dialog and removed on its first
        /// choice, so each pick is handled once.
        /// </summary>
        private void DepartmentFilter_Click(object sender, EventArgs e)
        {
            HideKeyboard();
            if (ViewModel.Departments != null && ViewModel.Departments.Count() > 0)
            {
                departmentFilterDialog = new SingleChoiceDialogFragment(ViewModel.Departments?.Select(x => x.DisplayName).ToArray(), Activity, ViewModel.Departments?.IndexOf(ViewModel.SelectedDepartment), "Filter by Department".Translate());
                departmentFilterDialog.ChoiceSelected += SelectDepartmentFilter;
                departmentFilterDialog.Show(FragmentManager, "departmentFilter");
            }
        }

        /// <summary>
        /// This is async void, so an exception from SelectDepartment is not returned to the dialog.
        /// Unsubscribing first means a repeated event from the same dialog is ignored.
        /// </summary>
        private async void SelectDepartmentFilter(object sender, int choice)
        {
            departmentFilterDialog.ChoiceSelected -= SelectDepartmentFilter;


            await ViewModel.SelectDepartment(choice);
        }

        private void CategoryFilter_Click(object sender, EventArgs e)
        {
            HideKeyboard();
            if (ViewModel.Categories != null && ViewModel.Categories.Count() > 0)
            {
                categoryFilterDialog = new SingleChoiceDialogFragment(ViewModel.Categories?.Select(x => x.DisplayName).ToArray(), Activity, ViewModel.Categories?.IndexOf(ViewModel.SelectedCategory), "Filter by Category".Translate());
                categoryFilterDialog.ChoiceSelected += SelectCategoryFilter;
                categoryFilterDialog.Show(FragmentManager, "categoryFilter");
            }
        }

        /// <summary>
        /// Ignores a choice of -1. After a real pick, the new selection is checked against "All
        /// Categories". For example, choosing a specific category resets allSizesAdded and
        /// allPricesAdded to false, while choosing "All Categories" leaves both as they were.
        /// </summary>
        private async void SelectCategoryFilter(object sender, int choice)
        {
            categoryFilterDialog.ChoiceSelected -= SelectCategoryFilter;

            if (choice != -1)
            {
                await ViewModel.SelectCategory(choice);
                if (ViewModel.SelectedCategory.DisplayName != allCategoriesString)
                {
                    allSizesAdded = false;
                    allPricesAdded = false;
                }
            }
        }

        /// <summary>
        /// Uses the same dialog pattern as departments, labelled from each size's Description.
        /// </summary>
        private void SizeFilter_Click(object sender, EventArgs e)
        {
            HideKeyboard();
            if (ViewModel.Sizes != null && ViewModel.Sizes.Count() > 0)
            {
                sizeFilterDialog = new SingleChoiceDialogFragment(ViewModel.Sizes?.Select(x => x.Description).ToArray(), Activity, ViewModel.Sizes?.IndexOf(ViewModel.SelectedSize), "Filter by Size".Translate());
                sizeFilterDialog.ChoiceSelected += SelectSizeFilter;
                sizeFilterDialog.Show(FragmentManager, "sizeFilter");
            }
        }

        /// <summary>
        /// SelectSize is called without awaiting, so this handler returns straight after handing
        /// over the choice.
        /// </summary>
        private void SelectSizeFilter(object sender, int choice)
        {
            sizeFilterDialog.ChoiceSelected -= SelectSizeFilter;

            if (choice != -1)
            {
                ViewModel.SelectSize(choice);
            }
        }

        private void PriceFilter_Click(object sender, EventArgs e)
        {
            HideKeyboard();
            if (ViewModel.PriceRanges != null && ViewModel.PriceRanges.Count() > 0)
            {
                priceFilterDialog = new SingleChoiceDialogFragment(ViewModel.PriceRanges?.Select(x => x.Description).ToArray(), Activity, ViewModel.PriceRanges?.IndexOf(ViewModel.SelectedPrice), "Filter by Price Range".Translate());
                priceFilterDialog.ChoiceSelected += SelectPriceFilter;
                priceFilterDialog.Show(FragmentManager, "priceFilter");
            }
        }

        /// <summary>
        /// Ignores a choice of -1; otherwise it passes the pick to SelectPrice without awaiting.
        /// </summary>
        private void SelectPriceFilter(object sender, int choice)
        {
            priceFilterDialog.ChoiceSelected -= SelectPriceFilter;

            if (choice != -1)
            {
                ViewModel.SelectPrice(choice);
            }
        }

        /// <summary>
        /// On a tablet, clearing also shows the store-front image again, because GetResultsTablet
        /// hid it. On a phone, only the view model's filters are cleared.
        /// </summary>
        private void ClearBtn_Click(object sender, EventArgs e)
        {
            if (DeviceDetail.Current.Client.AppMode == AppMode.Tablet)
            {
                ClearFiltersTablet();
                storeFrontImageView.Visibility = ViewStates.Visible;
                HideKeyboard();
            }
            else
            {
                HideKeyboard();
                ViewModel.ClearFilters();
            } 
        }

        /// <summary>
        /// Toggles the level-2 panel. The label is set to the opposite action, underlined through
        /// an HTML u tag, so opening the panel shows the "less" text.
        /// </summary>
        private void MoreOptionsBtn_Click(object sender, EventArgs e)
        {
            HideKeyboard();
            if (moreOptionsExpanded)
            {
                expandedFilterLevel2View.Visibility = ViewStates.Gone;
                var text = "<u>" + Resources.GetString(Resource.String.SaleClearanceFilterFragmentMoreOptionsBtnMore) + "</u>";
                moreOptionsBtn.TextFormatted = Html.FromHtml(text);
            }
            else
            {
                expandedFilterLevel2View.Visibility = ViewStates.Visible;
                var text = "<u>" + Resources.GetString(Resource.String.SaleClearanceFilterFragmentMoreOptionsBtnLess) + "</u>";
                moreOptionsBtn.TextFormatted = Html.FromHtml(text);
            }
            moreOptionsExpanded = !moreOptionsExpanded;
        }

        /// <summary>
        /// An empty keyword box is sent as "*" rather than as an empty term; the selection is then
        /// applied.
        /// </summary>
        private void SearchBtn_Click(object sender, EventArgs e)
        {
            HideKeyboard();
            ViewModel.KeywordTerm = string.IsNullOrEmpty(searchKeywordEditText.Text) ? "*" : searchKeywordEditText.Text;
            ViewModel.ApplySelection();
        }


        /// <summary>
        /// Restores the state saved by SummaryView_Click, then collapses, so choices made while
        /// expanded are dropped.
        /// </summary>
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            HideKeyboard();
            ViewModel.RestoreFilterState();
            CollapseFilters();
        }

        /// <summary>
        /// Replaces catch-all selections with blanks by changing the selected objects in place.
        /// Department Name becomes null, category and size Name become empty, and an "All Prices"
        /// pick clears SelectedPrice entirely. The checks use Name, not DisplayName.
        /// </summary>
        private void setBlankSelectionForAllOptions()
        {
            if (ViewModel.SelectedDepartment?.Name == allDepartmentsString)
            {
                ViewModel.SelectedDepartment.Name = null;
            }
            if (ViewModel.SelectedCategory?.Name == allCategoriesString)
            {
                ViewModel.SelectedCategory.Name = string.Empty;
            }
            if (ViewModel.SelectedSize?.Name == allSizesString)
            {
                ViewModel.SelectedSize.Name = string.Empty;
            }
            if (ViewModel.SelectedPrice?.Name == allPricesString)
            {
                ViewModel.SelectedPrice = null;
            }
        }

        /// <summary>
        /// Tablet store-front path. It stores the link as the current URL, hides the spinner, marks
        /// the filters as not cleared so the clear-all button shows, calls the GetResults delegate
        /// with persistFilters true, and then calls GetResultsTablet directly.
        /// </summary>
        private void ApplyDepartmentLink(string apiUrl)
        {
            HideKeyboard();
            ViewModel.CurrentApiUrl = apiUrl;
            saleClearanceFilterLoadingView.Visibility = ViewStates.Gone;

            ViewModel.FiltersCleared = false;
            SetClearButtonState();

            ViewModel.GetResults(ViewModel.CurrentApiUrl, true, SearchType.Undefined);

            GetResultsTablet(apiUrl);
        }

        /// <summary>
        /// Publishes a CategorySelectedMessage carrying a department named "Sale" when the search
        /// type's IsSale() is true and "Clearance" otherwise. PublishAsync is not awaited.
        /// </summary>
        private async void GetResults(string apiUrl, bool excludeFilters = false, SearchType searchType = SearchType.Undefined)
        {
            string departmentTypeValue = searchType.IsSale() ? "Sale" : "Clearance";

            MessageHub.Current.PublishAsync(new CategorySelectedMessage(
                apiUrl,
                null,
                new AlmeTix.Shared.Models.Department
                {
                    DisplayName = departmentTypeValue
                },
                searchType,
                null));
        }

        /// <summary>
        /// Hides the store-front image and the spinner, then begins and commits a transaction on
        /// the activity's support fragment manager.
        /// </summary>
        private void GetResultsTablet(string apiUrl, bool excludeFilters = false, SearchType searchType = SearchType.Undefined)
        {
            storeFrontImageView.Visibility = ViewStates.Gone;
            saleClearanceFilterLoadingView.Visibility = ViewStates.Gone;

            bool isSale = searchType.IsSale();

            Activity.SupportFragmentManager.BeginTransaction()
                .Commit();
        }

        /// <summary>
        /// Embedded-mode results. It collapses the panel, finds the results fragment registered
        /// under the phone results fragment's type name, clears its results and reloads them from
        /// the URL. If the fragment or its view model is missing, the coalesce to a completed task
        /// makes this a no-op.
        /// </summary>
        private async void ApplyFilter(string apiUrl, bool excludeFilters = false, SearchType searchType = SearchType.Undefined)
        {
            CollapseFilters();

            var searchResultsFrag = (SearchResultsBaseFragment)Activity.SupportFragmentManager.FindFragmentByTag(nameof(SaleClearanceResultsPhoneFragment));
            searchResultsFrag?.ViewModel?.ClearResults();

            await (searchResultsFrag?.ViewModel?.GetResultsAsync(apiUrl, false, searchType, SourceContextType.SaleClearanceMaster) ?? Task.CompletedTask);
        }

        /// <summary>
        /// Publishes a store-front message for the sale or clearance category, chosen from the view
        /// model's current search type.
        /// </summary>
        private void RedirectToSaleClearanceHome()
        {
            MessageHub.Current.PublishAsync(new SaleClearanceStoreFrontMessage(ViewModel.SearchType.IsSale() ? SearchType.SaleCategory : SearchType.ClearanceCategory));
        }

        /// <summary>
        /// Only the summary text is hidden, not the whole summary row, so the row stays in place
        /// above the expanded panel.
        /// </summary>
        private void ExpandFilters()
        {
            searchSummaryText.Visibility = ViewStates.Gone;
            expandedFilterView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The reverse of ExpandFilters; it is used by Cancel and before an embedded results
        /// reload.
        /// </summary>
        private void CollapseFilters()
        {
            expandedFilterView.Visibility = ViewStates.Gone;
            searchSummaryText.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Dismisses all four dialogs whether or not they are showing, unlike OnPause, which checks
        /// IsVisible. Any failure is swallowed.
        /// </summary>
        public override void DismissActiveDialogue()
        {
            try
            {
                departmentFilterDialog?.DismissAllowingStateLoss();

                categoryFilterDialog?.DismissAllowingStateLoss();

                sizeFilterDialog?.DismissAllowingStateLoss();

                priceFilterDialog?.DismissAllowingStateLoss();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the landscape store-front image with Glide when content is present. The hotspot
        /// map and the loaded flag are set only in the success callback, so taps before the image
        /// arrives match nothing.
        /// </summary>
        private void UpdateStoreFrontImages()
        {
            if (ViewModel.LandscapeStoreFrontContent != null)
            {
                ViewModel.RunOnUIThread(() =>
                {
                    GenericGlideRequestListener glideRequestListener = new GenericGlideRequestListener();

                    glideRequestListener.SuccesAction = () =>
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            // The map is read when the load succeeds, not when it starts, so it
                            // comes from whatever content the view model holds at that moment.
                            imageMap = ViewModel?.LandscapeStoreFrontContent.Map;
                            imageMapCoordsRelativeTo = 2048;
                            storeFrontLoaded = true;
                        });
                    };

                    // Glide is given the current activity from Xamarin.Essentials rather than this
                    // fragment's own context.
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(ViewModel.LandscapeStoreFrontContent.Img).Listener(glideRequestListener).Into(storeFrontImageView);
                });
            }
        }

        /// <summary>
        /// Acts only on the finger-up event. Each hotspot is hit-tested with the touch point, the
        /// image view's bounds, the area's shape and coords, and the 2048 reference size. The first
        /// hit whose ApiUrl is set fills the department label and applies its link, and later areas
        /// are skipped.
        /// </summary>
        private void StoreFrontImageView_Touch(object sender, View.TouchEventArgs e)
        {
            if (e.Event.Action == MotionEventActions.Up)
            {
                if (imageMap != null)
                {
                    foreach (var mapArea in imageMap)
                    {
                        if (_imageMapProvider.WasAnyHotspotTapped(new System.Drawing.Point((int)e.Event.GetX(), (int)e.Event.GetY()),
                                                                new System.Drawing.Rectangle(storeFrontImageView.Left, storeFrontImageView.Top, storeFrontImageView.Width, storeFrontImageView.Height),
                                                                new Tuple<string, string>(mapArea.Shape, mapArea.Coords), imageMapCoordsRelativeTo)
                            && mapArea.ApiUrl != null)
                        {
                            departmentFilterText.Text = FixIncorrectStoreFrontApiDataAltNames(mapArea.Alt.ToString());
                            ApplyDepartmentLink(FixIncorrectStoreFrontApiVersionLinks(mapArea.ApiUrl));
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites every "/v0/" or "/v1/" segment to "/v2/"; for example, "/v1/sale/x" becomes
        /// "/v2/sale/x". Links already on "/v2/" pass through unchanged.
        /// </summary>
        private string FixIncorrectStoreFrontApiVersionLinks(string link)
        {
            return link.Replace("/v0/", "/v2/").Replace("/v1/", "/v2/");
        }

        /// <summary>
        /// Maps hotspot alt text to the department label shown in the filter. For example, "Mens"
        /// gives "Menswear". Some names map to themselves so they are not blanked, and any unlisted
        /// name returns an empty string, leaving the label blank.
        /// </summary>
        private string FixIncorrectStoreFrontApiDataAltNames(string altName)
        {
            if (altName == "Womens")
                return "Womenswear";
            if (altName == "Mens")
                return "Menswear";
            if (altName == "Homeware")
                return "Homeware";
            if (altName == "Girls")
                return "Girlswear";
            if (altName == "Boys")
                return "Boyswear";
            if (altName == "Lipsy")
                return "Lipsy";

            return string.Empty;
        }

        /// <summary>
        /// clearAllButtonTablet is bound only in tablet mode, so this must only be called on
        /// tablets.
        /// </summary>
        private void SetVisiblityForClearAllButton(ViewStates state)
        {
            clearAllButtonTablet.Visibility = state;
        }

        /// <summary>
        /// Clears the view model's filters. If the store front has not loaded yet, the image area
        /// is swapped for the loading spinner. The category, size and price flags are reset, while
        /// the department flag is left alone.
        /// </summary>
        private void ClearFiltersTablet()
        {
            ViewModel.ClearFilters();
            if (!storeFrontLoaded)
            {
                storeFrontImageLayout.Visibility = ViewStates.Gone;
                saleClearanceFilterLoadingView.Visibility = ViewStates.Visible;
            }
            else
            {
                blockStoreFrontShow = false;
            }
            allCategoriesAdded = false;
            allSizesAdded = false;
            allPricesAdded = false;
        }

        /// <summary>
        /// Invisible rather than Gone keeps the button's space in the layout, so surrounding views
        /// do not shift when filters are cleared.
        /// </summary>
        private void SetClearButtonState()
        {
            if (ViewModel.FiltersCleared)
            {
                SetVisiblityForClearAllButton(ViewStates.Invisible);
            }
            else
            {
                SetVisiblityForClearAllButton(ViewStates.Visible);
            }
        }
    }
}
