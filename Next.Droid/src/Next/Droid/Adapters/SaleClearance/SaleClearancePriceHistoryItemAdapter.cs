/*
 * Feeds a list of price history entries to an Android list view, one row per entry showing the
 * entry's date and its currency-formatted price. Rows are looked up by position, and each
 * position's id is the position itself.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Object = Java.Lang.Object;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.SaleClearance
{
    public class SaleClearancePriceHistoryItemAdapter : BaseAdapter<PriceHistory>
    {
        private TextView dateTextView;
        private TextView priceTextView;

        /// <summary>
        /// Replaced by the constructor's list, so the empty default only holds until construction
        /// finishes.
        /// </summary>
        private IReadOnlyList<PriceHistory> priceHistory = Array.Empty<PriceHistory>();

        public SaleClearancePriceHistoryItemAdapter(List<PriceHistory> priceHistory)
        {
            this.priceHistory = priceHistory;
        }

        public override PriceHistory this[int position] => this.priceHistory[position];
        public override int Count => this.priceHistory.Count;
        public override long GetItemId(int position) => position;

        /// <summary>
        /// A new row is inflated on every call and convertView is ignored. The two TextView fields
        /// end up holding the views of whichever row was bound last.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = LayoutInflater.From(parent.Context).
                Inflate(Resource.Layout.sale_clearance_price_item, parent, false);

            this.dateTextView = v.FindViewById<TextView>(Resource.Id.item_date);
            this.priceTextView = v.FindViewById<TextView>(Resource.Id.item_price);

            this.dateTextView.Text = this.priceHistory[position].Date;
            this.priceTextView.Text = this.priceHistory[position].CurrencyFormattedPrice();

            return v;
        }
    }
}
