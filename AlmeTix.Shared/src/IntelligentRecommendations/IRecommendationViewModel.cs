/*
 * Backs one recommendation list view: InitViewModel takes a MonetateRecommendationList and a page
 * type, Title, Items and IsStacked are read-only, and IsVisible is also settable.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.ViewModels.Interfaces;
using System.ComponentModel;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public interface IRecommendationViewModel : IBaseViewModel, INotifyPropertyChanged
    {
        bool IsVisible { get; set; }
        bool IsStacked { get; }
        string Title { get; }
        IReadOnlyList<RecommendationListItem> Items { get; }
        /// <summary>
        /// pageType is a plain string, not a MonetatePageType value.
        /// </summary>
        void InitViewModel(MonetateRecommendationList recommendationList, string pageType);
    }

}
