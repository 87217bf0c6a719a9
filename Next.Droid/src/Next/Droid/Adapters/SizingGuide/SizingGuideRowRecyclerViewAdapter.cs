/*
 * Draws one row of a sizing guide table as a RecyclerView of cells. Each cell is 50 dips high and
 * as wide as the full width divided by the provider's columns-per-page count. A cell's text is its
 * title followed by the measurement whose key matches MeasurementKey, ignoring case. Header rows
 * take the header styles, while other rows take the row colour and the row text style. A
 * RecyclerView subclass passes every scroll delta to a callback.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Activities;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Models.SizeGuide;
using AlmeTix.Shared.Providers.Interfaces;

namespace Next.Droid.Adapters.SizingGuide
{
    public class SizingGuideRowRecyclerViewAdapter : RecyclerView.Adapter
    {
        private readonly IAndroidViewStyleApplicator viewStyleApplicator;
        private readonly IAndroidLabelStyleApplicator labelStyleApplicator;
        private readonly IAppValueProvider valueProvider;

        /// <summary>
        /// ItemCount reads the Count of this list directly, so it has to be set before the adapter
        /// is used.
        /// </summary>
        public IList<SizingGuideCell> SetofCells { get; set; }
        public int FullViewWidth { set; get; }
        public int RowHeight { set; get; }
        public string MeasurementKey { set; get; }
        public Color RowColour { set; get; }
        public View TableRowCell { get; set; }
        /// <summary>
        /// Chooses the header styling or the row styling for every cell this adapter binds.
        /// </summary>
        private bool isHeader { get; set; }

        public SizingGuideRowRecyclerViewAdapter(IList<SizingGuideCell> setofCells, int fullViewWidth, int rowHeight,
            string measurementKey, Color rowColour, bool isHeaderRow, IAndroidViewStyleApplicator viewStyleApplicator,
            IAndroidLabelStyleApplicator labelStyleApplicator, IAppValueProvider valueProvider)
        {
            this.SetofCells = setofCells;
            this.FullViewWidth = fullViewWidth;
            this.RowHeight = rowHeight;
            this.MeasurementKey = measurementKey;
            this.RowColour = rowColour;
            this.isHeader = isHeaderRow;
            this.viewStyleApplicator = viewStyleApplicator;
            this.labelStyleApplicator = labelStyleApplicator;
            this.valueProvider = valueProvider;
        }

        public override int ItemCount => SetofCells.Count;

        /// <summary>
        /// A cell with no title shows only its matching measurement; a cell that has both shows
        /// them joined with no separator.
        /// </summary>
        private string GetCellText(SizingGuideCell cellContent)
        {
            string cellText = string.Empty;
            if (!string.IsNullOrEmpty(cellContent?.Title))
            {
                cellText = cellContent?.Title;
            }

            cellText += GetMeasurementCellForKey(cellContent);

            return cellText;
        }

        private string GetMeasurementCellForKey(SizingGuideCell cellContent)
        {
            if (cellContent?.Measurements?.Count > 0)
            {
                // SingleOrDefault throws if more than one measurement matches the key when case is
                // ignored.
                string cellText = cellContent?.Measurements?.SingleOrDefault(a =>
                        a.Key.Equals(MeasurementKey, System.StringComparison.InvariantCultureIgnoreCase))
                    .Value;
                // A null value is returned as empty text.
                return cellText ?? string.Empty;
            }

            return string.Empty;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as SizingGuideRowCellViewHolder;
            // A position out of range gives a null cell, which GetCellText turns into empty text.
            var item = SetofCells.ElementAtOrDefault(position);
            viewHolder.UpdateCellRowText(GetCellText(item), RowColour, isHeader);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var metrics = Application.Context.Resources.DisplayMetrics;
            // Holds the most recently created cell view and is overwritten on every call.
            TableRowCell = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.sizing_guide_table_row_item_layout, parent, false);
            // Converts 50 dips to pixels with the app's display metrics; at a density of 2.0 that
            // is 100 pixels.
            int height = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, (float) 50, metrics);
            // The width uses integer division, so a 1080 pixel row with 4 columns per page gives
            // cells 270 pixels wide.
            TableRowCell.LayoutParameters = new ViewGroup.LayoutParams(FullViewWidth / valueProvider.GetSizingGuideColumnCountPerPage(),
                height);

            var vh = new SizingGuideRowCellViewHolder(TableRowCell, viewStyleApplicator, labelStyleApplicator);
            return vh;
        }
    }

    public class SizingGuideRowCellViewHolder : RecyclerView.ViewHolder
    {
        private readonly IAndroidViewStyleApplicator viewStyleApplicator;
        private readonly IAndroidLabelStyleApplicator labelStyleApplicator;

        public SizingGuideRowCellViewHolder(View parent, IAndroidViewStyleApplicator viewStyleApplicator, IAndroidLabelStyleApplicator labelStyleApplicator) : base(parent)
        {
            this.viewStyleApplicator = viewStyleApplicator;
            this.labelStyleApplicator = labelStyleApplicator;
        }

        public void UpdateCellRowText(string text, Color rowColour, bool isheader = false)
        {
            // The text view is looked up on every update instead of being kept by the holder.
            var textView = ItemView.FindViewById<TextView>(Resource.Id.cell_packages_row_one);
            textView.Text = text;

            // Header cells style the whole item view and ignore rowColour, while other cells
            // colour only the text view's background.
            if (isheader)
            {
                labelStyleApplicator.ApplyStyle(textView, "SizingGuideTableHeaderText");
                viewStyleApplicator.ApplyStyle(ItemView, "SizingGuideTableHeader");
            }
            else
            {
                textView.SetBackgroundColor(rowColour);
                labelStyleApplicator.ApplyStyle(textView, "SizingGuideTableRowText");
            }
        }
    }

    /// <summary>
    /// RecyclerView that passes each scroll delta to OnScrolledCalled after the base handling.
    /// </summary>
    public class SizingGuideCustomRecyclerView : RecyclerView
    {
        public System.Action<int, int> OnScrolledCalled { get; set; }

        public SizingGuideCustomRecyclerView(Context context) : base(context)
        {
        }

        public bool IsDisabled { get; set; }

        public override void OnScrolled(int dx, int dy)
        {
            base.OnScrolled(dx, dy);
            // The callback is invoked directly, so it has to be assigned before the view first
            // scrolls.
            OnScrolledCalled.Invoke(dx, dy);
        }
    }
}
