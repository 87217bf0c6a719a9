/*
 * Binds one non-stock filter category row in the tabbed filter list. One UpdateUI overload takes
 * the SearchFilter model and the other takes the EpmPlpModels.Filter model, and both run the same
 * steps. Each passes the display name to the base holder, then works out whether the row is the
 * current category and whether it has an active selection. It then styles the row for one of two
 * layouts. In the collapsed layout a bar or dot indicator marks state and the current row turns
 * white; in the expanded layout a selected-options summary and a padded bottom border show
 * instead. Both overloads finish with the top border and title colour, and a null category is only
 * logged.
 */
using System.Linq;
using Xamarin.Forms.Platform.Android;
using Android.Runtime;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Interfaces;
using TelmeZo;
using TelmeZo.Extensions;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Epm.Modellers.Plp;
using EpmPlpModels = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Resources;

namespace Next.Droid.Adapters.TabbedFilters
{
    /// <summary>
    /// Adds no view fields of its own; the borders, indicators, title and options text it styles
    /// are inherited from BaseTabbedFilterViewHolder.
    /// </summary>
    public class NonStockViewHolder : BaseTabbedFilterViewHolder
    {
        /// <summary>
        /// Each service is resolved from Ioc.Default when the holder is created. A service that is
        /// not registered makes GetRequiredService throw, so the holder cannot be built.
        /// </summary>
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidViewStyleApplicator _viewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
        private readonly IControlStyleProvider _controlStyleProvider = Ioc.Default.GetRequiredService<IControlStyleProvider>();
        /// <summary>
        /// Turns the bottom-border style padding, given in dips, into the pixel margins used by the
        /// expanded layout.
        /// </summary>
        private readonly IPixelDipConverterProvider pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        /// <summary>
        /// Source of the grey used for the borders and for the title of a category that is not
        /// displayable.
        /// </summary>
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();

        /// <summary>
        /// Only hands the row view and click listener to the base; every visual property is set by
        /// UpdateUI each time the row is bound.
        /// </summary>
        public NonStockViewHolder(View itemView, IRecyclerViewClickListener itemListener) : base(itemView, itemListener)
        {

        }

        /// <summary>
        /// isCollapsedView picks the layout. currentCategoryPosition is the adapter position of the
        /// category being shown, and firstNonStockItemPosition is where the first non-stock row
        /// sits, so that row can draw a top divider.
        /// </summary>
        public void UpdateUI(SearchFilter categoryData, bool isCollapsedView, int currentCategoryPosition, int firstNonStockItemPosition)
        {
            if (categoryData != null)
            {
                base.UpdateUI(categoryData.DisplayName);
                var c = new ConstraintSet();
                var layoutParams = BottomBorder.LayoutParameters as ConstraintLayout.LayoutParams;
                // A row can be current only in the collapsed layout. For example, AdapterPosition
                // 3 with currentCategoryPosition 3 still gives false when isCollapsedView is
                // false.
                var isCurrentFilter = isCollapsedView && AdapterPosition == currentCategoryPosition;
                // Only an option whose Selected string is exactly "true" counts, with no case
                // folding. FilterOptions must be non-null here.
                var hasFilterOptions = categoryData.FilterOptions.Any(x => x.Selected == "true");
                var isIntersectionOrPriceFilter = categoryData.Name?.ToLower() == "price" && categoryData.FilterOptions.Any(x => x.Value?.ToLower() == "from") || categoryData.FilterOptions.Any(x => x.Value?.ToLower() == "to");

                // Collapsed layout: the options summary is hidden and the indicators show the
                // row's state instead.
                if (isCollapsedView)
                {
                    SelectedOptionsTextView.Text = string.Empty;
                    SelectedOptionsTextView.Visibility = ViewStates.Gone;
                    if (isCurrentFilter)
                    {
                        RootConstraintLayout.Selected = true;
                    }

                    // A row with a selection or a price/range match shows the bar if it is current
                    // and the dot if not; a row with neither shows no indicator. For example, a
                    // non-current row with one option selected gets bar Gone and dot Visible.
                    if (isCurrentFilter)
                    {
                        if (hasFilterOptions)
                        {
                            HighlightedIndicatorBarImageView.Visibility = ViewStates.Visible;
                            HighlightedIndicatorDotImageView.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            if (isIntersectionOrPriceFilter)
                            {
                                HighlightedIndicatorBarImageView.Visibility = ViewStates.Visible;
                                HighlightedIndicatorDotImageView.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                HighlightedIndicatorBarImageView.Visibility = ViewStates.Gone;
                                HighlightedIndicatorDotImageView.Visibility = ViewStates.Gone;
                            }
                        }
                    }
                    else
                    {
                        if (hasFilterOptions)
                        {
                            HighlightedIndicatorBarImageView.Visibility = ViewStates.Gone;
                            HighlightedIndicatorDotImageView.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            if (isIntersectionOrPriceFilter)
                            {
                                HighlightedIndicatorBarImageView.Visibility = ViewStates.Gone;
                                HighlightedIndicatorDotImageView.Visibility = ViewStates.Visible;
                            }
                            else
                            {
                                HighlightedIndicatorBarImageView.Visibility = ViewStates.Gone;
                                HighlightedIndicatorDotImageView.Visibility = ViewStates.Gone;
                            }
                        }
                    }

                    // Margins go back to zero so the bottom border spans the full row, clearing
                    // the padding the expanded branch sets. The params are assigned back so the
                    // view picks up the change.
                    layoutParams.MarginEnd = 0;
                    layoutParams.MarginStart = 0;
                    BottomBorder.LayoutParameters = layoutParams;
                    // The current row gets a white background and end border and a grey bottom
                    // border; every other row stays transparent.
                    ItemView.SetBackgroundColor(isCurrentFilter ? Color.White : Color.Transparent);
                    EndBorder.SetBackgroundColor(isCurrentFilter ? Color.White : Color.Transparent);
                    BottomBorder.SetBackgroundColor(isCurrentFilter ? _colorResources.Grey500Color.ToAndroid() : Color.Transparent);
                }
                else
                {
                    // Expanded layout: Item1 of the result built from the options becomes the
                    // summary text. An empty result hides the text view.
                    var command = SearchFilterViewModel.SelectedFiltersList(categoryData.FilterOptions).Item1.ToString();

                    if (command.IsNullOrEmpty())
                    {
                        SelectedOptionsTextView.Text = string.Empty;
                        SelectedOptionsTextView.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        SelectedOptionsTextView.Text = command.ToTitleCase();
                        SelectedOptionsTextView.Visibility = ViewStates.Visible;
                        _labelStyleApplicator.ApplyStyle(SelectedOptionsTextView, "PLPTabbedFilterSelectedOptionsLabel");
                    }

                    // The named style's right and left padding become the border's end and start
                    // margins, converted from dips to pixels. Both paddings must have values,
                    // because .Value is read directly.
                    var bottomBorderStyle = _controlStyleProvider.GetStyle<ViewControlStyle>("PLPTabbedFilterBottomBorderView");
                    layoutParams.MarginEnd = pixelDipConverter.GetPixelFromDips((float)bottomBorderStyle.RightPadding.Value);
                    layoutParams.MarginStart = pixelDipConverter.GetPixelFromDips((float)bottomBorderStyle.LeftPadding.Value);
                    BottomBorder.LayoutParameters = layoutParams;
                    _viewStyleApplicator.ApplyStyle(BottomBorder, "PLPTabbedFilterBottomBorderView");
                    // Here the white background goes on the root layout rather than on ItemView.
                    RootConstraintLayout.SetBackgroundColor(Color.White);
                }

                // The top divider is grey for the first non-stock row or the current row, but
                // never for position 0. For example, with firstNonStockItemPosition 4, row 4 gets
                // the line and row 0 never does, even when it is current.
                TopBorder.SetBackgroundColor(AdapterPosition > 0 && (AdapterPosition == firstNonStockItemPosition || isCurrentFilter) ? _colorResources.Grey500Color.ToAndroid() : Color.Transparent);
                // The title is black when the category is displayable and grey otherwise; the
                // label style is applied after the colour is set.
                var color = categoryData.Display ?  Color.Black : _colorResources.Grey500Color.ToAndroid();
                FilterTitle.SetTextColor(color);
                _labelStyleApplicator.ApplyStyle(FilterTitle, "PLPTabbedFilterItemSelectedLabel");
            }
            else
            {
                // A null category leaves the row as it was bound before and only logs an error.
                _loggingProvider.Error("categoryData is null", "TabbedFilters - NonStockViewHolder - UpdateUI()");
            }
        }

        /// <summary>
        /// Same steps as the SearchFilter overload. In this model Selected is a bool and Options
        /// may be null, and null Options counts as no selected option.
        /// </summary>
        public void UpdateUI(EpmPlpModels.Filter categoryData, bool isCollapsedView, int currentCategoryPosition, int firstNonStockItemPosition)
        {
            if (categoryData != null)
            {
                base.UpdateUI(categoryData.DisplayName);
                var c = new ConstraintSet();
                var layoutParams = BottomBorder.LayoutParameters as ConstraintLayout.LayoutParams;
                var isCurrentFilter = isCollapsedView && AdapterPosition == currentCategoryPosition;
                // Also counts as active when SelectedMax differs from Max or SelectedMin differs
                // from Min, so a range left at its defaults does not count as active.
                var hasFilterOptions = categoryData.Options?.Any(x => x.Selected) == true || categoryData.SelectedMax != categoryData.Max || categoryData.SelectedMin != categoryData.Min;
                var isIntersectionOrPriceFilter = categoryData.Name?.ToLower() == "price" && categoryData.Options?.Any(x => x.Value?.ToLower() == "from") == true || categoryData.Options?.Any(x => x.Value?.ToLower() == "to") == true;

                // The collapsed branch matches the SearchFilter overload step for step, so the two
                // must be changed together.
                if (isCollapsedView)
                {
                    SelectedOptionsTextView.Text = string.Empty;
                    SelectedOptionsTextView.Visibility = ViewStates.Gone;
                    if (isCurrentFilter)
                    {
                        RootConstraintLayout.Selected = true;
                    }

                    if (isCurrentFilter)
                    {
                        if (hasFilterOptions)
                        {
                            HighlightedIndicatorBarImageView.Visibility = ViewStates.Visible;
                            HighlightedIndicatorDotImageView.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            if (isIntersectionOrPriceFilter)
                            {
                                HighlightedIndicatorBarImageView.Visibility = ViewStates.Visible;
                                HighlightedIndicatorDotImageView.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                HighlightedIndicatorBarImageView.Visibility = ViewStates.Gone;
                                HighlightedIndicatorDotImageView.Visibility = ViewStates.Gone;
                            }
                        }
                    }
                    else
                    {
                        if (hasFilterOptions)
                        {
                            HighlightedIndicatorBarImageView.Visibility = ViewStates.Gone;
                            HighlightedIndicatorDotImageView.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            if (isIntersectionOrPriceFilter)
                            {
                                HighlightedIndicatorBarImageView.Visibility = ViewStates.Gone;
                                HighlightedIndicatorDotImageView.Visibility = ViewStates.Visible;
                            }
                            else
                            {
                                HighlightedIndicatorBarImageView.Visibility = ViewStates.Gone;
                                HighlightedIndicatorDotImageView.Visibility = ViewStates.Gone;
                            }
                        }
                    }

                    layoutParams.MarginEnd = 0;
                    layoutParams.MarginStart = 0;
                    BottomBorder.LayoutParameters = layoutParams;
                    ItemView.SetBackgroundColor(isCurrentFilter ? Color.White : Color.Transparent);
                    EndBorder.SetBackgroundColor(isCurrentFilter ? Color.White : Color.Transparent);
                    BottomBorder.SetBackgroundColor(isCurrentFilter ? _colorResources.Grey500Color.ToAndroid() : Color.Transparent);
                }
                else
                {
                    // Null-conditional access means a null result or a null Item1 gives a null
                    // command instead of throwing.
                    var command = SearchFilterViewModelV2.SelectedFiltersList(categoryData)?.Item1?.ToString();

                    if (command.IsNullOrEmpty())
                    {
                        SelectedOptionsTextView.Text = string.Empty;
                        SelectedOptionsTextView.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        SelectedOptionsTextView.Text = command.ToTitleCase();
                        SelectedOptionsTextView.Visibility = ViewStates.Visible;
                        _labelStyleApplicator.ApplyStyle(SelectedOptionsTextView, "PLPTabbedFilterSelectedOptionsLabel");
                    }

                    // The border margins come from the same style name as in the SearchFilter
                    // overload, so both layouts pad alike.
                    var bottomBorderStyle = _controlStyleProvider.GetStyle<ViewControlStyle>("PLPTabbedFilterBottomBorderView");
                    layoutParams.MarginEnd = pixelDipConverter.GetPixelFromDips((float)bottomBorderStyle.RightPadding.Value);
                    layoutParams.MarginStart = pixelDipConverter.GetPixelFromDips((float)bottomBorderStyle.LeftPadding.Value);
                    BottomBorder.LayoutParameters = layoutParams;
                    _viewStyleApplicator.ApplyStyle(BottomBorder, "PLPTabbedFilterBottomBorderView");
                    RootConstraintLayout.SetBackgroundColor(Color.White);
                }

                // Same divider rule as the other overload: never at position 0, otherwise grey for
                // the first non-stock row or the current row.
                TopBorder.SetBackgroundColor(AdapterPosition > 0 && (AdapterPosition == firstNonStockItemPosition || isCurrentFilter) ? _colorResources.Grey500Color.ToAndroid() : Color.Transparent);
                var color = categoryData.Display ?  Color.Black : _colorResources.Grey500Color.ToAndroid();
                FilterTitle.SetTextColor(color);
                _labelStyleApplicator.ApplyStyle(FilterTitle, "PLPTabbedFilterItemSelectedLabel");
            }
            else
            {
                _loggingProvider.Error("categoryData is null", "TabbedFilters - NonStockViewHolder - UpdateUI()");
            }
        }
    }
}
