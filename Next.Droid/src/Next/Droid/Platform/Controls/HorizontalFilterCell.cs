/*
 * One cell of a horizontal filter strip. It inflates a label and name pair, sets both texts and
 * styles each through the label style applicator by style key. IsAllFilters and FullFilterName are
 * stored for callers to read later.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models.Styles;

namespace Next.Droid.Platform.Controls
{
    public class HorizontalFilterCell : LinearLayout
    {
        private TextView _horizontalFilterLabel;
        private TextView _horizontalFilterName;
        /// <summary>
        /// Resolved when the cell is constructed, so the applicator must be registered before any
        /// cell is created.
        /// </summary>
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        public bool IsAllFilters { get; set; }
        public string FullFilterName { get; set; }
        public HorizontalFilterCell(Context context, bool selected, string filterLabel, string filterName, bool isAllFilters, string fullFilterName) : base(context)
        {
            Inflate(context, Resource.Layout.PlpHorizontalFilterCell, this);
            IsAllFilters = isAllFilters;
            FullFilterName = fullFilterName;
            _horizontalFilterLabel = FindViewById<TextView>(Resource.Id.horizontal_filter_label);
            _horizontalFilterLabel.Text = filterLabel;
            _labelStyleApplicator.ApplyStyle(_horizontalFilterLabel, "PlpHorizontalFilterLabel");

            _horizontalFilterName = FindViewById<TextView>(Resource.Id.horizontal_filter_name);
            _horizontalFilterName.Text = filterName;
            _labelStyleApplicator.ApplyStyle(_horizontalFilterName, "PlpHorizontalFilterName");
            // For the all-filters cell, the label is restyled with the name's key, replacing the
            // label style applied above so both texts look alike.
            if (isAllFilters)
            {
                _labelStyleApplicator.ApplyStyle(_horizontalFilterLabel, "PlpHorizontalFilterName");
            }
        }
    }
}
