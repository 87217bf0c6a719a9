/*
 * Holds one suggestion row. The adapter fills in its label and assigns SuggestionSelected, which a
 * row click invokes with the holder's current adapter position. At construction, the separator is
 * either coloured or hidden depending on a flag from the app value provider, and the label gets
 * the same style as the recent search rows.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Adapters.NewMenuLayout
{
    public class SearchSuggestionViewHolder : RecyclerView.ViewHolder
    {
        readonly IAndroidLabelStyleApplicator _androidLabelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        readonly View _searchSuggestionListItemSeparator;

        /// <summary>
        /// This stays null until the adapter assigns it, and the click handler uses ?., so clicks
        /// before then do nothing.
        /// </summary>
        public Action<int> SuggestionSelected { get; set; }
        public TextView SearchSuggestionTextView { get; set; }

        public SearchSuggestionViewHolder(View itemView) : base(itemView)
        {
            SearchSuggestionTextView = itemView.FindViewById<TextView>(Resource.Id.searchSuggestionTextView);
            _searchSuggestionListItemSeparator = itemView.FindViewById<View>(Resource.Id.searchSuggestionListItemSeparator);

            itemView.Click += SuggestionSelected_Click;

            SetUpUi();
        }

        void SuggestionSelected_Click(object sender, EventArgs e)
        {
            // If the row is no longer bound, BindingAdapterPosition is -1; the adapter's
            // ElementAtOrDefault lookup then gives null.
            SuggestionSelected?.Invoke(BindingAdapterPosition);
        }

        void SetUpUi()
        {
            // The same flag that governs the separator in the recent search rows decides here
            // whether the separator is coloured or removed from the layout.
            if(_valueProvider.ShouldDisplayCustomRecentSearchSeparator)
            {
                _searchSuggestionListItemSeparator.SetBackgroundColor(_colorResources.DepartmentItemSeparatorColor.ToAndroid());
            }
            else
            {
                _searchSuggestionListItemSeparator.Visibility = ViewStates.Gone;
            }

            _androidLabelStyleApplicator.ApplyStyle(SearchSuggestionTextView, "RecentSearchLabel");
        }
    }
}
