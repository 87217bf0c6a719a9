/*
 * Feeds a RecyclerView of recommended products and shows at most twelve of the supplied items,
 * each with a Glide-loaded image, a title and a formatted price. Each holder gets
 * IntellRecItem_OnClickAsync as its click callback. On a tap the adapter raises selectedItemIndex
 * and may rewrite the item's Url for configurable products. It then publishes a
 * ProductSelectedMessage through MessageHub, sends Firebase search analytics when the source is
 * keyword search, and finally saves the pending search if an IKeywordSearch was supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Graphics.Drawables;
using Android.Views;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Essentials;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Interfaces;
using TelmeZo.Infrastructure;
using TelmeZo.ViewModels;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace Next.Droid.Adapters.IntelligentRecommendation
{
    public class IntelligentRecommendationAdapter : RecyclerView.Adapter
    {
        readonly IKeywordSearch _keywordSearch;
        /// <summary>
        /// The analytics, Firebase string and session services are resolved from the Ioc container
        /// when the adapter is constructed, so they must be registered before any adapter is
        /// created.
        /// </summary>
        readonly IAnalyticsService _analyticsProvider = Ioc.Default.GetRequiredService<IAnalyticsService>();
        readonly IFirebaseStrings _firebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();
        readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();

        /// <summary>
        /// The caller's list is kept by reference. The click handler writes rewritten Urls back
        /// into these items, and changes the caller makes to the list show up on the next bind.
        /// </summary>
        readonly List<IRecommendedItem> _recommendedItems;
        readonly string _searchTerm;

        /// <summary>
        /// Caps the visible count at twelve: 20 items give 12 rows and 5 items give 5, so positions
        /// 12 and above are never bound or clicked.
        /// </summary>
        public override int ItemCount => _recommendedItems?.Count > 12 ? 12 : _recommendedItems.Count;
        public Action DismissPopUp { get; set; }

        /// <summary>
        /// Raised with the tapped position before any lookup, so subscribers hear about every tap,
        /// even one whose position has no item.
        /// </summary>
        public event EventHandler<int> selectedItemIndex;

        public SourceContextType SourceType { get; }

        public IntelligentRecommendationAdapter(List<IRecommendedItem> items, SourceContextType sourceType = SourceContextType.UnknownSource, IKeywordSearch keywordSearch = null, string searchterm = null)
        {
            _recommendedItems = items;
            SourceType = sourceType;
            _keywordSearch = keywordSearch;
            _searchTerm = searchterm;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder receives the adapter's click handler, so a holder reports only a
            // position and the adapter resolves the item.
            return new IntelligentRecommendationViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.IntelligentRecommendationItemLayout, parent, false), IntellRecItem_OnClickAsync);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            IntelligentRecommendationViewHolder itemHolder = holder as IntelligentRecommendationViewHolder;
            if (itemHolder != null)
            {
                // The frame is reset to the placeholder and the old image cleared first. Holders
                // are recycled and would otherwise show the previous item's picture while Glide
                // loads the new one.
                itemHolder.IntellRecImageFrame.SetBackgroundResource(Resource.Drawable.intellrec_placeholder);
                itemHolder.ReleaseImage();

                // ElementAtOrDefault returns null past the end of the list; in that case the
                // holder keeps only the placeholder and its previous texts.
                var intellRec = _recommendedItems?.ElementAtOrDefault(position);
                if (intellRec != null)
                {
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(intellRec.ProductImage).Into(itemHolder.IntellRecImage);

                    itemHolder.IntellRecTitleText.Text = intellRec.ProductTitle;
                    itemHolder.IntellRecPriceText.Text = intellRec.FormattedPrice;

                    itemHolder.ItemView.Tag = position;
                }
            }
        }

        /// <summary>
        /// The position comes from the holder's LayoutPosition.
        /// </summary>
        async Task IntellRecItem_OnClickAsync(int position)
        {
            selectedItemIndex?.Invoke(this, position);

            var intellRecItem = _recommendedItems.ElementAtOrDefault(position);
            if (intellRecItem != null)
            {
                // For configurable product pages the item's Url is replaced in place with a target
                // from KeywordSearchViewModel. The message below and any later tap on the same
                // item use the rewritten Url.
                bool isSepcConfigurable = _clientSession.AppConfig.IsConfigurablePDP(intellRecItem.Url);
                if (isSepcConfigurable)
                {
                    intellRecItem.Url = KeywordSearchViewModel.GetConfigurableProductTargetUrl(intellRecItem);
                }

                // Dashes are stripped from the item number before it is published.
                MessageHub.Current.PublishAsync(new ProductSelectedMessage(null, intellRecItem.ItemNumber.RemoveDashesInItemCode(), null, null, null, intellRecItem.Url, null, null, SourceType));
                SendIntelRecsAnalytics(position);
            }

            // Runs whether or not an item was found at the position, after the message and
            // analytics have been sent.
            if (_keywordSearch != null)
            {
                await _keywordSearch.SaveSearchAsync();
            }
        }

        /// <summary>
        /// Missing Price and SalePrice become 0, so the analytics text always contains a number.
        /// </summary>
        RecommendedItem Convert(IRecommendedItem item)
        {
            //only convert the fields we're going to track
            return new RecommendedItem(item.ProductTitle, item.ProductImage, item.ProductType, item.Price.GetValueOrDefault(), item.ItemNumber, item.Url, 0, item.SalePrice.GetValueOrDefault());
        }

        /// <summary>
        /// Only keyword-search sources send this event. The auto_s_image_select value is the title
        /// and price joined by a space, so title "Shirt" with price 25 gives "Shirt 25".
        /// search_term is added only when the adapter received a non-empty term.
        /// </summary>
        void SendIntelRecsAnalytics(int position)
        {
            if (SourceType == SourceContextType.KeywordSearch)
            {
                var item = Convert(_recommendedItems?.ElementAtOrDefault(position));
                string autoSuggestValue = $"{item?.ProductTitle} {item?.Price}";
                if (!string.IsNullOrWhiteSpace(autoSuggestValue))
                {
                    var param = new Dictionary<object, object>();
                    if (!string.IsNullOrEmpty(_searchTerm))
                        param.Add("search_term", _searchTerm);
                    param.Add("auto_s_image_select", autoSuggestValue);
                    _analyticsProvider.SendEventToFirebase(_firebaseStrings.Search, param);
                }
            }
        }
    }
}
