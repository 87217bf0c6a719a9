/*
 * Supplies the keyword search dropdown. Ordinary rows show a suggestion with the typed keyword in
 * bold, and one optional last row hosts a recommendations carousel. UpdateResults stores the
 * keyword, suggestions and recommended items, and when recommended items exist it appends the
 * sentinel string RecommmendedItemKey to the suggestion list. GetView checks each position against
 * that sentinel to choose between a suggestion row and the recommendations view built by
 * IntelligentRecommendationsFrameViewHolder. UpdateResults must run before the list reads Count,
 * because Suggestions starts unset.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Interfaces;
using TelmeZo.Extensions;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Interfaces;
using DroidView = Android.Views.View;

namespace Next.Droid.Adapters.KeywordSearch
{
    public class SearchSuggestionsResultsAdapter : BaseAdapter<string>
    {
        readonly LayoutInflater inflator;
        private IKeywordSearch keywordSearch;
        public List<string> Suggestions { get; private set; }
        public List<IRecommendedItem> RecommendedItems { get; set; }

        public override int Count => Suggestions.Count;

        public override bool HasStableIds => false;

        public event EventHandler<string> ItemAutocompleteSelected;

        public override string this[int position] => Suggestions[position];

        public string Keyword { get; set; } = "";

        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator =
           Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();

        const string RecommmendedItemKey = "RecommendedItem";

        public SearchSuggestionsResultsAdapter(Context context, IKeywordSearch keywordSearch)
        {
            this.inflator = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            this.keywordSearch = keywordSearch;
        }

        /// <summary>
        /// Rows are inflated fresh on every call and convertView is ignored, so the two row kinds
        /// never share a recycled view.
        /// </summary>
        public override DroidView GetView(int position, DroidView convertView, ViewGroup parent)
        {
            if (!Suggestions[position].Equals(RecommmendedItemKey))  // Item is search suggestion, not recommended item.
            {
                return CreateSearchSuggestionItem(position, parent);
            }
            return CreateRecommendedItemsView(parent);
        }

        private DroidView CreateSearchSuggestionItem(int position, ViewGroup parent)
        {
            var view = inflator.Inflate(Resource.Layout.search_item_view, parent, false);
            var titleView = view.FindViewById<TextView>(Resource.Id.search_item_title);

            this._labelStyleApplicator.ApplyStyle(titleView, "RecentSearchLabel");
            titleView.TextFormatted = GetFormattedString(Suggestions[position], this.Keyword);

            return view;
        }

        private DroidView CreateRecommendedItemsView(ViewGroup parent)
        {
            var recView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.view_itemlayout_search_suggestions, parent, false);
            
            // The header is the recommended-items title followed by the title-cased keyword in
            // single quotes.
            string title = KeywordSearchViewModel.RecommendedItemsTitle + " '" + this.Keyword.ToTitleCase() + "'";
            var newRecommView = new Adapters.IntelligentRecommendation.IntelligentRecommendationsFrameViewHolder(recView, this.RecommendedItems,
                SourceContextType.KeywordSearch, title, this.Keyword, this.keywordSearch);

            return newRecommView.ItemView;
        }

        /// <summary>
        /// Finds the keyword case-insensitively and rebuilds the text with the match replaced by a
        /// bold, title-cased keyword. For example, suggestion "red dress" with keyword "dress"
        /// matches at 4, giving prefix "red ", an empty suffix and "red &lt;b&gt;Dress&lt;/b&gt;".
        /// With no match the suggestion is rendered as is. Both paths pass the text through
        /// Html.FromHtml, so markup characters in a suggestion are read as HTML.
        /// </summary>
        protected ISpanned GetFormattedString(string suggestion, string keyword)
        {
            int foundIndex = suggestion.ToUpper().IndexOf(keyword.ToUpper(), StringComparison.Ordinal);
            if (foundIndex > -1)
            {
                string prefixString = suggestion.Substring(0, foundIndex);
                string suffixString = suggestion.Substring(foundIndex + keyword.Length);
                if (foundIndex > 0)
                {
                    if (suggestion[foundIndex - 1] > 0)
                        keyword = keyword.ToTitleCase();
                }
                else
                {
                    keyword = keyword.ToTitleCase();
                }

                return Html.FromHtml(prefixString + "<b>" + keyword + "</b>" + suffixString);
            }
            else
            {
                return Html.FromHtml(suggestion);
            }
        }

        internal void UpdateResults(string text, List<string> suggestions, List<IRecommendedItem> recommendedItems)
        {
            this.Keyword = text;
            this.Suggestions = suggestions;
            this.RecommendedItems = recommendedItems;

            // The sentinel is added to the caller's list itself, so that list also gains the extra
            // entry, placed last.
            if (this.RecommendedItems?.Count > 0)
                this.Suggestions.Add(SearchSuggestionsResultsAdapter.RecommmendedItemKey);  // Keword Item
        }

        public override long GetItemId(int position)
        {
            return position;
        }
    }
}
