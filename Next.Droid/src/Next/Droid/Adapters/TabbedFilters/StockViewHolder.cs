/*
 * Binds a stock filter row whose state is decided by the category's first option alone: it
 * controls the tick, the label style and, when enabled, clickability. Two UpdateUI overloads
 * handle the SearchFilter and EpmPlpModels.Filter models with the same steps. The collapsed layout
 * leaves out the count passed to the base holder. A click runs the base handling and then shows
 * the loading spinner.
 */
using System.Linq;
using Xamarin.Forms.Platform.Android;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Interfaces;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Epm.Modellers.Plp;
using EpmPlpModels = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Resources;

namespace Next.Droid.Adapters.TabbedFilters
{
    public class StockViewHolder : BaseTabbedFilterViewHolder
    {
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();

        public StockViewHolder(View itemView, IRecyclerViewClickListener itemListener) : base(itemView, itemListener)
        {

        }

        /// <summary>
        /// Both isEnabled and categoryData.Display must be true for the row to look and act
        /// enabled. A missing first option counts as unselected.
        /// </summary>
        public void UpdateUI(SearchFilter categoryData, bool isCollapsed, bool isEnabled, bool disableOption)
        {
            if (categoryData != null)
            {
                var isOptionSelected = categoryData.FilterOptions?.FirstOrDefault()?.Selected?.ToLower() == "true";
                SelectedOptionsTextView.Visibility = ViewStates.Gone;
                var enabled = isEnabled && categoryData.Display;
                FilterTitle.SetTextColor(enabled ? Color.Black : Color.Rgb(167, 167, 167));
                // disableOption blocks clicks unless the first option's Selected is non-null. For
                // example, an enabled row with disableOption true and no options is not clickable,
                // but with disableOption false it is.
                ItemView.Clickable = enabled && (!disableOption || categoryData.FilterOptions?.FirstOrDefault()?.Selected != null);
                FilterBackground.SetBackgroundColor(Color.White);
                // Invisible rather than Gone keeps the tick's space in the layout when it is
                // hidden.
                TickImageView.Visibility = isOptionSelected ? ViewStates.Visible : ViewStates.Invisible;
                if (isOptionSelected)
                {
                    _labelStyleApplicator.ApplyStyle(FilterTitle, "PLPTabbedFilterResultsSelectedItemLabel");
                }
                else
                {
                    _labelStyleApplicator.ApplyStyle(FilterTitle, "PLPTabbedFilterResultsUnselectedItemLabel");
                }
                // The colour is set again after the style, so the enabled/disabled colour is the
                // one left on the title.
                FilterTitle.SetTextColor(enabled ? Color.Black : Color.Rgb(167, 167, 167));

                if (isCollapsed)
                {
                    base.UpdateUI(categoryData.DisplayName, isOptionSelected);
                }
                else
                {
                    // Expanded rows also pass the first option's Count, which is null when there
                    // are no options.
                    base.UpdateUI(categoryData.DisplayName, isOptionSelected, categoryData.FilterOptions?.FirstOrDefault()?.Count);
                }
            }
            else
            {
                _loggingProvider.Error("categoryData is null", "TabbedFilters - StockViewHolder - UpdateUI()");
            }
        }

        public void UpdateUI(EpmPlpModels.Filter categoryData, bool isCollapsed, bool isEnabled, bool disableOption)
        {
            if (categoryData != null)
            {
                // Selected is a bool here, so null Options or an empty list gives false.
                var isOptionSelected = categoryData.Options?.FirstOrDefault()?.Selected == true;
                SelectedOptionsTextView.Visibility = ViewStates.Gone;
                var enabled = isEnabled && categoryData.Display;
                FilterTitle.SetTextColor(enabled ? Color.Black : Color.Rgb(167, 167, 167));
                ItemView.Clickable = enabled && (!disableOption || categoryData.Options?.FirstOrDefault()?.Selected != null);
                FilterBackground.SetBackgroundColor(Color.White);
                TickImageView.Visibility = isOptionSelected ? ViewStates.Visible : ViewStates.Invisible;
                if (isOptionSelected)
                {
                    _labelStyleApplicator.ApplyStyle(FilterTitle, "PLPTabbedFilterResultsSelectedItemLabel");
                }
                else
                {
                    _labelStyleApplicator.ApplyStyle(FilterTitle, "PLPTabbedFilterResultsUnselectedItemLabel");
                }
                FilterTitle.SetTextColor(enabled ? Color.Black : Color.Rgb(167, 167, 167));

                if (isCollapsed)
                {
                    base.UpdateUI(categoryData.DisplayName, isOptionSelected);
                }
                else
                {
                    // Count is turned into text, and "0" is passed when there is no first option.
                    base.UpdateUI(categoryData.DisplayName, isOptionSelected, categoryData.Options?.FirstOrDefault()?.Count.ToString() ?? "0");
                }
            }
            else
            {
                _loggingProvider.Error("categoryData is null", "TabbedFilters - StockViewHolder - UpdateUI()");
            }
        }

        /// <summary>
        /// The spinner appears only after the base click handling has run.
        /// </summary>
        public override void OnClick(View v)
        {
            base.OnClick(v);
            ShowLoadingSpinner();
        }
    }
}
