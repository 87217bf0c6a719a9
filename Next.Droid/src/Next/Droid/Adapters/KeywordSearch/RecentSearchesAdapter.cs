/*
 * Lists recent searches as rows, each with a title-cased term and a close icon that raises
 * ItemDelete for its entry. GetView reuses a recycled row's SearchItemViewHolder from the row's
 * Tag. It also stores the row's current position on the close icon's Tag, which
 * DeleteActionHandler reads back to find the entry. The adapter only reports the deletion;
 * removing the entry and refreshing the list are left to the handler.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using TelmeZo.Extensions;
using AlmeTix.Shared;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Models;
using Microsoft.Extensions.DependencyInjection;

namespace Next.Droid.Adapters.KeywordSearch
{
    public class RecentSearchesAdapter : BaseAdapter<RecentSearch>
    {
        private readonly LayoutInflater inflator;

        public IReadOnlyList<RecentSearch> RecentSearches { get; set; }

        public override int Count => RecentSearches?.Count ?? 0;

        public override bool HasStableIds => false;

        public event System.EventHandler<RecentSearch> ItemDelete;

        public override RecentSearch this[int position] => RecentSearches[position];

        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator =
           Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();

        public RecentSearchesAdapter(Context context, IReadOnlyList<RecentSearch> recentSearches)
        {
            this.RecentSearches = recentSearches;
            this.inflator = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            SearchItemViewHolder holder = null;

            if (view != null)
            {
                holder = view.Tag as SearchItemViewHolder;
            }

            // A recycled view without a SearchItemViewHolder tag is treated as no view, and a
            // fresh row is inflated.
            if (holder == null)
            {
                view = inflator.Inflate(Resource.Layout.search_item_view, parent, false);
                holder = new SearchItemViewHolder
                {
                    position = position,
                    titleView = view.FindViewById<TextView>(Resource.Id.search_item_title),
                    closeIcon = view.FindViewById<ImageView>(Resource.Id.search_proto_clear),
                };
                view.Tag = holder;
            }
            var item = RecentSearches?.ElementAtOrDefault(position);
            holder.titleView.Text = item?.SearchTerm.ToTitleCase();
            this._labelStyleApplicator.ApplyStyle(holder.titleView, "RecentSearchLabel");
            // The position is refreshed on every bind, since a recycled icon may still hold the
            // position of an earlier row.
            holder.closeIcon.Tag = position;
            // Unsubscribing first keeps a recycled icon to one DeleteActionHandler subscription,
            // so one tap raises ItemDelete once.
            holder.closeIcon.Click -= DeleteActionHandler;
            holder.closeIcon.Click += DeleteActionHandler;

            return view;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public void DeleteActionHandler(object sender, System.EventArgs e)
        {
            if (sender is ImageView btn)
            {
                int.TryParse(btn.Tag.ToString(), out int position);
                // Bounds are checked against the current list because the tag was set when the row
                // was last bound.
                if (position >= 0 && position < RecentSearches.Count())
                {
                    var item = RecentSearches?.ElementAtOrDefault(position);
                    if (item != null)
                        ItemDelete?.Invoke(this, item);
                }
            }
        }

    }

    /// <summary>
    /// Cached on the row view's Tag so child views are looked up once per inflated row; position is
    /// set only when the holder is created.
    /// </summary>
    public class SearchItemViewHolder : Java.Lang.Object
    {
        public int position { get; set; }
        public TextView titleView { get; set; }
        public ImageView historyIcon { get; set; }
        public ImageView closeIcon { get; set; }
    }
}
