/*
 * Renders one size-guide table as a vertical stack of horizontally scrolling rows whose scroll
 * positions are kept in step. The constructor must run SetUpViews, then SetUpSizes, then SetUpUI,
 * because building rows needs both the container view and the shared row size. Each row is a
 * SizingGuideCustomRecyclerView with its own adapter over that row's cells and the current
 * measurement key. When any row scrolls, the same horizontal offset is applied to every other row.
 * ReloadRecycler discards all rows and rebuilds them when the key changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelmeZo.Infrastructure;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Models.SizeGuide;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Essentials;

namespace Next.Droid.Adapters.SizingGuide
{
    public class SizingGuideMeasurementsViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
    {

        private View parent;
        /// <summary>
        /// Kept so that ReloadRecycler can rebuild the rows from the same table with a new key.
        /// </summary>
        private SizeGuideTable SizingGuideTable { get; set; }

        private LinearLayout sizeGuideTableView;
        private TextView sizeGuideTableTitleTextView;

        private DisplayMetrics displayMetrics;

        /// <summary>
        /// Replaced with a new list on every SetUpUI call, so rows removed by ReloadRecycler stop
        /// receiving scroll updates.
        /// </summary>
        private List<RecyclerView> setOfRowsToScroll;

        private readonly IAndroidViewStyleApplicator viewStyleApplicator;
        private readonly IAndroidLabelStyleApplicator labelStyleApplicator;
        private readonly IStringProvider stringProvider;
        private readonly IAppValueProvider valueProvider;

        public SizingGuideMeasurementsViewHolder(View parent, SizeGuideTable sizeGuideTable, string measurementKey, IAndroidViewStyleApplicator viewStyleApplicator, IAndroidLabelStyleApplicator labelStyleApplicator, IStringProvider stringProvider, IAppValueProvider valueProvider) : base(parent)
        {
            this.viewStyleApplicator = viewStyleApplicator;
            this.labelStyleApplicator = labelStyleApplicator;
            this.stringProvider = stringProvider;
            this.valueProvider = valueProvider;

            this.parent = parent;
            this.SizingGuideTable = sizeGuideTable;

            displayMetrics = Application.Context.Resources.DisplayMetrics;

            SetUpViews();
            SetUpSizes();
            SetUpUI(measurementKey, sizeGuideTable);
        }

        public void ReloadRecycler(string key)
        {
            // Clears the old rows before SetUpUI appends a new set; without this, rows would pile
            // up on each reload.
            sizeGuideTableView.RemoveAllViewsInLayout();
            this.SetUpUI(key, SizingGuideTable);
        }

        private void SetUpViews()
        {
            sizeGuideTableTitleTextView = parent.FindViewById<TextView>(Resource.Id.sizeGuideTableTitleTextView);
            this.labelStyleApplicator.ApplyStyle(sizeGuideTableTitleTextView, "SizingTableTitle"); 

            sizeGuideTableView = parent.FindViewById<LinearLayout>(Resource.Id.sizeGuideTableView);
            sizeGuideTableView.Orientation = Android.Widget.Orientation.Vertical;
            // This minimum height is in raw pixels, unlike the dp-converted row height.
            sizeGuideTableView.SetMinimumHeight(50);

        }

        private int RowHeight { get; set; }
        private int InterCellMargin { get; set; }

        private int FullRecyclerViewWidth { get; set; }

        private ViewGroup.LayoutParams RowLayoutParams { get; set; }

        private void SetUpSizes()
        {
            // Converts 50 dp and 16 dp to pixels for the current density; at density 2.0 these
            // become 100 and 32 pixels.
            RowHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 50, displayMetrics);
            InterCellMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, displayMetrics);

            // In landscape the screen's Height reading is used for the row width instead of Width.
            // In either case InterCellMargin is subtracted.
            if (parent.Context.ApplicationContext.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                FullRecyclerViewWidth = Convert.ToInt32(DeviceDetail.Current.Device.Screen.Height) - InterCellMargin;
            }
            else
            {
                FullRecyclerViewWidth = Convert.ToInt32(DeviceDetail.Current.Device.Screen.Width) - InterCellMargin;
            }

            // A single LayoutParams instance is shared by every row built in SetUpUI.
            RowLayoutParams = new ViewGroup.LayoutParams(FullRecyclerViewWidth, RowHeight);
        }

        private void SetUpUI(string measurementKey, SizeGuideTable sizeGuideTable)
        {
            setOfRowsToScroll = new List<RecyclerView>();
            int rowCounter = 0;
            
            foreach (var row in sizeGuideTable.Rows)
            {
                // Stripes start with grey: rowCounter 0, 2 and 4 get RGB 247,247,247, while 1, 3
                // and 5 get white.
                var evenRowColor = System.Drawing.Color.FromArgb(247, 247, 247).ToPlatformColor();
                var oddRowColor = System.Drawing.Color.FromArgb(255, 255, 255).ToPlatformColor();

                SizingGuideCustomRecyclerView Row = new SizingGuideCustomRecyclerView(this.parent.Context);
                // Each row gets its own adapter over that row's cells, along with the full width,
                // row height, measurement key as given, stripe colour and header flag.
                SizingGuideRowRecyclerViewAdapter measureAdapter = new SizingGuideRowRecyclerViewAdapter(row.Cells, FullRecyclerViewWidth, RowHeight, measurementKey, rowCounter % 2 == 1 ? oddRowColor : evenRowColor, row.IsHeader, this.viewStyleApplicator, this.labelStyleApplicator, this.valueProvider);
                Row.SetAdapter(measureAdapter);

                LinearLayoutManager linearLayoutManager = new LinearLayoutManager(parent.Context, LinearLayoutManager.Horizontal, false);
                Row.SetLayoutManager(linearLayoutManager);

                Row.LayoutParameters = RowLayoutParams;
                // Forwards this row's scroll delta to every other row, unless this row is
                // currently being moved by ScrollAllRecyclerViewToPoint.
                Row.OnScrolledCalled += (arg1, arg2) =>
                {
                    if (!Row.IsDisabled)
                    {
                        ScrollAllRecyclerViewToPoint(arg1, Row);
                    }
                };

                setOfRowsToScroll.Add(Row);
                sizeGuideTableView.AddView(Row);

                rowCounter++;
   
            }

            // The title is set after the rows are built, both on first setup and on every reload.
            labelStyleApplicator.SetText(sizeGuideTableTitleTextView, "SizingTableTitle", sizeGuideTable.Title);
            
        }

        /// <summary>
        /// Applies the same horizontal delta to every row except the source; if the source scrolls
        /// 40 px, every other row runs ScrollBy(40, 0). IsDisabled is set around each call so the
        /// moved row's handler does not rebroadcast and start a loop.
        /// </summary>
        public void ScrollAllRecyclerViewToPoint(int scrolloffset, SizingGuideCustomRecyclerView recyclerView)
        {
            foreach (SizingGuideCustomRecyclerView recycler in setOfRowsToScroll)
            {
                if (recycler != recyclerView)
                {
                    recycler.IsDisabled = true;
                    recycler.ScrollBy(scrolloffset, 0);
                    recycler.IsDisabled = false;
                }
            }
        }
    }
}
