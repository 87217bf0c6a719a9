/*
 * Drives the phone sizing-guide list, where each position in the view model's element list maps to
 * one view holder chosen by that element's type. Because GetItemViewType returns the position,
 * every position is its own view type, and OnCreateViewHolder uses that type as the element index.
 * As a result, holders are built once per position with their content and are not reused for other
 * positions. The Controls holder's callbacks either change MeasurementKey and call
 * NotifyDataSetChanged, or smooth-scroll the host list. OnBindViewHolder then rebuilds only the
 * measurements table, using the current key.
 */
using System.Linq;
using Android.App;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Platform.Controls;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.SizeGuide;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SizingGuide;

namespace Next.Droid.Adapters.SizingGuide
{
    public class SizingGuidePhoneAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        TelmeZo.ViewModels.SizingGuideViewModel SizingGuideViewModel;
        /// <summary>
        /// Must be assigned by the owner for link scrolling to work; while it is null, the scroll
        /// callback does nothing.
        /// </summary>
        public RecyclerView SizingGuideRecyclerView;

        /// <summary>
        /// Any null link in the chain gives zero items.
        /// </summary>
        public override int ItemCount => SizingGuideViewModel?.sizeGuideElementList?.Elements?.Count ?? 0;

        public string MeasurementKey { get; set; }
        public int SwitchDataElement { get; set; }
        public int SelectedSwitch { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// One scroller instance is reused, and its TargetPosition is reset before each scroll.
        /// </summary>
        private RecyclerView.SmoothScroller smoothScroller;

        private readonly IAndroidViewStyleApplicator viewStyleApplicator;
        private readonly IAndroidLabelStyleApplicator labelStyleApplicator;
        private readonly IControlStyleProvider styleProvider;
        private readonly IStringProvider stringProvider;
        private readonly IAppValueProvider valueProvider;
        private readonly Activity _activity;
        private readonly IAnalyticsService _analyticsService;

        public SizingGuidePhoneAdapter(TelmeZo.ViewModels.SizingGuideViewModel SizingGuideViewModel, Activity activity, IAndroidViewStyleApplicator viewStyleApplicator, IAndroidLabelStyleApplicator labelStyleApplicator, IStringProvider stringProvider, IAppValueProvider valueProvider, IControlStyleProvider styleProvider, IAnalyticsService analyticsService)
        {
            this.viewStyleApplicator = viewStyleApplicator;
            this.labelStyleApplicator = labelStyleApplicator;
            this.styleProvider = styleProvider;
            this.stringProvider = stringProvider;
            this.valueProvider = valueProvider;
            this._analyticsService = analyticsService;

            this.SizingGuideViewModel = SizingGuideViewModel;
            _activity = activity;
            this.smoothScroller = new RecyclerViewSmoothScroller(activity);
        }

        public override int GetItemViewType(int position)
        {
            // The position doubles as the view type so that OnCreateViewHolder, which receives
            // only the type, can look up the element at that position.
            return position;
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // An out-of-range index or a null list gives null, which falls through the switch to
            // the fallback error holder at the end.
            var SGElement = SizingGuideViewModel?.sizeGuideElementList?.Elements?.ElementAtOrDefault(viewType);

            switch (SGElement?.ElementType)
            {
                case SizingGuideElementType.Logo:
                    return new SizingGuideHeroImageViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_sizing_guide_heroimage, parent, false), SGElement?.Logo?.ImageUrl, SGElement?.Logo?.BackgroundColour);

                case SizingGuideElementType.Controls:

                    // Remembered so the Measurements case can read the selected switch from this
                    // element.
                    SwitchDataElement = viewType;
                    var SizingGuideControlsView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_sizing_guide_tablecontrols, parent, false);
                    // Starts the key at the first switch's title; the key is null when there are
                    // no switches.
                    MeasurementKey = SGElement.Switches?.ElementAtOrDefault(0)?.Title;

                    return new SizingGuideControlsViewHolder(SizingGuideControlsView, SizingGuideViewModel, viewType, 
                        switchObj =>
                        {
                            // Switch callback: records the metric, adopts the switch title as the
                            // key, and rebinds all items so the measurements holder reloads with
                            // that key.
                            SizingGuideAnalytics.TrackSizeGuideMetric(_analyticsService, switchObj.Title);
                            MeasurementKey = switchObj.Title;
                            NotifyDataSetChanged();
                        }, 
                        scrollCallback =>
                        {
                            // Link callback: the view model maps the link URL to a list position,
                            // defaulting to 0 when the result is null, and the list then
                            // smooth-scrolls there.
                            SizingGuideAnalytics.TrackSizeGuideLink(_analyticsService, scrollCallback.Text);

                            if (smoothScroller != null)
                            {
                                smoothScroller.TargetPosition = SizingGuideViewModel?.GetCellToScrollTo(scrollCallback?.Url) ?? 0;
                                SizingGuideRecyclerView?.GetLayoutManager()?.StartSmoothScroll(smoothScroller);
                            }
                            else
                            {
                                SizingGuideRecyclerView?.SmoothScrollToPosition(SizingGuideViewModel?.GetCellToScrollTo(scrollCallback?.Url) ?? 0);
                            }
                        });
                case SizingGuideElementType.Measurements:
                    // Relies on the Controls element having been created first; SwitchDataElement
                    // defaults to 0 otherwise, and a null switch list skips the loop.
                    var elementSwitches = SizingGuideViewModel?.sizeGuideElementList?.Elements?.ElementAtOrDefault(SwitchDataElement)?.Switches;

                    // Keeps the last switch marked Selected. If none is selected, SelectedSwitch
                    // keeps its previous value, which starts at 0. With switches A and B where B
                    // is selected, SelectedSwitch becomes 1 and the key becomes B's title.
                    for (int i = 0; i < (elementSwitches?.Count ?? 0); i++)
                    {
                        if (SizingGuideViewModel.sizeGuideElementList.Elements.ElementAtOrDefault(SwitchDataElement).Switches.ElementAtOrDefault(i).Selected)
                        {
                            SelectedSwitch = i;
                        }
                    }

                    MeasurementKey = SizingGuideViewModel?.sizeGuideElementList?.Elements?.ElementAtOrDefault(SwitchDataElement)?.Switches?.ElementAtOrDefault(SelectedSwitch)?.Title;
                    return new SizingGuideMeasurementsViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_sizing_guide_sizeguide, parent, false), SGElement?.sizeGuideTables, MeasurementKey, this.viewStyleApplicator, this.labelStyleApplicator, this.stringProvider, this.valueProvider);

                case SizingGuideElementType.HowToMeasure:

                    // Content comes from the view model's MeasureInstructions rather than from
                    // this element.
                    return new SizingGuideHowToMeasureViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_sizing_guide_how_to_measure, parent, false), SizingGuideViewModel?.MeasureInstructions, this.labelStyleApplicator, this.viewStyleApplicator, this.styleProvider);

                case SizingGuideElementType.Error:
                    return new SizingGuideNotificationViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_notification_cell, parent, false));
            }

            // Reached for a null element or for an element type not listed above.
            return new SizingGuideNotificationViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_notification_cell, parent, false));

        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Only measurement holders react to binding, rebuilding their rows with the key
            // current at bind time; other holders keep what they built at creation.
            if (SizingGuideViewModel?.sizeGuideElementList?.Elements?.ElementAtOrDefault(GetItemViewType(position))?.ElementType == SizingGuideElementType.Measurements)
            {
                (holder as SizingGuideMeasurementsViewHolder).ReloadRecycler(MeasurementKey);
            }

        }
    }
}
