/*
 * Backs a carousel entry that shows an item's image. Its explore command logs a carousel
 * find-similar analytics event and tells the assigned item context to start the search.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.FindSimilar
{
	public class FindSimilarCarouselViewModel : ObservableObject
	{
		private readonly IAnalyticsService _analytics;

		private IFindSimilarItemContext _itemContext;

		public IFindSimilarItemContext ItemContext
		{
			get
			{
				return _itemContext;
			}
			set
			{
				_itemContext = value;
				// Only ImageUrl is announced, because it is derived from the context; no change is
				// raised for ItemContext itself.
				OnPropertyChanged("ImageUrl");
			}
		}

		public string ImageUrl => ItemContext?.ImageUrl;

		public ICommand ExploreMoreCommand { get; set; }

		public FindSimilarCarouselViewModel(IAnalyticsService analytics)
		{
			_analytics = analytics;
			ExploreMoreCommand = new RelayCommand(ExploreMore);
		}

		private void ExploreMore()
		{
			if (ItemContext != null)
			{
				FindSimilarAnalytics.TrackCarouselFindSimilar(_analytics, ItemContext.ItemCode, ItemContext.ItemName);
				ItemContext.ExecuteFindSimilar();
			}
		}
	}
}
