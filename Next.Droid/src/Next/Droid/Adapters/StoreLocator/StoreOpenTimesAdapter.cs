/*
 * Shows a store's opening hours per day in a RecyclerView and marks the current day with a visible
 * Today label. Each row shows the day name and the open and close times joined by a spaced dash.
 * StoreOpenTimesViewHolder finds the three custom-font text views once, calls Translate on the
 * today label and fixes every text at 14sp.
 */
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Android.Util;
using Android.Views;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.StoreLocator
{
    public class StoreOpenTimesAdapter : RecyclerView.Adapter
    {
        readonly List<Day> _daysTimes;
        public StoreOpenTimesAdapter(List<Day> days)
        {
            _daysTimes = days;
        }

        public override int ItemCount => _daysTimes.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new StoreOpenTimesViewHolder(LayoutInflater.From(parent.Context)
                   .Inflate(Resource.Layout.item_store_days, parent, false));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var storeOpenTimesViewHolder = holder as StoreOpenTimesViewHolder;
            storeOpenTimesViewHolder.DayNameTextView.Text = _daysTimes[position].DayName;
            storeOpenTimesViewHolder.HoursTextView.Text = _daysTimes[position].OpenTime + "  -  " + _daysTimes[position].CloseTime;
            // Reset to Invisible on every bind because holders are recycled. Invisible, unlike
            // Gone, keeps the label's space, so every row keeps the same layout.
            storeOpenTimesViewHolder.TodayTextView.Visibility = ViewStates.Invisible;
            if (_daysTimes[position].IsToday)
            {
                storeOpenTimesViewHolder.TodayTextView.Visibility = ViewStates.Visible;
            }
        }

    }

    public class StoreOpenTimesViewHolder : RecyclerView.ViewHolder
    {
        public TextViewWithCustomFont DayNameTextView { get; set; }


        public TextViewWithCustomFont HoursTextView { get; set; }


        public TextViewWithCustomFont TodayTextView { get; set; }


        public StoreOpenTimesViewHolder(View view) : base(view)
        {
            DayNameTextView = view.FindViewById<TextViewWithCustomFont>(Resource.Id.tvDayName);
            HoursTextView = view.FindViewById<TextViewWithCustomFont>(Resource.Id.tvHours);
            TodayTextView = view.FindViewById<TextViewWithCustomFont>(Resource.Id.tvToday);

            this.TodayTextView.Translate();

            // Sizes are set in scaled pixels, so they follow the user's font-size setting, and
            // they override whatever size the layout declares.
            DayNameTextView.SetTextSize(ComplexUnitType.Sp, 14);
            HoursTextView.SetTextSize(ComplexUnitType.Sp, 14);
            TodayTextView.SetTextSize(ComplexUnitType.Sp, 14);

        }
    }

}
