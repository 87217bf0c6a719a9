/*
 * Feeds a read-only list of price history entries into a RecyclerView of
 * PriceHistoryItemViewHolder rows. Each new row is inflated and its date and price labels are
 * styled once, through a label style applicator taken from the Ioc container. Binding then only
 * sets text.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.ProductPage {
    public class PriceHistoryItemAdapter : RecyclerView.Adapter {
        private readonly Context context;

        public override int ItemCount => priceHistory.Count;

        private IReadOnlyList<PriceHistory> priceHistory = Array.Empty<PriceHistory>();

        /// <summary>
        /// Resolved when the adapter is constructed; GetRequiredService throws if no applicator is
        /// registered.
        /// </summary>
        private readonly IAndroidLabelStyleApplicator _labelApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();

        public PriceHistoryItemAdapter(Context context, IReadOnlyList<PriceHistory> priceHistory) {
            this.context = context;
            this.priceHistory = priceHistory;
        }


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) {
            // Positions at or past the list's count are ignored, which leaves the row as it was.
            if (position < ItemCount) {
                ((PriceHistoryItemViewHolder)holder).InitViewHolder(priceHistory[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) {
            var itemView = LayoutInflater.From(parent.Context).Inflate(lt.next.productpage.Resource.Layout.price_history_single_item_layout, parent, false);
            var dateText = itemView.FindViewById<TextView>(lt.next.productpage.Resource.Id.PriceHistoryDate);
            var priceText = itemView.FindViewById<TextView>(lt.next.productpage.Resource.Id.PriceHistoryPrice);

            // Styling here rather than in binding means a recycled row keeps its style without
            // reapplying it. The holder then looks up the same two views by id.
            _labelApplicator.ApplyStyle(priceText, "PriceHistoryPrice");
            _labelApplicator.ApplyStyle(dateText, "PriceHistoryDate");

            return new PriceHistoryItemViewHolder(itemView);
        }
    }
}
