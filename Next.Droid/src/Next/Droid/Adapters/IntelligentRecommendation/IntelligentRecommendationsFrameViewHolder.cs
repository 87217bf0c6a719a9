/*
 * Builds the recommendations strip inside a list row: an optional styled title, a horizontal
 * RecyclerView driven by a new IntelligentRecommendationAdapter, and a See All button for keyword
 * search. The keyword serves two purposes: it is the analytics search term passed to the adapter
 * and the query the button runs.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities;
using Next.Droid.Interfaces;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers.Interfaces;

namespace Next.Droid.Adapters.IntelligentRecommendation
{
    public class IntelligentRecommendationsFrameViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        readonly View itemView;
        readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
        readonly string keyword;
        readonly IKeywordSearch keywordSearch;

        public IntelligentRecommendationsFrameViewHolder(View itemView, List<AlmeTix.Shared.Models.Interfaces.IRecommendedItem> recommendedItems, SourceContextType sourceContextType, string title = null, string keyword = null, IKeywordSearch keywordSearch = null) : base(itemView)
        {
            // The keyword and search are stored before InitView runs, because InitView hands them
            // to the adapter and the See All button relies on them.
            this.itemView = itemView;
            this.keyword = keyword;
            this.keywordSearch = keywordSearch;

            InitView(title, recommendedItems, sourceContextType);
        }

        public void InitView(string title, List<AlmeTix.Shared.Models.Interfaces.IRecommendedItem> recommendedItems, SourceContextType sourceContextType)
        {
            // With a blank title the text view keeps whatever text its layout gives it.
            if (!string.IsNullOrWhiteSpace(title))
            {
                TextView intellRootTitleText = itemView.FindViewById<TextView>(Resource.Id.IntellRootTitleText);
                _labelStyleApplicator.ApplyStyle(intellRootTitleText, "RecentSearchesHeaderLabel");
                intellRootTitleText.Text = title;
            }

            // The button is shown only for a non-empty keyword search; otherwise its visibility
            // stays as the layout sets it.
            if (recommendedItems.Count > 0 && sourceContextType == SourceContextType.KeywordSearch)
                InitSeeAllResultsButton();

            var adapter = new IntelligentRecommendationAdapter(recommendedItems, sourceContextType, keywordSearch, keyword);
            RecyclerView rv = itemView.FindViewById<RecyclerView>(Resource.Id.IntellRecRoot);
            rv.SetAdapter(adapter);
            // The layout is horizontal and not reversed, so items scroll left to right.
            rv.SetLayoutManager(new LinearLayoutManager(itemView.Context, LinearLayoutManager.Horizontal, false));
        }

        void InitSeeAllResultsButton()
        {
            Button seeAllButton = itemView.FindViewById<Button>(Resource.Id.SeeAllButton);
            seeAllButton.Visibility = ViewStates.Visible;
            seeAllButton.Text = _stringProvider.IntelRecsSearchAllButtonText;
            seeAllButton.SetOnClickListener(this);
        }

        async void View.IOnClickListener.OnClick(View v)
        {
            // With a null or empty keyword the button does nothing.
            if (!string.IsNullOrEmpty(keyword))
                await keywordSearch.SearchAsync(keyword);
        }
    }
}
