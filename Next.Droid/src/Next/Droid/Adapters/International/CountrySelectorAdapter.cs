/*
 * Binds a country list from a view model to a RecyclerView, where any entry without a base URL
 * acts as a grouping header that cannot be tapped. The adapter itself is the click listener for
 * the country rows. A tap reads the holder from the view's Tag, clears every Selected flag in the
 * flat list, marks the tapped country, redraws all rows and then notifies the listener.
 */
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities;
using TelmeZo.ViewModels.International;
using System.Linq;
using AlmeTix.Shared;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Providers.Interfaces;

namespace Next.Droid.Adapters.International
{
    public class CountrySelectorAdapter : RecyclerView.Adapter, View.IOnClickListener
    {
        private readonly CountrySelectorViewModel _viewModel;

        private readonly ICountrySelectedListener _countrySelectedListener;
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();

        public CountrySelectorAdapter(CountrySelectorViewModel countrySelectorViewModel, ICountrySelectedListener countrySelectedListener)
        {
            _viewModel = countrySelectorViewModel;
            _countrySelectedListener = countrySelectedListener;
        }

        public override int ItemCount => _viewModel.CountriesToDisplay.Count;

        /// <summary>
        /// Item ids are simply the positions.
        /// </summary>
        public override long GetItemId(int position) => position;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var rowLayout = LayoutInflater.From(parent.Context);
            if (rowLayout == null)
            {
                return null;
            }
            View itemView = rowLayout.Inflate(Resource.Layout.country_selector_list_item, parent, false);
            return new CountrySelectorViewHolder(itemView, parent.Context);
        }

        public void OnClick(View v)
        {
            if (v == null)
            {
                return;
            }
            var holder = (CountrySelectorViewHolder)v.Tag;
            // A negative position means the holder is no longer bound to an item, so the tap is
            // dropped.
            if (holder.AbsoluteAdapterPosition < 0)
            {
                return;
            }

            var country = _viewModel.CountriesToDisplay.ElementAtOrDefault(holder.AbsoluteAdapterPosition);

            SelectCountry(country);
        }


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemHolder = (CountrySelectorViewHolder)holder;
            itemHolder.UpdateUI(_viewModel.CountriesToDisplay.ElementAt(position), CalculateShouldShowDivider(position));
            // During in-app selection, and outside search results, the row at position 1 is also
            // marked as the selected language.
            if (_viewModel.IsInAppSelection && !_viewModel.IsSearchData && position == 1) 
            {
                itemHolder.ShowSelectedLanguage();
            }

            // Headers lose the listener and are made non-clickable, so a recycled holder that used
            // to be a country row stops responding to taps.
            if (!IsGroupingHeader(itemHolder.AdapterPosition))
            {
                itemHolder.ItemView.SetOnClickListener(this);
            }
            else
            {
                itemHolder.ItemView.SetOnClickListener(null);
                itemHolder.ItemView.Clickable = false;
            }
        }

        private bool CalculateShouldShowDivider(int position)
        {
            // A divider appears only when the value provider enables it. It is then always shown
            // in search results, and otherwise only when neither this row nor the next is a
            // header. Past the end of the list ElementAtOrDefault gives null, which counts as a
            // header, so outside search the last row has no divider.
            return  _valueProvider.CountrySelectorShouldShowDivider && (_viewModel.IsSearchData || (!IsGroupingHeader(position) && !IsGroupingHeader(position + 1)));
        }

        private void SelectCountry(Country country)
        {
            // Every entry in the flat list is cleared before the tapped country is set, and all
            // rows then rebind to show the change before the listener is told.
            _viewModel.CountriesFlatListWithHeaders.ForEach(c => c.Selected = false);
            country.Selected = true;
            NotifyDataSetChanged();

            _countrySelectedListener.CountrySelected();
        }

        private bool IsGroupingHeader(int adapterPosition)
        {
            var modelAtPosition = _viewModel.CountriesToDisplay.ElementAtOrDefault(adapterPosition);
            // An entry with no base URL, or a missing entry, counts as a header.
            return modelAtPosition?.BaseUrl == null;
        }
    }
}
