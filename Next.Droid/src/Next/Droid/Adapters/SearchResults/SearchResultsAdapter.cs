/*
 * Feeds a RecyclerView of search results fetched in pages of 24. ItemCount and GetItemViewType
 * turn the view model's total result count, column count and page load state into one flat list:
 * result cards, skeleton placeholders, blanks that fill the last row, an optional footer and an
 * optional branded header. OnCreateViewHolder builds the view for each type. OnBindViewHolder
 * fills result cards or, for placeholders, starts an unawaited load of the missing page. Binding
 * position 0 of a branded list inserts a header item into the view model's first page.
 * SearchViewModel must be assigned before the list asks for counts or types, since both
 * dereference it.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Enumerations;
using TelmeZo.Extensions;
using TelmeZo.ViewModels;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using Orientation = AlmeTix.Shared.Enumerations.Orientation;

namespace Next.Droid.Adapters.SearchResults
{
    public class SearchResultsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Values returned by GetItemViewType and switched on in OnCreateViewHolder, so the two
        /// must stay in step.
        /// </summary>
        private enum SearchResultItemViewTypes
        {
            ItemViewTypeResult = 0,
            ItemViewTypeFiller = 1,
            ItemViewTypeFooter = 2,
            ItemViewTypeSkeleton = 3,
            ItemViewTypeQuicklinks = 4,
            ItemViewTypeSBC = 5,
            ItemViewTypeHeader = 6
        }

        /// <summary>
        /// Number of positions per pagination model; position / PageSize picks the page, e.g.
        /// position 50 falls in page 2.
        /// </summary>
        private const int PageSize = 24;
        private const int SaleClearanceFooterCount = 1;
        /// <summary>
        /// Deepest page already reported through TrackPageItems; starts at 0, so page 0 is never
        /// reported by OnBindViewHolder.
        /// </summary>
        private int _maxPageDepth;

        /// <summary>
        /// Used for display metrics, orientation and as the context handed to LoadItem.
        /// </summary>
        private Context _context;
        /// <summary>
        /// Services are resolved from the container when the adapter is constructed, so they must
        /// be registered by then.
        /// </summary>
        private readonly IPixelDipConverterProvider _pixelDipConverter =
            Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IClientSession _clientSession =
            Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IFontProvider _fontProvider =
            Ioc.Default.GetRequiredService<IFontProvider>();
        public SearchViewModel SearchViewModel;
        public bool IsBrandedResults { get; set; } = false;
        public int ContainerHeight { get; set; }

        /// <summary>
        /// Counts results plus filler slots, plus one footer slot for sale-clearance searches with
        /// any items. When the first item of the first page is an SBC item, the count is replaced
        /// by that page's item count, dropping filler and footer. Example: 25 results in two
        /// columns, sale clearance, gives 25 + 1 + 1 = 27.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                var itemCount = int.Parse(SearchViewModel?.SearchConfig?.TotalResults ?? "0") +
                       FillerCount();

                if (SearchViewModel.SearchType.IsSaleClearance() && itemCount > 0)
                    itemCount += SaleClearanceFooterCount;

                if (SearchViewModel.SearchResults?.ElementAtOrDefault(0)?.items
                        ?.ElementAtOrDefault(0)?.SearchType == SearchType.SBC)
                {
                    itemCount = SearchViewModel.SearchResults
                        .ElementAtOrDefault(0).items.Count();
                }

                return itemCount;
            }
        }

        /// <summary>
        /// Constructor used by the Android runtime to wrap an existing Java peer.
        /// </summary>
        protected SearchResultsAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        public SearchResultsAdapter(Context context) : base()
        {
            _context = context;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The outer card becomes the holder's item view and the inner card gets 10dp margins;
            // SearchResultsViewHolder takes the inner card with GetChildAt(0), so it must be added
            // first.
            var imageContainerLayout = new CardView(parent.Context);
            var itemContainerLayout = new CardView(parent.Context);
            itemContainerLayout.AddView(imageContainerLayout);
            itemContainerLayout.Elevation = 0;
            itemContainerLayout.Radius = 0f;

            var layoutParams = new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent,
                FrameLayout.LayoutParams.WrapContent);
            var dipDimensions = _pixelDipConverter.GetPixelFromDips(10);
            layoutParams.SetMargins(dipDimensions, dipDimensions, dipDimensions, dipDimensions);
            imageContainerLayout.LayoutParameters = layoutParams;
            imageContainerLayout.Radius = 0f;
            imageContainerLayout.CardElevation = 0;

            switch (viewType)
            {
                case (int)SearchResultItemViewTypes.ItemViewTypeSkeleton:
                    return new SearchResultsSkeletonViewHolder(itemContainerLayout,
                        SearchViewModel?.SearchConfig?.Layout ?? Orientation.Portrait);
                case (int)SearchResultItemViewTypes.ItemViewTypeFooter:
                    // The footer text is "Last Updated: ", the date, a blank line, then the
                    // disclaimer with each of the three <br> spellings turned into a newline.
                    return new SearchResultsFooterViewHolder(itemContainerLayout,
                        SearchViewModel?.ColumnLayout ?? SearchResultsColumnLayout.TwoColumn,
                        "Last Updated: " + SearchViewModel?.SearchConfig?.LastUpdated + "\n\n" +
                        SearchViewModel?.SearchConfig?.Disclaimer?.Replace("<br>", "\n")
                            .Replace("<br/>", "\n").Replace("<br />", "\n"));
                case (int)SearchResultItemViewTypes.ItemViewTypeFiller:
                    // Filler slots reuse the footer holder with no text, so they show as empty
                    // cells.
                    return new SearchResultsFooterViewHolder(itemContainerLayout);
                case (int)SearchResultItemViewTypes.ItemViewTypeSBC:
                    return new SearchResultsViewHolder(itemContainerLayout,
                        SearchViewModel?.SearchConfig?.Layout ?? Orientation.Portrait, true);
                case (int)SearchResultItemViewTypes.ItemViewTypeHeader:
                    // The header does not use the cards built above; it builds its own full-width
                    // view.
                    return CreateHeaderViewHolder(parent);
                default:
                    return new SearchResultsViewHolder(itemContainerLayout, SearchViewModel?.SearchConfig?.Layout ?? Orientation.Portrait);
            }
        }

        private RecyclerView.ViewHolder CreateHeaderViewHolder(ViewGroup parent)
        {
            var container = new FrameLayout(parent.Context);
            var headerImageView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.search_result_header_image, parent, false);
            // Resetting ContainerHeight to 0 makes both heights come from CalculateDefaultHeight.
            // The container gets the full default height and the bottom-aligned header image gets
            // half of it.
            ContainerHeight = 0;
            var gradientHeight = CalculateGradientHeight(ContainerHeight);
            var heightBasedOnPosition = ContainerHeight == 0 ?
                _pixelDipConverter.GetPixelFromDips(CalculateDefaultHeight()) : ContainerHeight;
            container.LayoutParameters = new FrameLayout.LayoutParams(_context.Resources.DisplayMetrics.WidthPixels, heightBasedOnPosition);
            headerImageView.LayoutParameters = new FrameLayout.LayoutParams(_context.Resources.DisplayMetrics.WidthPixels, gradientHeight, GravityFlags.Bottom);

            var nameTextView = CreateBrandingLabel(parent.Context, SearchViewModel?.SearchTitle, ValvaVexFontWeight.Medium, 24);
            // The count line shows the raw TotalResults string followed by the translated,
            // title-cased word.
            var countTextView = CreateBrandingLabel(parent.Context, SearchViewModel?.SearchConfig?.TotalResults + " " +
                "Products".Translate().ToTitleCase(), ValvaVexFontWeight.Regular, 14);
            var totalResultsView = CreateTitleLayout(nameTextView, countTextView, parent.Context);

            container.AddView(headerImageView);
            container.AddView(totalResultsView);

            return new SearchResultsViewHolder(container);
        }

        /// <summary>
        /// Returns a height in dips, not pixels. Portrait gives 225 for up to 2 columns, else 135.
        /// Any other orientation gives 145 for up to 4 columns, else 180. The integer value of
        /// ColumnLayout is used as the column count.
        /// </summary>
        private int CalculateDefaultHeight()
        {
            var columnLayout = (int)SearchViewModel?.ColumnLayout;
            if (_context.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
            {
                return columnLayout <= 2 ? 225 : 135;
            }
            else {
                return columnLayout <= 4 ? 145 : 180;
            }
        }

        /// <summary>
        /// With a height of 0 the result is half the default height in pixels. Otherwise it is half
        /// the given height, except in landscape with 4 or more columns, where it is 0.
        /// </summary>
        private int CalculateGradientHeight(int containerHeight)
        {
            var columnLayout = (int)SearchViewModel?.ColumnLayout;

            if (containerHeight == 0)
                return _pixelDipConverter.GetPixelFromDips(CalculateDefaultHeight()) / 2;

            var calculatedHeight = _context.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape &&
                columnLayout >= 4 ? 0 : containerHeight / 2;

            return calculatedHeight;
        }


        /// <summary>
        /// Stacks name over count and pins the block to the bottom of the header, 16dp above the
        /// edge, with matching side margins.
        /// </summary>
        private LinearLayout CreateTitleLayout(TextView nameView, TextView countView, Context context)
        {
            var titleContainerView = new LinearLayout(context)
            {
                Orientation = Android.Widget.Orientation.Vertical
            };
            var titleParams = new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent,
                FrameLayout.LayoutParams.WrapContent)
            {
                Gravity = GravityFlags.Bottom,
                BottomMargin = _pixelDipConverter.GetPixelFromDips(16)
            };

            titleParams.LeftMargin = titleParams.RightMargin = CalculateHorizontalMarginForTitleView();
            titleContainerView.LayoutParameters = titleParams;
            titleContainerView.AddView(nameView);
            titleContainerView.AddView(countView);

            return titleContainerView;
        }

        /// <summary>
        /// Wider 32dp margins apply in landscape or with more than 2 columns; otherwise 16dp.
        /// </summary>
        private int CalculateHorizontalMarginForTitleView()
        {
            var columnLayout = (int)SearchViewModel?.ColumnLayout;
            return _context.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape || columnLayout > 2 ?
                _pixelDipConverter.GetPixelFromDips(32) :
                _pixelDipConverter.GetPixelFromDips(16);
        }

        /// <summary>
        /// Builds a full-width white label with a 6dp bottom margin, the asset font for the given
        /// weight, and a text direction that follows the session language's right-to-left flag.
        /// </summary>
        private TextView CreateBrandingLabel(Context parentContext, string text, ValvaVexFontWeight fontWeight, int textSize)
        {
            var labelView = new TextView(parentContext);
            var labelParams = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent)
            {
                BottomMargin = _pixelDipConverter.GetPixelFromDips(6)
            };

            labelView.LayoutParameters = labelParams;
            labelView.Text = text;

            var textTypeFace = Typeface.CreateFromAsset(parentContext.Assets,
                _fontProvider.GetFont(fontWeight).FontPath);
            labelView.SetTypeface(textTypeFace, TypefaceStyle.Normal);

            labelView.TextSize = textSize;
            labelView.SetTextColor(Color.White);

            var shouldRotateLayout = _clientSession.Country.SelectedLanguage.IsRightToLeft;
            labelView.TextDirection = shouldRotateLayout ? TextDirection.Rtl : TextDirection.Ltr;

            return labelView;
        }

        /// <summary>
        /// A SearchResultsViewHolder whose isBinding is still set skips the base call; all other
        /// holders always reach it. isBinding is cleared only in LoadPaginationData once a page
        /// request completes.
        /// </summary>
        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            if (holder is SearchResultsViewHolder searchResultsHolder && !searchResultsHolder.isBinding)
            {
                base.OnViewRecycled(holder);
            }
            else if (holder is not SearchResultsViewHolder)
            {
                base.OnViewRecycled(holder);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Ensures the branded header item sits at the head of the first page before position 0
            // is filled.
            if (position == 0) AddItemsToBeConvertedIntoHeader();

            var section = position / PageSize;
            var paginationModel = SearchViewModel.SearchResults.ElementAtOrDefault(section);
            // Reports a loaded page deeper than any reported so far; the depth moves up by one per
            // report. For example, binding position 30 with depth 0 reports page 1 and sets depth
            // to 1.
            if (paginationModel != null && paginationModel.loaded && section > _maxPageDepth)
            {
                SearchViewModel.TrackPageItems(paginationModel.items);
                _maxPageDepth++;
            }

            // Filler and footer holders are complete when created, so binding stops here; in SBC
            // mode every position goes on to LoadItem.
            if ((IsFillerPosition(position) || IsFooterPosition(position)) && !IsSBCPosition())
                return;

            try
            {
                var resultsHolder = holder as SearchResultsViewHolder;
                if(resultsHolder != null)
                    resultsHolder.isBinding = true;

                if (holder is SearchResultsViewHolder && holder is not SearchResultsSkeletonViewHolder)
                {
                    // Header holders also take this path, loading position 0, which holds the
                    // inserted header item.
                    resultsHolder?.LoadItem(_context, SearchViewModel, position);
                }
                else
                {
                    // A placeholder in the first page triggers a load of the second page instead.
                    if (section == 0)
                    {
                        section = 1;
                        paginationModel = SearchViewModel.SearchResults.ElementAtOrDefault(section);
                    }

                    // The task is not awaited, so binding returns at once. The loaded and loading
                    // flags keep a page from being requested twice.
                    if (paginationModel != null && !(paginationModel.loaded || paginationModel.loading))
                        LoadPaginationData(paginationModel, section, resultsHolder)
                            .ConfigureAwait(false);
                }
            }
            catch (Java.Lang.IllegalStateException)
            {
                // Ignore exception
            }
        }

        /// <summary>
        /// After the page request completes, clears the holder's binding flag so later recycling
        /// reaches the base class.
        /// </summary>
        private async Task LoadPaginationData(SearchPaginationModel model, int section,
            SearchResultsViewHolder resultsHolder)
        {
            await SearchViewModel.GetResultsForPagingModel(model, section, false);

            if (resultsHolder != null)
                resultsHolder.isBinding = false;
        }

        public override int GetItemViewType(int position)
        {
            // The header check comes first, so a branded list shows the header at position 0 even
            // while that page is unloaded.
            if (IsBrandedResults && position == 0)
                return (int)SearchResultItemViewTypes.ItemViewTypeHeader;
            // A page that exists but is null or not loaded turns all its positions into skeletons,
            // ahead of the SBC, footer and filler checks.
            if (SearchViewModel.SearchResults.Count > position / PageSize)
            {
                var paginationModel = SearchViewModel.SearchResults[position / PageSize];
                if (paginationModel == null || !paginationModel.loaded)
                {
                    return (int)SearchResultItemViewTypes.ItemViewTypeSkeleton;
                }
            }

            // The SBC check ignores position: once the first item is SBC, every non-skeleton
            // position uses the SBC type.
            if (IsSBCPosition())
                return (int)SearchResultItemViewTypes.ItemViewTypeSBC;
            if (IsFooterPosition(position))
            {
                return (int)SearchResultItemViewTypes.ItemViewTypeFooter;
            }

            if (IsFillerPosition(position))
            {
                return (int)SearchResultItemViewTypes.ItemViewTypeFiller;
            }

            return (int)SearchResultItemViewTypes.ItemViewTypeResult;
        }

        /// <summary>
        /// Returns how many blank cells complete the last row. With a branded header, one result is
        /// taken off first to account for the inserted header item. Example: 25 results in 2
        /// columns leave remainder 1, so 1 filler; branded, 24 leave none.
        /// </summary>
        private int FillerCount()
        {
            var fillerCount = 0;
            var resultCount = int.Parse(SearchViewModel.SearchConfig?.TotalResults ?? "0");
            resultCount = IsBrandedResults && resultCount >= 1 ? resultCount  - 1 : resultCount;
            var visibleRowCount = (int)SearchViewModel.ColumnLayout;
            var remainder = resultCount % visibleRowCount;

            if (remainder > 0)
            {
                fillerCount = visibleRowCount - remainder;
            }

            return fillerCount;
        }

        /// <summary>
        /// Uses 1-based positions: fillers occupy the slots just past TotalResults, up to
        /// TotalResults + FillerCount. With 25 results and 1 filler, only position 25 is a filler.
        /// </summary>
        private bool IsFillerPosition(int position)
        {
            var viewPosition = position + 1;

            if (SearchViewModel != null)
            {
                var resultCount = int.Parse(SearchViewModel.SearchConfig?.TotalResults ?? "0");
                return viewPosition < resultCount + FillerCount() + 1 && viewPosition > resultCount;
            }

            return false;
        }

        /// <summary>
        /// The footer is the slot right after the fillers, e.g. position 26 for 25 results and 1
        /// filler. It is within ItemCount only when the sale-clearance slot was added or SBC mode
        /// sets the count.
        /// </summary>
        private bool IsFooterPosition(int position)
        {
            var viewPosition = position + 1;

            if (SearchViewModel != null)
                return viewPosition == int.Parse(SearchViewModel.SearchConfig?.TotalResults ?? "0") + FillerCount() + 1;

            return false;
        }

        private bool IsSBCPosition()
        {
            var paginationModel = SearchViewModel.SearchResults?.ElementAtOrDefault(0);
            var searchType = paginationModel?.items?.ElementAtOrDefault(0)?.SearchType;

            return searchType == SearchType.SBC;
        }

        /// <summary>
        /// The ProductType check makes the insert happen once, however often position 0 is rebound.
        /// It shifts the first page's items down by one.
        /// </summary>
        private void AddItemsToBeConvertedIntoHeader()
        {
            if (IsBrandedResults && SearchViewModel.SearchResults.FirstOrDefault()?.items?.FirstOrDefault()?.ProductType != "header")
            {
                SearchViewModel.SearchResults[0].items.Insert(0, new SearchItem { ProductType = "header" });
            }
        }
    }
}
