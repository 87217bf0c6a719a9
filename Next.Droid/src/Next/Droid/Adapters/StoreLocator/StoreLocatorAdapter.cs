/*
 * Shows store summaries in a RecyclerView and reports a tap as the tapped store's BranchId through
 * ItemClick. Each StoreLocatorViewHolder receives OnItemClick when it is created and calls it with
 * its adapter position, which the adapter maps back to storeItems.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.StoreLocator
{
    public class StoreLocatorAdapter : RecyclerView.Adapter
    {
        public event EventHandler<string> ItemClick;
        public override int ItemCount => storeItems.Count;

        public List<StoreSummary> storeItems { get; set; } = new List<StoreSummary>();

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = storeItems[position];

            StoreLocatorViewHolder viewHolder = (StoreLocatorViewHolder)holder;

            viewHolder.SetItem(item);

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new StoreLocatorViewHolder(
                LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_storelocator, parent, false),
                OnItemClick);
        }

        /// <summary>
        /// ItemClick must have a subscriber before any row is tapped, since it is invoked directly.
        /// </summary>
        void OnItemClick(int itemPosition)
        {
            this.ItemClick(this, storeItems[itemPosition].BranchId);
        }
    }

    public class StoreLocatorViewHolder : RecyclerView.ViewHolder
    {
        private StoreSummary store;
        private Action<int> listner;

        public TextView ItemStoreName { get; private set; }

        public TextView ItemDistance { get; private set; }

        public StoreLocatorViewHolder(View itemView, Action<int> listner) : base(itemView)
        {
            ItemStoreName = itemView.FindViewById<TextView>(Resource.Id.item_storelocator_title);
            var dfg = ItemStoreName.Text;
            ItemDistance = itemView.FindViewById<TextView>(Resource.Id.item_storelocator_distance);
            this.listner = listner;
            itemView.Click += ItemView_Click;
        }

        /// <summary>
        /// Branch names are lowercased before title-casing so that all-caps names read normally,
        /// e.g. "HIGH STREET" becomes "High Street". A distance of 2.34 shows as "2.3 mi", while
        /// exactly zero leaves the distance blank.
        /// </summary>
        internal void SetItem(StoreSummary storeSummary)
        {
            this.store = storeSummary;
            ItemStoreName.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(store.BranchName.ToLower());
            if (store.Distance != 0.0M)
            {
                ItemDistance.Text = string.Format("{0:F1} mi", store.Distance);
            }
            else
            {
                ItemDistance.Text = string.Empty;
            }
        }

        /// <summary>
        /// AdapterPosition is read at tap time, so it reflects the holder's current place in the
        /// list, not where it was first bound.
        /// </summary>
        void ItemView_Click(object sender, EventArgs e)
        {
            this.listner(AdapterPosition);
        }
    }

}
