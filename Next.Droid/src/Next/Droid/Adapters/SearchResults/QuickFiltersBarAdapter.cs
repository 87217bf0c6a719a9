/*
 * Shows quick filters as tappable labels in a RecyclerView. The constructor keeps only filters
 * with a non-blank URL. Each view holder reports its layout position on click, and the adapter
 * turns that filter into a category URL and passes both to QuickFilterCallback. Binding sets the
 * label title, and the holder styles it through services resolved from the IoC container.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Controls;
using TelmeZo.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.SearchResults
{
    public class QuickFiltersBarAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Must be assigned before any item is clicked, because the click handler invokes it
        /// without a null check. It receives the built URL and the chosen filter.
        /// </summary>
        public Action<string, QuickFilter> QuickFilterCallback;
        /// <summary>
        /// Overwritten on every OnCreateViewHolder, so it only refers to the most recently created
        /// holder.
        /// </summary>
        private QuickFilterViewHolder quickFilterViewHolder;
        /// <summary>
        /// Holds the filtered list, so positions in ItemCount, binding and clicks index this list
        /// and not the list passed to the constructor.
        /// </summary>
        public List<QuickFilter> QuickFilters;

        public override int ItemCount => QuickFilters.Count;

        public QuickFiltersBarAdapter(List<QuickFilter> quickFilters)
        {
            // For example, filters whose URLs are null, "  " and "/shop/a" leave just the last
            // one. A null list throws here from LINQ's Where.
            QuickFilters = quickFilters.Where(q => !string.IsNullOrWhiteSpace(q.FilterUrl)).ToList();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.quick_filter_item, parent, false);

            quickFilterViewHolder = new QuickFilterViewHolder(itemView, QuickFilterView_OnClick);
            return quickFilterViewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            QuickFilterViewHolder quickFilterViewHolder = holder as QuickFilterViewHolder;

            // ElementAtOrDefault gives null when the position is out of range. SetTitle then gets
            // a null title and leaves the label unchanged.
            QuickFilter quickFilter = QuickFilters.ElementAtOrDefault(position);

            quickFilterViewHolder.SetTitle(quickFilter?.Title);
            // Clears the strikethrough and underline paint flags left over from an
            // earlier binding of this recycled view.
            holder.ItemView.FindViewById<TextViewWithCustomFont>(Resource.Id.QuickFilterView)
                .PaintFlags &= ~(PaintFlags.StrikeThruText | PaintFlags.UnderlineText);
        }
        public delegate void SelectedQuickFilterChangedHandler(QuickFilter selectedQuickFilter);

        public event SelectedQuickFilterChangedHandler SelectedQuickFilterChanged;

        /// <summary>
        /// The position is the clicked holder's LayoutPosition. The URL is the catalogue base
        /// address, then "category", then FilterUrl with every "/shop" removed: "/shop/men/shirts"
        /// becomes "{BaseAddress}category/men/shirts".
        /// </summary>
        private void QuickFilterView_OnClick(int position)
        {
            QuickFilter quickFilter = QuickFilters.ElementAtOrDefault(position);
            QuickFilterCallback.Invoke($"{ClientSession.Current.catalogueService.BaseAddress}category{quickFilter.FilterUrl.Replace("/shop", "")}", quickFilter);
        }
    }
    public class QuickFilterViewHolder : RecyclerView.ViewHolder
    {
        RelativeLayout Layout;
        public TextViewWithCustomFont QuickFilterView;
        /// <summary>
        /// Each holder resolves these services from the container when it is constructed.
        /// GetRequiredService throws if a service is not registered.
        /// </summary>
        private readonly AlmeTix.Android.Providers.SupportProviders.IAndroidViewStyleApplicator _viewStyleApplicator = AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Android.Providers.SupportProviders.IAndroidViewStyleApplicator>();
        private readonly AlmeTix.Android.Providers.SupportProviders.IAndroidLabelStyleApplicator _labelStyleApplicator = AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Android.Providers.SupportProviders.IAndroidLabelStyleApplicator>();
        private readonly AlmeTix.Shared.Providers.IControlStyleProvider _controlStyleProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Shared.Providers.IControlStyleProvider>();
        private readonly AlmeTix.Android.Providers.SupportProviders.IPixelDipConverterProvider _pixelDipConverterProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Android.Providers.SupportProviders.IPixelDipConverterProvider>();
        public QuickFilterViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            Layout = itemView.FindViewById<RelativeLayout>(Resource.Id.QuickFilterBar);
            QuickFilterView = itemView.FindViewById<TextViewWithCustomFont>(Resource.Id.QuickFilterView);
            // LayoutPosition is read when the click happens, so the reported position follows the
            // item if it has moved since the holder was created.
            itemView.Click += (sender, e) => listener(LayoutPosition);
        }


        /// <summary>
        /// A null or empty title leaves the text, style and padding from the earlier binding.
        /// Otherwise the label style is applied and the padding is converted from dips to pixels.
        /// Any side missing from the spacing style becomes 0 through GetValueOrDefault.
        /// </summary>
        public void SetTitle(string titleText)
        {
            if (!string.IsNullOrEmpty(titleText))
            {
                QuickFilterView.Text = titleText;
                _labelStyleApplicator.ApplyStyle(QuickFilterView, "QuickFilterLabel");

                AlmeTix.Shared.Models.Styles.ViewControlStyle quickFilterLabelSpacingStyle = _controlStyleProvider.GetStyle<AlmeTix.Shared.Models.Styles.ViewControlStyle>("QuickFilterLabelSpacing");

                int leftPadding = _pixelDipConverterProvider.GetPixelFromDips((float)quickFilterLabelSpacingStyle.LeftPadding.GetValueOrDefault());
                int topPadding = _pixelDipConverterProvider.GetPixelFromDips((float)quickFilterLabelSpacingStyle.TopPadding.GetValueOrDefault());
                int rightPadding = _pixelDipConverterProvider.GetPixelFromDips((float)quickFilterLabelSpacingStyle.RightPadding.GetValueOrDefault());
                int bottomPadding = _pixelDipConverterProvider.GetPixelFromDips((float)quickFilterLabelSpacingStyle.BottomPadding.GetValueOrDefault());
                QuickFilterView.SetBackgroundResource(Resource.Drawable.label_border);
                QuickFilterView.SetPadding(leftPadding, topPadding, rightPadding, bottomPadding);

            }

        }
    }
}
