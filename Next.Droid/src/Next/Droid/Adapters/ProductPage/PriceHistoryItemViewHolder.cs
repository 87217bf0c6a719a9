/*
 * Row holder for one price history entry. It finds the date and price labels once, and
 * InitViewHolder fills them from a PriceHistory item on each bind.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Next.Droid.Helpers;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.ProductPage {
    public class PriceHistoryItemViewHolder : RecyclerView.ViewHolder {
        private TextView dateTextView;
        private TextView priceTextView;

        public PriceHistoryItemViewHolder(View itemView) : base(itemView) {
            this.dateTextView = itemView.FindViewById<TextView>(lt.next.productpage.Resource.Id.PriceHistoryDate);
            this.priceTextView = itemView.FindViewById<TextView>(lt.next.productpage.Resource.Id.PriceHistoryPrice);
        }

        public void InitViewHolder(PriceHistory priceHistoryItem) {
            dateTextView.Text = priceHistoryItem.Date;
            // The date string is shown as stored, while the price goes through
            // CurrencyFormattedPrice.
            priceTextView.Text = priceHistoryItem.CurrencyFormattedPrice();
        }
    }
}
