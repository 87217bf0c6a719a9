/*
 * Supplies the image pages for one search result in a ViewPager. In single-item mode it shows just
 * that item's image. Otherwise it shows the result's main image plus one page per colour variant,
 * read from the view model's paged results. Images load through Glide. A page whose results block
 * is not loaded yet shows a grey placeholder and starts loading that block. Tapping any page calls
 * SelectItem on the parent result view, so one of the LoadItem overloads must run before the pager
 * asks for pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.ViewPager.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Request;
using Next.Droid.Platform.Controls;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using ViewGroup = Android.Views.ViewGroup;
using static AlmeTix.Shared.Helpers.Numerics;
using static Xamarin.Essentials.Platform;
using Rect = Android.Graphics.Rect;
using Orientation = AlmeTix.Shared.Enumerations.Orientation;

namespace Next.Droid.Adapters.SearchResults
{
    public class SearchResultImagePagerAdapter : PagerAdapter
    {
        private SearchViewModel searchViewModel;
        private int searchPos;
        /// <summary>
        /// Number of results in each pagination block; searchPos is split into a block index and a
        /// position inside that block.
        /// </summary>
        private const int pageSize = 24;
        private SearchResultView parentSearchResultView;
        public Action loadSwatchCallback;
        private Queue<ResizableImageView> viewQueue = new Queue<ResizableImageView>();
        SearchItem searchItem;
        public bool isSBC;
        public SearchResultImagePagerAdapter(bool isSBC = false)
        {
            this.isSBC = isSBC;
        }
        /// <summary>
        /// Overload for a result held in the view model. A searchItem set by the other overload is
        /// not cleared, and it still takes precedence in Count and InstantiateItem.
        /// </summary>
        public void LoadItem(SearchResultView parentSearchResultView, SearchViewModel searchViewModel, int searchPos)
        {
            this.parentSearchResultView = parentSearchResultView;
            this.searchViewModel = searchViewModel;
            this.searchPos = searchPos;
        }

        /// <summary>
        /// Single-item mode: Count becomes 1 and only this item's SearchImage is shown.
        /// </summary>
        public void LoadItem(SearchResultView parentSearchResultView, SearchItem searchItem)
        {
            this.parentSearchResultView = parentSearchResultView;
            this.searchItem = searchItem;
        }

        public override int Count
        {
            get
            {
                if (searchItem != null)
                {
                    return 1;
                }

                // For example, searchPos 50 gives page 2 and pagePosition 2. In SBC mode the page
                // is always 0 and pagePosition equals searchPos.
                int page = isSBC ? 0 : (int)Math.Floor((double)searchPos / pageSize); // page index within its pagination block
                int pagePosition = searchPos - (page * pageSize); // Which item within that page
                // If the item has 3 colours, Count is 4. If the item or its colours cannot be
                // found, -1 + 1 gives 0 pages.
                return (searchViewModel?.SearchResults?.ElementAtOrDefault(page)
                    ?.items?.ElementAtOrDefault(pagePosition)?.Colours?.Count ?? -1) + 1; // All colours for the item, including itself
            }
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            // Unhooks the click handler, detaches the view and clears its Glide request before
            // disposal, so no pending load targets the disposed view.
            ResizableImageView view = objectValue as ResizableImageView;
            view.Click -= OnClick;
            container.RemoveView(view);
            //Without clearing the view, images somehow get stuck in the last position of a recreated view if recycled
            Glide.With(CurrentActivity).Clear(view);
            view.Dispose();
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            ResizableImageView view;
            if (searchItem != null)
            {
                // Ids come from a random number. The view is hidden from accessibility services.
                view = new ResizableImageView(container.Context, Orientation.Portrait)
                {
                    Id = Rand.Next(),
                    ImportantForAccessibility = ImportantForAccessibility.No,
                    LayoutParameters = new Android.Widget.RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent),
                };
                view.Click += OnClick;
                container.AddView(view);

                // SkipMemoryCache(true) means the image is neither read from nor stored in Glide's
                // memory cache.
                Glide.With(CurrentActivity)
                   .Load(searchItem.SearchImage)
                   .SkipMemoryCache(true)
                   .Into(view);
                return view;
            }
            int page = isSBC ? 0 : (int)Math.Floor((double)searchPos / pageSize); // page index within its pagination block
            int pagePosition = searchPos - (page * pageSize); // Which item within that page
            if (viewQueue.Count <= 0)
            {
                view = new ResizableImageView(container.Context, searchViewModel?.SearchConfig?.Layout ?? Orientation.Portrait)
                {
                    Id = Rand.Next(),
                    ImportantForAccessibility = ImportantForAccessibility.No,
                    LayoutParameters = new Android.Widget.RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                };
            }
            else
            {
                viewQueue.TryDequeue(out ResizableImageView reusedView);
                view = reusedView;
                Glide.With(CurrentActivity).Clear(view);
            }
            view.Click += OnClick;
            container.AddView(view);

            SearchPaginationModel paginationModel = searchViewModel?.SearchResults?[page];
            // A load is requested only when the block is neither loaded nor already loading, which
            // avoids duplicate requests. Meanwhile the page shows a grey placeholder.
            if (paginationModel.loaded == false)
            {
                if (paginationModel.loading == false)
                {
                    // The returned task is not awaited, so InstantiateItem returns straight away.
                    LoadPaginationData(paginationModel, page);
                }
                view.SetImageDrawable(null);
                view.SetBackgroundColor(Color.LightGray);
            }
            else
            {
                SearchItem searchItem;
                // Left to right, position 0 is the main item and position n is Colours[n - 1].
                // Right to left, the last position is the main item and earlier positions map to
                // RtlColours[position]. With Count 4, positions 0 to 2 are RtlColours[0] to [2]
                // and 3 is the main item.
                if (!ClientSession.Current.Country.SelectedLanguage.IsRightToLeft)
                {
                    if (position > 0)
                        searchItem = searchViewModel?.SearchResults?.ElementAtOrDefault(page)
                            ?.items?.ElementAtOrDefault(pagePosition)?.Colours?.ElementAtOrDefault(position - 1);
                    else
                        searchItem = searchViewModel?.SearchResults?.ElementAtOrDefault(page)
                            ?.items?.ElementAtOrDefault(pagePosition);
                }
                else
                {
                    if (position < Count - 1)
                        searchItem = searchViewModel?.SearchResults?.ElementAtOrDefault(page)
                        ?.items?.ElementAtOrDefault(pagePosition)?.RtlColours?.ElementAtOrDefault(position);
                    else
                        searchItem = searchViewModel?.SearchResults?.ElementAtOrDefault(page)
                        ?.items?.ElementAtOrDefault(pagePosition);
                }
                var glideRequestListener = new GenericGlideRequestListener()
                {
                    SuccesAction = () =>
                    {
                        // Only position 0 counts toward the image-load count and fires the swatch
                        // callback. In right-to-left layouts, position 0 is a colour, not the main
                        // item.
                        if (position == 0)
                        {
                            Fragments.SearchResults.SearchResultsBaseFragment.IncrementImageLoadCount();
                            loadSwatchCallback?.Invoke();
                        }
                    }
                };
                // The image URL is the view model's base URL for this mode followed by the item's
                // SearchImage. A null searchItem leaves just the base URL.
                Glide.With(CurrentActivity).Load(searchViewModel?.GetSearchImageBaseUrl(isSBC) + searchItem?.SearchImage)
                    .AddListener(glideRequestListener).SkipMemoryCache(true).Into(view);
            }
            return view;
        }

        Task LoadPaginationData(SearchPaginationModel model, int pageNumber)
        {
            return searchViewModel.GetResultsForPagingModel(model, pageNumber, false);
        }

        /// <summary>
        /// Each page's key object is its own view, so the pager matches pages by equality.
        /// </summary>
        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            return view.Equals(objectValue);
        }

        private void OnClick(object sender, EventArgs e)
        {
            parentSearchResultView.SelectItem();
        }
    }
}
