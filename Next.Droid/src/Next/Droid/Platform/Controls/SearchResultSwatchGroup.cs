/*
 * A vertical LinearLayout that shows one search result's colour swatches in a horizontal strip,
 * with a thin black bar beneath marking the selected swatch. LoadSwatches finds the item for a
 * list position in either view-model version, clears the old images, adds one Glide-loaded
 * ImageView per swatch (the item's own colour first, then each listed colour) and sizes the strip
 * to fit. SetIndicator then moves the bar and, when the strip is wider than the view, slides the
 * strip so the selected swatch stays in view; it also updates the spoken description. swatchCount,
 * searchItem and the last translation values are shared between these calls. Sizes and top padding
 * differ for the SBC layout.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Bumptech.Glide;
using Prisatix.Xamarin;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Extensions;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Helpers;
using static AlmeTix.Shared.Helpers.Numerics;
using Xamarin.Essentials;
using Math = System.Math;

namespace Next.Droid.Platform.Controls
{

    public class SearchResultSwatchGroup : LinearLayout
    {

        private Context context;
        private LinearLayout swatchesLayout;
        private View selectedSwatchIndicator;
        private AlmeTix.Shared.Models.SearchItem searchItem;
        private int swatchCount;
        private int swatchWidthPx;
        private int swatchHeightPx;
        private int groupHeightPx;
        private float swatchesTranslateValue;
        private float selectorTranslateValue;
        private int oneDpInPx;
        public bool isSBC = false;

        /// <summary>
        /// Translated once per instance. SetIndicator fills it with the swatch count and the
        /// selected colour name.
        /// </summary>
        private string colorsAvailableFormatString = "{0} colours available, {1} selected".Translate();

        /// <summary>
        /// Constructor the Xamarin runtime calls to wrap an existing Java instance.
        /// </summary>
        protected SearchResultSwatchGroup(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public SearchResultSwatchGroup(Context context, bool isSBC = false) : base(context)
        {
            this.context = context;
            this.isSBC = isSBC;

            IPixelDipConverterProvider pixelDipConverterProvider = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
            // One dp in pixels, used for both the indicator's height and its top margin.
            oneDpInPx = pixelDipConverterProvider.GetPixelFromDips(1);

            if (isSBC)
            {
                this.swatchWidthPx = (int)Resources.GetDimension(Next.Droid.Resource.Dimension.search_result_swatch_width_sbc);
                this.swatchHeightPx = (int)Resources.GetDimension(Next.Droid.Resource.Dimension.search_result_swatch_height_sbc);
                this.groupHeightPx = (int)Resources.GetDimension(Next.Droid.Resource.Dimension.search_result_swatch_group_height_sbc);
            }
            else
            {
                this.swatchWidthPx = (int)Resources.GetDimension(Next.Droid.Resource.Dimension.search_result_swatch_width);
                this.swatchHeightPx = (int)Resources.GetDimension(Next.Droid.Resource.Dimension.search_result_swatch_height);
                this.groupHeightPx = (int)Resources.GetDimension(Next.Droid.Resource.Dimension.search_result_swatch_group_height);
            }

            Orientation = Android.Widget.Orientation.Vertical;
            LayoutParameters = new ViewGroup.LayoutParams(LayoutParams.MatchParent, groupHeightPx);            
            if (isSBC)
            {
                SetPadding(0, pixelDipConverterProvider.GetPixelFromDips(10), 0, 0);
            }
            else
            {
                SetPadding(0, pixelDipConverterProvider.GetPixelFromDips(2), 0, 0);
            }

            swatchesLayout = new LinearLayout(context);
            swatchesLayout.Id = Rand.Next();
            swatchesLayout.Orientation = Android.Widget.Orientation.Horizontal;
            AddView(swatchesLayout);

            selectedSwatchIndicator = new View(context);
            selectedSwatchIndicator.Id = Rand.Next();
            selectedSwatchIndicator.SetBackgroundColor(Color.Black);
            selectedSwatchIndicator.Visibility = ViewStates.Invisible;
            // The indicator is one swatch wide and 1dp tall, and sits 1dp below the strip.
            // SetIndicator moves it by whole or adjusted swatch widths.
            var layoutParams = new LinearLayout.LayoutParams(swatchWidthPx, oneDpInPx);
            layoutParams.TopMargin = oneDpInPx;
            selectedSwatchIndicator.LayoutParameters = layoutParams;
            AddView(selectedSwatchIndicator);
        }

        public void LoadSwatches(SearchViewModel searchViewModel, int searchPos)
        {
            try
            {
                ClearSwatches();

                // Outside SBC, each product covers a fixed number of list positions, so the
                // product is searchPos divided by that count, rounded down. For SBC, a fixed
                // product index comes from a resource.
                int productIndex = isSBC ? Resources.GetInteger(Next.Droid.Resource.Integer.search_result_swatch_product_index_sbc) : (int)Math.Floor((double)searchPos / Resources.GetInteger(Next.Droid.Resource.Integer.search_result_swatch_product_index));
                // The remainder picks the item within the product. With 4 items per product,
                // searchPos 10 gives productIndex 2 and swatchIndex 2.
                int swatchIndex = searchPos - (productIndex * Resources.GetInteger(Next.Droid.Resource.Integer.search_result_swatch_product_index));

                // One LayoutParams instance is shared by every swatch image, so all swatches get
                // the same size.
                ViewGroup.LayoutParams layoutParams = new RelativeLayout.LayoutParams(swatchWidthPx, swatchHeightPx);

                // Any missing level (view model, results, product or item) yields null, which
                // makes swatchCount 0.
                searchItem = searchViewModel?.SearchResults?.ElementAtOrDefault(productIndex)?.items?.ElementAtOrDefault(swatchIndex);
                // One extra swatch is added because swatch 0 is the item's own colour, ahead of
                // its listed colours. With no item or no colour list, the count is 0.
                swatchCount = (searchItem?.Colours?.Count + 1) ?? 0;
                // An item with no alternative colours (count 1) gets no images, and the strip is
                // hidden further down.
                if (searchItem != null && swatchCount > 1)
                {
                    for (int i = 0; i < swatchCount; i++)
                    {
                        ImageView swatchImage = new ImageView(context);
                        swatchImage.Id = Rand.Next();
                        swatchImage.SetScaleType(ImageView.ScaleType.CenterCrop);
                        swatchImage.LayoutParameters = layoutParams;

                        string baseUrl = searchViewModel?.GetSwatchImageBaseUrl();
                        // Swatch 0 uses the item's own image; swatch i uses colour i-1, so the
                        // images stay in the same order SetIndicator uses to name colours.
                        string postFix = i >= 1 ? searchItem?.Colours?.ElementAtOrDefault(i - 1)?.SwatchImage : searchItem.SwatchImage;
                        string swatchUrl = baseUrl + postFix;
                        
                        LoadSwatch(swatchUrl, swatchImage);

                        swatchesLayout.AddView(swatchImage);
                    }
                    // Hides the individual images from accessibility services, so the group's
                    // ContentDescription is what gets spoken.
                    ImportantForAccessibility = ImportantForAccessibility.NoHideDescendants;
                }

                // The strip is exactly as wide as its swatches. For example, 5 swatches of 40px
                // make it 200px, and SetIndicator slides it when that is wider than the group.
                swatchesLayout.LayoutParameters = new LinearLayout.LayoutParams(swatchWidthPx * swatchCount, swatchHeightPx);

                // The indicator's Activated flag is set by SetIndicator, so this initial jump to
                // swatch 0 without animation only runs until SetIndicator has been called once.
                if (!selectedSwatchIndicator.Activated)
                {
                    SetIndicator(0, true); // initialise indicator size
                }

                // LoadSwatch made the strip visible for each image it started, so this hides both
                // again when there is nothing to choose between.
                if (swatchCount <= 1)
                {
                    selectedSwatchIndicator.Visibility = ViewStates.Invisible;
                    swatchesLayout.Visibility = ViewStates.Invisible;
                }
            }
            catch (Exception ex)
            {
                // Errors are reported and swallowed, so binding a list item carries on with
                // whatever swatches were added.
                Agent.Instance.ReportCrashWithException("LoadSwatches", ex);
            }
        }

        /// <summary>
        /// Same flow as the other overload, for SearchViewModelV2. Here each search result is a
        /// product, and its swatches come from the product summary's colourways.
        /// </summary>
        public void LoadSwatches(SearchViewModelV2 searchViewModel, int searchPos)
        {
            try
            {
                ClearSwatches();

                // Only the product index is worked out; there is no per-item offset, because the
                // product is the result itself.
                int productIndex = isSBC
                    ? Resources.GetInteger(Resource.Integer.search_result_swatch_product_index_sbc)
                    : (int)Math.Floor((double)searchPos / Resources.GetInteger(Resource.Integer.search_result_swatch_product_index));

                ViewGroup.LayoutParams layoutParams = new RelativeLayout.LayoutParams(swatchWidthPx, swatchHeightPx);

                var searchItem = searchViewModel?.SearchResults?.ElementAtOrDefault(productIndex);
                // Swatch 0 is the product's own colourway. SetIndicator speaks the colours from the
                // field, so it gets the own colour and the colourways in swatch order.
                var ownColourway = searchItem?.ProductSummary?.Colourways?.FirstOrDefault(c => ItemCodeComparer.Default.Equals(c.ItemNumber, searchItem.ItemNumber));
                // The field is given a SearchItem with its own colour plus one entry per
                // colourway, in the shape SetIndicator reads.
                this.searchItem = searchItem == null ? null : new AlmeTix.Shared.Models.SearchItem
                {
                    Colour = ownColourway?.Colour,
                    Colours = searchItem.ProductSummary?.Colourways?.Select(c => new AlmeTix.Shared.Models.SearchItem { Colour = c.Colour }).ToList()
                };

                swatchCount = searchItem != null ? searchItem.ProductSummary.Colourways.Count + 1 : 0;
                if (searchItem != null && swatchCount > 1)
                {
                    for (int i = 0; i < swatchCount; i++)
                    {
                        ImageView swatchImage = new ImageView(context);
                        swatchImage.Id = Rand.Next();
                        swatchImage.SetScaleType(ImageView.ScaleType.CenterCrop);
                        swatchImage.LayoutParameters = layoutParams;

                        string baseUrl = searchViewModel?.SwatchImageBaseUrl;
                        // Swatch 0 shows the colourway whose item number matches the product;
                        // later swatches follow the colourway list in order.
                        string postFix = i >= 1 ? searchItem.ProductSummary.Colourways
                            ?.ElementAtOrDefault(i - 1)?.Url : ownColourway?.Url;
                        string swatchUrl = baseUrl + postFix;

                        LoadSwatch(swatchUrl, swatchImage);

                        swatchesLayout.AddView(swatchImage);
                    }

                    ImportantForAccessibility = ImportantForAccessibility.NoHideDescendants;
                }

                swatchesLayout.LayoutParameters = new LinearLayout.LayoutParams(swatchWidthPx * swatchCount, swatchHeightPx);

                if (!selectedSwatchIndicator.Activated)
                {
                    SetIndicator(0, true); // initialise indicator size
                }

                if (swatchCount <= 1)
                {
                    selectedSwatchIndicator.Visibility = ViewStates.Invisible;
                    swatchesLayout.Visibility = ViewStates.Invisible;
                }
            }
            catch (Exception ex)
            {
                Agent.Instance.ReportCrashWithException("LoadSwatches", ex);
            }
        }

        /// <summary>
        /// Glide loads the image asynchronously and skips its memory cache. The strip and indicator
        /// are shown at once, before the image arrives.
        /// </summary>
        private void LoadSwatch(string swatchUrl, ImageView swatchImage)
        {
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                 .Load(swatchUrl)
                 .SkipMemoryCache(true)
                 .Into(swatchImage);

            swatchesLayout.Visibility = ViewStates.Visible;
            selectedSwatchIndicator.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Hides the strip and cancels Glide requests on each old image before removing them, so a
        /// load still in flight is not delivered into a view this group no longer shows.
        /// </summary>
        public void ClearSwatches()
        {
            selectedSwatchIndicator.Visibility = ViewStates.Invisible;
            swatchesLayout.Visibility = ViewStates.Invisible;
            
            if (swatchesLayout.ChildCount > 0)
            {
                for (int i = 0; i < swatchesLayout.ChildCount; i++)
                {
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                         .Clear(swatchesLayout.GetChildAt(i));
                }

                swatchesLayout.RemoveAllViews();
                selectedSwatchIndicator.Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Selects swatch position: moves the indicator under it, slides the strip if it overflows
        /// the view, and updates the spoken colour description. jumpToPosition applies the change
        /// without animation.
        /// </summary>
        public void SetIndicator(int position, bool jumpToPosition = false)
        {
            selectedSwatchIndicator.Activated = true;

            if (swatchCount > 1)
            {
                //Get last values
                float lastSwatchesTranslateValue = swatchesTranslateValue;
                float lastSelectorTranslateValue = selectorTranslateValue;

                //Get new values
                float swatchesWidth = swatchWidthPx * swatchCount;
                // The overflow width is spread evenly over the steps between the first and last
                // swatch. For example, a 300px group with 10 swatches of 40px overflows by 100px,
                // about 11.1px per step.
                float heightDiff = (swatchesWidth - Width) / (swatchCount - 1);

                swatchesTranslateValue = 0;
                selectorTranslateValue = 0;
                if (swatchesWidth > Width && position > 0)
                {
                    // In that example, position 9 moves the strip left by 100px, so the last
                    // swatch ends at the group's right edge. The indicator goes to (40 - 11.1) × 9
                    // = 260px, under that swatch.
                    swatchesTranslateValue = (-heightDiff * position); // -ve value to move swatches left
                    selectorTranslateValue = ((swatchWidthPx - heightDiff) * position);
                }
                else
                {
                    // When the strip fits, it stays put and the bar moves one swatch width per
                    // position; position 3 with 40px swatches gives 120px.
                    selectorTranslateValue = (swatchWidthPx * position);
                }

                // Jumping sets the view's edge directly instead of animating. In right-to-left
                // languages the Right edge is set instead of the Left.
                if (jumpToPosition)
                {
                    if (ClientSession.Current.Country.SelectedLanguage.IsRightToLeft)
                    {
                        swatchesLayout.Right = (int)swatchesTranslateValue;
                        selectedSwatchIndicator.Right = (int)selectorTranslateValue;
                    }
                    else
                    {
                        swatchesLayout.Left = (int)swatchesTranslateValue;
                        selectedSwatchIndicator.Left = (int)selectorTranslateValue;
                    }
                }
                else
                {
                    // Negating the values makes the movement mirror for right-to-left languages.
                    // The negated values are kept as the start point for the next animation.
                    if (ClientSession.Current.Country.SelectedLanguage.IsRightToLeft)
                    {
                        swatchesTranslateValue = -swatchesTranslateValue;
                        selectorTranslateValue = -selectorTranslateValue;
                    }

                    // Each animation runs from the previously stored offset to the new one.
                    // FillAfter keeps the end position, because a TranslateAnimation does not move
                    // the view itself.
                    TranslateAnimation swatchesAnimation = new TranslateAnimation(lastSwatchesTranslateValue, swatchesTranslateValue, 0, 0);
                    swatchesAnimation.Duration = Resources.GetInteger(Next.Droid.Resource.Integer.search_result_animation_duration);
                    swatchesAnimation.FillAfter = true;
                    swatchesLayout.StartAnimation(swatchesAnimation);

                    TranslateAnimation selectorAnimation = new TranslateAnimation(lastSelectorTranslateValue, selectorTranslateValue, 0, 0);
                    selectorAnimation.Duration = Resources.GetInteger(Next.Droid.Resource.Integer.search_result_animation_duration);
                    selectorAnimation.FillAfter = true;
                    selectedSwatchIndicator.StartAnimation(selectorAnimation);
                }

                string colourName = string.Empty;
                if (searchItem != null)
                {
                    // Position 0 is the item's own colour; higher positions index the colour list
                    // one lower, matching the swatch order from LoadSwatches.
                    if (position == 0)
                    {
                        colourName = searchItem.Colour;
                    }
                    else
                    {
                        colourName = searchItem?.Colours?.ElementAtOrDefault(position - 1).Colour;
                    }
                    ContentDescription = string.Format(colorsAvailableFormatString, swatchCount, colourName);
                }
            }
            else
            {
                // With one or no swatch, the strip and indicator go back to the left edge and the
                // description is left as it was.
                swatchesLayout.Left = 0;
                selectedSwatchIndicator.Left = 0;
            }
        }
    }
}
