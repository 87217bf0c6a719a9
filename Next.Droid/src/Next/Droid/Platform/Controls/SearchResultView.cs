/*
 * A product cell for a search results grid: a vertical LinearLayout that builds its image, swatch
 * row, text views and three detail layouts once at construction, then binds them to one search
 * item each time LoadItem is called. LoadItem works out the grid margins and which result the
 * position points to, then picks one of four presentations: sale clearance, suit, SBC or standard.
 * Swiping the image to another colour goes through SetSwatchIndicator, which moves the swatch
 * marker and refreshes the title, price, rating, favourites icon and spoken description for that
 * colour. The fields searchItem, selectedItemPosition and selectedSearchItem carry the current
 * state, so LoadItem must run before SetSwatchIndicator, SelectItem or FavouritesIcon_Click.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using TelmeZo.Enumerations;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using AlmeTix.Shared.Extensions;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;
using AlmeTix.Shared.ViewModels;
using LaunchDarkly.Sdk.Client;
using Android.Graphics;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AndroidX.Core.Content;
using Xamarin.Forms.Platform.Android;
using AndroidX.Core.Widget;
using AndroidX.Core.Graphics.Drawable;
using Android.Graphics.Drawables;
using Android.Util;
using Android.OS;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Essentials;

namespace Next.Droid.Platform.Controls
{
    /// <summary>
    /// One instance can be bound many times: every LoadItem call resets the colour selection and
    /// empties the detail layouts before it fills them again.
    /// </summary>
    public class SearchResultView : LinearLayout
    {
        private readonly string oneOtherColorAvailableAccessibilityLabel = "one other colour available".Translate();
        private readonly string otherColorsAvailableAccessibilityLabelFormat = "{0} other colours available".Translate();
        private readonly string isFavouriteAccessibilityLabel = "Is favourite".Translate();
        private readonly string isNotFavouriteAccessibilityLabel = "Is not favourite".Translate();
        private readonly string removeFromFavouritesAccessibilityLabel = "Remove from favourites".Translate();
        private readonly string addToFavouritesAccessibilityLabel = "Add to favourites".Translate();
        /// <summary>
        /// Built like the other labels above; SetAccessibilityDescription adds it for discounted
        /// items outside international mode.
        /// </summary>
        private readonly string brandedMarkdownItemAceessibilityLabel = "".Translate();

        /// <summary>
        /// Each service is resolved while the fields are initialised, before the constructor body
        /// runs; GetRequiredService throws if a service is not registered, so the cell cannot be
        /// built without all seven.
        /// </summary>
        private readonly IColorResources _colorResources = AlmeTix.Shared.Ioc.Default.GetRequiredService<IColorResources>();
        private readonly ITypefaceProvider _typefaceProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITypefaceProvider>();
        private readonly IPixelDipConverterProvider pixelDipConverter = AlmeTix.Shared.Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IPriceFormatProvider _priceFormatProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IPriceFormatProvider>();
        private readonly IAnalyticsService _analytics = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IFeatureService _featureService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IPriceFormatter _priceFormatter = AlmeTix.Shared.Ioc.Default.GetRequiredService<IPriceFormatter>();

        /// <summary>
        /// Kept for building the suit rows and resolving colour resources after construction.
        /// </summary>
        private Context context;

        /// <summary>
        /// These three text views are created only when isSBC is true, so they stay null in every
        /// other mode.
        /// </summary>
        private TextView SBCTitleTV;
        private TextView SBCPriceRangeTV;
        private TextView SBCColorsSizesDetailTV;

        private SearchViewModel searchViewModel;
        private SearchItem searchItem;
        private SearchResultImageView itemImageView;
        private SearchResultSwatchGroup itemSwatches;
        private RelativeLayout itemDetailsLayout;
        private RelativeLayout suitDetailsLayout;
        private RelativeLayout saleClearanceDetailsLayout;
        private TextViewWithCustomFont itemTitle;
        private TextViewWithCustomFont itemPrice;
        private TextViewWithCustomFont originalPrice;
        private TextViewWithCustomFont nowPrice;
        private RatingView _ratingView;
        private View separatorLine;
        /// <summary>
        /// Holds the swatch index: 0 is the base item, and n greater than 0 means
        /// searchItem.Colours[n - 1].
        /// </summary>
        private int selectedItemPosition;
        private RelativeLayout.LayoutParams wasPriceLayoutParams;
        private RelativeLayout.LayoutParams standardItemPriceLayoutParams;
        private RelativeLayout.LayoutParams itemPriceLayoutParams;
        /// <summary>
        /// Null until a colour swipe happens, and reset to null on each LoadItem; readers fall back
        /// to searchItem.
        /// </summary>
        private SearchItem selectedSearchItem;
        /// <summary>
        /// Read by Initialize and by the LoadItem and price paths; changing it after construction
        /// does not rebuild the SBC text views.
        /// </summary>
        public bool isSBC;

        /// <summary>
        /// Built on first read and then reused: no right or bottom gap beyond 2dp, placed below the
        /// title. The title id must already be set, which Initialize does before any price is
        /// bound.
        /// </summary>
        public RelativeLayout.LayoutParams WasPriceLayoutParams
        {
            get
            {
                if (wasPriceLayoutParams == null)
                {
                    wasPriceLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    wasPriceLayoutParams.SetMargins(0, 0, this.pixelDipConverter.GetPixelFromDips(2f), 0);
                    wasPriceLayoutParams.AddRule(LayoutRules.Below, itemTitle.Id);
                }
                return wasPriceLayoutParams;
            }
        }

        /// <summary>
        /// The lazily built standard price layout: 2dp right and 4dp bottom margins, below the
        /// title. It has no AlignParentStart rule, unlike the object Initialize builds for the same
        /// view.
        /// </summary>
        public RelativeLayout.LayoutParams StdItemPriceLayoutParams
        {
            get
            {
                if (standardItemPriceLayoutParams == null)
                {
                    standardItemPriceLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    standardItemPriceLayoutParams.SetMargins(0, 0, this.pixelDipConverter.GetPixelFromDips(2f), this.pixelDipConverter.GetPixelFromDips(4f));
                    standardItemPriceLayoutParams.AddRule(LayoutRules.Below, itemTitle.Id);
                }
                return standardItemPriceLayoutParams;
            }
        }

        /// <summary>
        /// Places the current price below the struck-through original price. Its first read also
        /// assigns these parameters to itemPrice as a side effect, so reading the property alone
        /// changes the layout.
        /// </summary>
        public RelativeLayout.LayoutParams ItemPriceLayoutParams
        {
            get
            {
                if (itemPriceLayoutParams == null)
                {
                    itemPriceLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    itemPriceLayoutParams.SetMargins(0, this.pixelDipConverter.GetPixelFromDips(0f), this.pixelDipConverter.GetPixelFromDips(2f), this.pixelDipConverter.GetPixelFromDips(2f));
                    itemPriceLayoutParams.AddRule(LayoutRules.Below, originalPrice.Id);
                    itemPrice.LayoutParameters = itemPriceLayoutParams;
                }
                return itemPriceLayoutParams;
            }
        }

        /// <summary>
        /// Checked against the current session on every read, so it follows runtime changes to the
        /// feature list.
        /// </summary>
        private bool favouritesEnabled => ClientSession.Current.FeatureEnabled("Favourites");

        /// <summary>
        /// The runtime uses this constructor when it wraps an existing Java object. Initialize does
        /// not run here, so none of the child views exist on such an instance.
        /// </summary>
        protected SearchResultView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SearchResultView(Context context, AlmeTix.Shared.Enumerations.Orientation imageOrientation, bool isSBC = false) : base(context)
        {
            this.context = context;
            this.isSBC = isSBC;
            // isSBC has to be stored before Initialize, because Initialize branches on it.
            Initialize(context, imageOrientation);
        }

        private void Initialize(Context context, AlmeTix.Shared.Enumerations.Orientation imageOrientation)
        {
            // Turning off clipping lets children, such as the image view, draw outside this cell's
            // bounds.
            this.SetClipChildren(false);
            this.Orientation = global::Android.Widget.Orientation.Vertical;

            if (isSBC)
            {
                // The three SBC text views share this one parameters object, so they all get full
                // width and the same height taken from a dimension resource.
                var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, (int)this.Resources.GetDimension(Resource.Dimension.sbc_seperator_width));
                var mediumTypeface = _typefaceProvider.MediumTypeface();
                var regularTypeface = _typefaceProvider.RegularTypeface();
                var lightTypeface = _typefaceProvider.LightTypeface();

                // GetDimension returns pixels, which is why the autosize calls below use the Px
                // unit.
                int maxTextSize = (int)this.Resources.GetDimension(Resource.Dimension.size1);
                int mediumTextSize = (int)this.Resources.GetDimension(Resource.Dimension.size2);
                int lowestTextSize = (int)this.Resources.GetDimension(Resource.Dimension.size3);

                // On API 26 and newer the framework's own autosize is used. Older versions inflate
                // a text view layout and set autosizing through TextViewCompat. Either way each
                // view shrinks in 1px steps between the smallest size and its own maximum.
                if ((int)Build.VERSION.SdkInt >= 26)
                {
                    this.SBCTitleTV = new TextView(context);
                    this.SBCPriceRangeTV = new TextView(context);
                    this.SBCColorsSizesDetailTV = new TextView(context);

                    // Only the title may grow to the largest size; the price range and detail
                    // lines stop at the medium size.
                    this.SBCTitleTV.SetAutoSizeTextTypeUniformWithConfiguration(lowestTextSize, maxTextSize, 1, (int)ComplexUnitType.Px);
                    this.SBCPriceRangeTV.SetAutoSizeTextTypeUniformWithConfiguration(lowestTextSize, mediumTextSize, 1, (int)ComplexUnitType.Px);
                    this.SBCColorsSizesDetailTV.SetAutoSizeTextTypeUniformWithConfiguration(lowestTextSize, mediumTextSize, 1, (int)ComplexUnitType.Px);
                }
                else
                {
                    var inflater = LayoutInflater.FromContext(context);
                    this.SBCTitleTV = (TextView)inflater.Inflate(Resource.Layout.text_view_size_1, null);
                    this.SBCPriceRangeTV = (TextView)inflater.Inflate(Resource.Layout.text_view_size_1, null);
                    this.SBCColorsSizesDetailTV = (TextView)inflater.Inflate(Resource.Layout.text_view_size_1, null);

                    TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(this.SBCTitleTV, lowestTextSize, maxTextSize, 1, (int)ComplexUnitType.Px);
                    TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(this.SBCPriceRangeTV, lowestTextSize, mediumTextSize, 1, (int)ComplexUnitType.Px);
                    TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(this.SBCColorsSizesDetailTV, lowestTextSize, mediumTextSize, 1, (int)ComplexUnitType.Px);
                }

                this.SBCTitleTV.SetTypeface(mediumTypeface, TypefaceStyle.Normal);
                this.SBCTitleTV.LayoutParameters = layoutParams;
                this.SBCTitleTV.SetTextColor(_colorResources.TextPrimaryColor.ToAndroid());
                this.AddView(this.SBCTitleTV);

                this.SBCPriceRangeTV.SetTypeface(regularTypeface, TypefaceStyle.Normal);
                this.SBCPriceRangeTV.LayoutParameters = layoutParams;
                this.SBCPriceRangeTV.SetTextColor(_colorResources.TextPrimaryColor.ToAndroid());
                this.AddView(this.SBCPriceRangeTV);

                this.SBCColorsSizesDetailTV.SetTypeface(regularTypeface, TypefaceStyle.Normal);
                this.SBCColorsSizesDetailTV.LayoutParameters = layoutParams;
                this.SBCColorsSizesDetailTV.SetTextColor(_colorResources.TextPrimaryColor.ToAndroid());
                this.AddView(this.SBCColorsSizesDetailTV);
            }

            itemImageView = new SearchResultImageView(context, imageOrientation, isSBC);
            // Generated ids are needed wherever a RelativeLayout rule points at a view, as with
            // the title, price and original price below.
            itemImageView.Id = View.GenerateViewId();
            itemImageView.Tag = "ProductImage";
            itemImageView.SetClipChildren(false);
            itemImageView.SetClipToPadding(false);
            itemImageView.Focusable = true;
            this.AddView(itemImageView);

            itemSwatches = new SearchResultSwatchGroup(context, isSBC);
            itemSwatches.Id = View.GenerateViewId();
            itemSwatches.Tag = "Swatches";
            // The swatch row, unlike the image, clips its children; ClipToOutline needs API 21 or
            // newer, so it is only set there.
            itemSwatches.SetClipChildren(true);
            itemSwatches.SetClipToPadding(true);
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                itemSwatches.ClipToOutline = true;
            }
            this.AddView(itemSwatches);

            // All three detail layouts start hidden. The Configure methods called from LoadItem
            // decide which one becomes visible and fill it with the shared text views.
            itemDetailsLayout = new RelativeLayout(context);
            itemDetailsLayout.SetBackgroundResource(Resource.Color.transparent);
            var itemDetailsLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            itemDetailsLayoutParams.TopMargin = this.pixelDipConverter.GetPixelFromDips(6f);
            itemDetailsLayout.LayoutParameters = itemDetailsLayoutParams;
            itemDetailsLayout.Visibility = ViewStates.Gone;
            this.AddView(itemDetailsLayout);

            suitDetailsLayout = new RelativeLayout(context);
            suitDetailsLayout.SetBackgroundResource(Resource.Color.transparent);
            // The suit layout has a fixed height of 112dp and the sale clearance layout 92dp, so
            // rows past that height are cut off, while the standard layout wraps its content.
            var suitDetailsLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, this.pixelDipConverter.GetPixelFromDips(112f));
            suitDetailsLayoutParams.TopMargin = this.pixelDipConverter.GetPixelFromDips(6f);
            suitDetailsLayout.LayoutParameters = suitDetailsLayoutParams;
            suitDetailsLayout.Visibility = ViewStates.Gone;
            this.AddView(suitDetailsLayout);

            saleClearanceDetailsLayout = new RelativeLayout(context);
            saleClearanceDetailsLayout.SetBackgroundResource(Resource.Color.transparent);
            var saleClearanceDetailsLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, this.pixelDipConverter.GetPixelFromDips(92f));
            saleClearanceDetailsLayoutParams.TopMargin = this.pixelDipConverter.GetPixelFromDips(6f);
            saleClearanceDetailsLayout.LayoutParameters = saleClearanceDetailsLayoutParams;
            saleClearanceDetailsLayout.Visibility = ViewStates.Gone;
            this.AddView(saleClearanceDetailsLayout);

            itemTitle = new TextViewWithCustomFont(context);
            // The price, original price and rating rules below refer to this id, so it must be set
            // before those rules are built.
            itemTitle.Id = View.GenerateViewId();
            itemTitle.Tag = "ProductTitle";
            itemTitle.SetCustomFont("Fonts/AzoSans-Regular.otf");
            itemTitle.SetTextSize(ComplexUnitType.Sp, 14);
            itemTitle.SetTextColor(_colorResources.TextPrimaryColor.ToAndroid());
            // The title keeps a fixed 38dp height whatever its text, which keeps the price rows
            // lined up across cells.
            var itemTitleParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, this.pixelDipConverter.GetPixelFromDips(38f));
            itemTitleParams.SetMargins(0, this.pixelDipConverter.GetPixelFromDips(4f), 0, 0);
            itemTitle.LayoutParameters = itemTitleParams;
            itemTitle.TextAlignment = TextAlignment.ViewStart;
            itemTitle.Focusable = true;

            itemPrice = new TextViewWithCustomFont(context);
            itemPrice.Id = View.GenerateViewId();
            itemPrice.Tag = "Price";
            itemPrice.SetTextSize(ComplexUnitType.Sp, 14);
            itemPrice.SetTextColor(_colorResources.TextPrimaryColor.ToAndroid());
            // This local object is separate from the lazily built field of the same name.
            // SetItemPriceText later swaps in StdItemPriceLayoutParams or ItemPriceLayoutParams in
            // its place.
            RelativeLayout.LayoutParams standardItemPriceLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            standardItemPriceLayoutParams.AddRule(LayoutRules.AlignParentStart);
            itemPrice.SetCustomFont("Fonts/AzoSans-Medium.otf");
            standardItemPriceLayoutParams.AddRule(LayoutRules.Below, itemTitle.Id);
            standardItemPriceLayoutParams.SetMargins(0, 0, this.pixelDipConverter.GetPixelFromDips(2f), this.pixelDipConverter.GetPixelFromDips(4f));
            itemPrice.LayoutParameters = standardItemPriceLayoutParams;
            itemPrice.Focusable = true;

            originalPrice = new TextViewWithCustomFont(context);
            originalPrice.Id = View.GenerateViewId();
            originalPrice.Tag = "OriginalPrice";
            originalPrice.SetCustomFont("Fonts/AzoSans-Regular.otf");
            originalPrice.SetTextSize(ComplexUnitType.Sp, 12);
            originalPrice.SetTextColor(Color.ParseColor("#000000"));
            RelativeLayout.LayoutParams originalPriceLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            originalPriceLayoutParams.SetMargins(0, this.pixelDipConverter.GetPixelFromDips(5f), this.pixelDipConverter.GetPixelFromDips(2f), this.pixelDipConverter.GetPixelFromDips(6f));
            originalPriceLayoutParams.AddRule(LayoutRules.Below, itemTitle.Id);
            originalPrice.LayoutParameters = originalPriceLayoutParams;

            // The current price used only by the sale clearance layout, pinned to the bottom start
            // corner of its parent.
            nowPrice = new TextViewWithCustomFont(context);
            nowPrice.Id = View.GenerateViewId();
            nowPrice.Tag = "NowPrice";
            nowPrice.SetCustomFont("Fonts/AzoSans-Medium.otf");
            nowPrice.SetTextSize(ComplexUnitType.Sp, 14);
            nowPrice.SetTextColor(Color.ParseColor("#FB0317"));
            var nowPriceParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            nowPriceParams.SetMargins(0, 0, this.pixelDipConverter.GetPixelFromDips(2f), this.pixelDipConverter.GetPixelFromDips(10f));
            nowPriceParams.AddRule(LayoutRules.AlignParentBottom);
            nowPriceParams.AddRule(LayoutRules.AlignParentStart);
            nowPrice.LayoutParameters = nowPriceParams;

            _ratingView = new RatingView(context)
            {
                Tag = "Rating",
                Id = View.GenerateViewId()
            };

            _ratingView.Focusable = true;
            // Must run after itemPrice has its generated id, because the rating is placed below
            // the price.
            SetupRatingsUIView();

            // A tap anywhere on the cell selects the item at the colour index that is currently
            // shown.
            Click += OnClick;
        }

        public void LoadItem(SearchViewModel searchViewModel, int searchPos)
        {
            this.searchViewModel = searchViewModel;
            // Clearing the earlier colour selection here makes the price, favourite and click
            // paths start from the base item.
            this.selectedSearchItem = null;
            this.selectedItemPosition = 0;

            FrameLayout.LayoutParams frameLayoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            frameLayoutParams.SetMargins(0, 0, 0, 0);

            if (searchViewModel.ColumnLayout == SearchResultsColumnLayout.OneColumn)
            {
                // If the device width cannot be parsed, TryParse leaves 0, so the left margin
                // becomes 0 and the right margin becomes minus 10dp in pixels.
                int screenwidth = 0;
                int.TryParse(DeviceDetail.Current.Device.Screen.Width, out screenwidth);
                // Example: a width of 1080 gives 226 (1080 * 0.21 = 226.8, truncated). The left
                // margin is 226 and the right margin is 226 less 10dp in pixels, which narrows the
                // single column to the middle of the screen.
                var val = (int)(screenwidth * 0.21);
                frameLayoutParams.SetMargins(val, 0, val - this.pixelDipConverter.GetPixelFromDips(10), 0);
            }
            else if (searchViewModel.ColumnLayout == SearchResultsColumnLayout.TwoColumn)
            {
                // In two columns, with banners on, even positions get 5dp left and 10dp right and
                // odd positions get the mirror image. Without banners a negative 5dp margin on the
                // inner side pulls the two cells toward each other.
                if (ClientSession.Current.FeatureIncluded("SearchBanners"))
                {
                #pragma warning disable S1066 // Mergeable "if" statements should be combined
                    if (searchPos % 2 == 0)
                    {
                        frameLayoutParams.SetMargins(this.pixelDipConverter.GetPixelFromDips(5), 0, this.pixelDipConverter.GetPixelFromDips(10), 0);
                    }
                    else
                    {
                        frameLayoutParams.SetMargins(this.pixelDipConverter.GetPixelFromDips(10), 0, this.pixelDipConverter.GetPixelFromDips(5), 0);
                    }
                #pragma warning disable S1066 // Mergeable "if" statements should be combined
                }
                else
                {
                    if (searchPos % 2 == 0)
                    {
                        frameLayoutParams.SetMargins(0, 0, this.pixelDipConverter.GetPixelFromDips(-5), 0);
                    }
                    else
                    {
                        frameLayoutParams.SetMargins(this.pixelDipConverter.GetPixelFromDips(-5), 0, 0, 0);
                    }
                }
            }
            else
            {
                // Every layout other than one or two columns is handled as three columns, keyed on
                // searchPos % 3. With banners the remainders 0, 2 and 1 give left/right margins of
                // 5/10, 5/5 and 10/5 dp. Without banners they get negative 5dp margins instead.
                if (ClientSession.Current.FeatureIncluded("SearchBanners"))
                {
                    if (searchPos % 3 == 0)
                    {
                        frameLayoutParams.SetMargins(this.pixelDipConverter.GetPixelFromDips(5), 0, this.pixelDipConverter.GetPixelFromDips(10), 0);

                    }
                    else if (searchPos % 3 == 2)
                    {
                        frameLayoutParams.SetMargins(this.pixelDipConverter.GetPixelFromDips(5), 0, this.pixelDipConverter.GetPixelFromDips(5), 0);
                    }
                    else
                    {
                        frameLayoutParams.SetMargins(this.pixelDipConverter.GetPixelFromDips(10), 0, this.pixelDipConverter.GetPixelFromDips(5), 0);
                    }
                }
                else
                {
                    if (searchPos % 3 == 0)
                    {
                        frameLayoutParams.SetMargins(this.pixelDipConverter.GetPixelFromDips(-5), 0, 0, 0);
                    }
                    else if (searchPos % 3 == 2)
                    {
                        frameLayoutParams.SetMargins(this.pixelDipConverter.GetPixelFromDips(-5), 0, this.pixelDipConverter.GetPixelFromDips(-5), 0);
                    }
                    else
                    {
                        frameLayoutParams.SetMargins(0, 0, this.pixelDipConverter.GetPixelFromDips(-5), 0);
                    }
                }
            }
            this.LayoutParameters = frameLayoutParams;

            // Outside SBC mode the position is split into pages of items_per_page. Example: with
            // 24 per page, searchPos 25 gives page 1 and posInPage 25 - 24 = 1. In SBC mode the
            // page index is the sbcs_per_page resource value itself, and posInPage is still worked
            // out from items_per_page.
            int page = this.isSBC ? this.Resources.GetInteger(Resource.Integer.sbcs_per_page) : (int)Math.Floor((double)searchPos / this.Resources.GetInteger(Resource.Integer.items_per_page));
            int posInPage = searchPos - page * this.Resources.GetInteger(Resource.Integer.items_per_page);
            // ElementAtOrDefault returns null when the page or position is out of range, and the
            // null-conditionals also allow a missing items list, so searchItem can be null here.
            searchItem = searchViewModel.SearchResults.ElementAtOrDefault(page)?.items?.ElementAtOrDefault(posInPage);

            // The shared title, price and rating views may still belong to a layout from the last
            // binding. An Android view can only have one parent, so all three layouts are emptied
            // before a Configure method adds them again. The layouts are emptied even when no item
            // is found.
            itemDetailsLayout.RemoveAllViews();
            suitDetailsLayout.RemoveAllViews();
            saleClearanceDetailsLayout.RemoveAllViews();

            if (searchItem != null)
            {
                // The favourite flag is refreshed before anything is drawn, so the icon and the
                // spoken description use the current value.
                AlmeTix.Shared.Ioc.Default.GetRequiredService<FavouritesDataContext>().UpdateItemsFavouritePropertyForPLP(searchItem);

                itemTitle.Text = searchItem.Name ?? string.Empty;

                // Position 0 means the base item; selectedSearchItem was just cleared, so the SBC
                // price branch also falls back to searchItem.
                SetItemPriceText(0);

                UpdateRating(searchItem.Ratings?.AverageOverallRating);

                // The image view calls this later to fill the swatch row; ClearSwatches runs first
                // so swatches from an earlier binding do not show in the meantime.
                itemImageView.LoadSwatchCallback = (() =>
                {
                    itemSwatches.LoadSwatches(searchViewModel, searchPos);
                });

                itemSwatches.ClearSwatches();
                itemImageView.LoadItem(searchViewModel, searchPos);

                // The checks run in order of precedence: sale clearance for the gb country code,
                // then any item with set items, then SBC mode, then standard. Only the standard
                // case turns the favourites icon on.
                if (searchViewModel.SearchType.IsSaleClearance() && ClientSession.Current.Country.CountryCode == "gb")
                {
                    ConfigureItemAsSaleClearance();
                    this.itemImageView?.SetFavouritesImageIcon(false, this.searchItem);
                }
                else if (this.searchItem?.SetItems?.Count > 0)
                {
                    ConfigureItemAsSuit();
                    this.itemImageView?.SetFavouritesImageIcon(false, this.searchItem);
                }
                else if (isSBC)
                {
                    ConfigureItemAsSBC();
                    this.itemImageView?.SetFavouritesImageIcon(false, this.searchItem);
                }
                else
                {
                    ConfigureStandardItem();
                    this.itemImageView?.SetFavouritesImageIcon(true, this.searchItem);
                }
            }
            // Runs even with no item, but returns at once in that case and leaves the old
            // description in place.
            SetupAccessibility();
        }

        private void SetupAccessibility()
        {
            if (searchItem == null)
            {
                return;
            }
            ImportantForAccessibility = ImportantForAccessibility.Yes;
            // The detail texts and the image are kept out of the screen reader, so the whole cell
            // is read as one description built from the same texts.
            itemDetailsLayout.ImportantForAccessibility = ImportantForAccessibility.NoHideDescendants;
            itemImageView.ImportantForAccessibility = ImportantForAccessibility.No;
            SetAccessibilityDescription();
        }

        private void SetAccessibilityDescription()
        {
            // The title, price and rating texts are read from the views as they stand, so any
            // update to them must come before this call.
            var descriptionItems = new List<string>()
            {
                itemTitle.Text,
                itemPrice.Text,
                _ratingView.ContentDescription
            };

            // Clearance searches leave out the favourite state.
            if (!searchViewModel.SearchType.IsClearance())
            {
                descriptionItems.Add(searchItem.IsFavourite ? isFavouriteAccessibilityLabel : isNotFavouriteAccessibilityLabel);
            }

            // Example: three colours add "3 other colours available" through the format string,
            // one colour adds the singular label, and none or a null list add nothing.
            var swatchCount = searchItem.Colours?.Count ?? 0;

            if (swatchCount == 1)
            {
                descriptionItems.Add(oneOtherColorAvailableAccessibilityLabel);
            }
            else if (swatchCount > 1)
            {
                descriptionItems.Add(string.Format(otherColorsAvailableAccessibilityLabelFormat, searchItem.Colours.Count));
            }
            if (searchItem.IsDiscount && !ClientSession.Current.AppConfig.IsInternational)
            {
                descriptionItems.Add(brandedMarkdownItemAceessibilityLabel);
            }

            var contentDescription = string.Join(", ", descriptionItems);

            // The description is set, and the view refocused, only when the text has changed,
            // ignoring case; repeated binds with the same text leave focus alone.
            if (!string.Equals(base.ContentDescription, contentDescription, StringComparison.CurrentCultureIgnoreCase))
            {
                base.ContentDescription = contentDescription;
                this.AccessibilityRefocusView();
            }
        }

        /// <summary>
        /// Hides the standard and suit details and the swatch row for a placeholder cell; the image
        /// and the sale clearance layout are left as they are.
        /// </summary>
        public void ConfigureForSkeleton()
        {
            itemDetailsLayout.Visibility = ViewStates.Gone;
            itemSwatches.Visibility = ViewStates.Gone;
            suitDetailsLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Adds the rating, title, price and original price to the standard layout in that order.
        /// Their placement comes from their RelativeLayout rules, not from this order.
        /// </summary>
        private void ConfigureStandardItem()
        {
            itemDetailsLayout.AddView(_ratingView);
            itemDetailsLayout.AddView(itemTitle);
            itemDetailsLayout.AddView(itemPrice);
            itemDetailsLayout.AddView(originalPrice);
            itemDetailsLayout.Visibility = ViewStates.Visible;
            suitDetailsLayout.Visibility = ViewStates.Gone;
            saleClearanceDetailsLayout.Visibility = ViewStates.Gone;
        }

        private void ConfigureItemAsSaleClearance()
        {
            saleClearanceDetailsLayout.AddView(itemTitle);

            // With price history the cell shows "Original" and "Now" prices from the view model.
            // If the currency symbol is missing anywhere in the null-conditional chain, it prints
            // as nothing.
            if (!(searchItem?.History is null))
            {
                string origPrice = searchViewModel.GetOriginalPrice(searchItem!);
                string currPrice = searchViewModel.GetCurrentPrice(searchItem!);

                originalPrice.Text = $"{"Original".Translate()} {ClientSession.Current?.ContentConfig?.Currency?.Symbol}{origPrice}";
                nowPrice.Text = $"{"Now".Translate()} {ClientSession.Current?.ContentConfig?.Currency?.Symbol}{currPrice}";

                originalPrice.Visibility = ViewStates.Visible;

                saleClearanceDetailsLayout.AddView(originalPrice);
                saleClearanceDetailsLayout.AddView(nowPrice);
            }
            else
            {
                // Without history the cheapest and dearest option prices are chosen by sorting the
                // Price strings with NumericStringComparer.Default both ways, and "0" stands in
                // when there are no options. Example: option prices 12 and 20 show a range, while
                // equal ends show one "Special Offer" price.
                string minPrice = _priceFormatProvider.FormattedPrice(this.searchItem?.ItemOptions?.OrderBy(x => x.Price, NumericStringComparer.Default)?.FirstOrDefault()?.Price ?? "0");
                string maxPrice = _priceFormatProvider.FormattedPrice(this.searchItem?.ItemOptions?.OrderByDescending(x => x.Price, NumericStringComparer.Default)?.FirstOrDefault()?.Price ?? "0");

                if (minPrice == maxPrice)
                {
                    nowPrice.Text = $"{"Special Offer".Translate()} {ClientSession.Current?.ContentConfig?.Currency?.Symbol}{minPrice}";
                }
                else
                {
                    nowPrice.Text = $"{"Special Offer".Translate()} {ClientSession.Current?.ContentConfig?.Currency?.Symbol}{minPrice} - {ClientSession.Current?.ContentConfig?.Currency?.Symbol}{maxPrice}";
                }

                originalPrice.Visibility = ViewStates.Gone;
                saleClearanceDetailsLayout.AddView(nowPrice);
            }

            // Sale clearance cells hide the swatch row, and LoadItem passes false for the
            // favourites icon.
            itemSwatches.Visibility = ViewStates.Gone;
            itemDetailsLayout.Visibility = ViewStates.Gone;
            suitDetailsLayout.Visibility = ViewStates.Gone;
            saleClearanceDetailsLayout.Visibility = ViewStates.Visible;
        }

        private void ConfigureItemAsSuit()
        {
            suitDetailsLayout.AddView(itemTitle);

            int index = 0;

            // Each set item with a non-blank price becomes a name on the start side and a price on
            // the end side of the same row; rows with blank prices are skipped and do not move the
            // chain forward.
            foreach (var setItem in this.searchItem.SetItems)
            {
                if (!string.IsNullOrWhiteSpace(setItem.Price))
                {
                    var setName = new TextViewWithCustomFont(context);
                    setName.Tag = "SuitItemName";
                    setName.SetCustomFont("Fonts/AzoSans-Regular.otf");
                    setName.SetTextSize(ComplexUnitType.Sp, 12);
                    setName.SetTextColor(Color.ParseColor("#000000"));
                    RelativeLayout.LayoutParams setNameParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    setNameParams.SetMargins(0, this.pixelDipConverter.GetPixelFromDips(2f), this.pixelDipConverter.GetPixelFromDips(2f), 0);
                    setNameParams.AddRule(LayoutRules.AlignParentStart);
                    // index holds the id of the last name view added, so each row sits below the
                    // row before it. The first row sits below the title: for example, three priced
                    // items give title, row 1 below title, row 2 below row 1, row 3 below row 2.
                    if (index > 0)
                    {
                        setNameParams.AddRule(LayoutRules.Below, index);
                    }
                    else
                    {
                        setNameParams.AddRule(LayoutRules.Below, this.itemTitle.Id);
                    }
                    setName.LayoutParameters = setNameParams;
                    setName.Text = setItem.Name;

                    var setPrice = new TextViewWithCustomFont(context);
                    setPrice.Tag = "SuitItemPrice";
                    setPrice.SetCustomFont("Fonts/AzoSans-Bold.otf");
                    setPrice.SetTextSize(ComplexUnitType.Sp, 12);
                    setPrice.SetTextColor(Color.ParseColor("#000000"));
                    var setPriceParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    setPriceParams.SetMargins(0, this.pixelDipConverter.GetPixelFromDips(2f), this.pixelDipConverter.GetPixelFromDips(2f), 0);
                    setPriceParams.AddRule(LayoutRules.AlignParentEnd);
                    if (index > 0)
                    {
                        setPriceParams.AddRule(LayoutRules.Below, index);
                    }
                    else
                    {
                        setPriceParams.AddRule(LayoutRules.Below, this.itemTitle.Id);
                    }
                    setPrice.LayoutParameters = setPriceParams;
                    // The currency symbol is joined straight onto the raw price string, without
                    // the price formatter used elsewhere.
                    setPrice.Text = ClientSession.Current?.ContentConfig?.Currency?.Symbol + setItem.Price;

                    setName.Id = View.GenerateViewId();
                    setPrice.Id = View.GenerateViewId();
                    // The ids are generated before the next loop pass reads index; the price view
                    // of each row lines up on the same Below rule as its name.
                    index = setName.Id;
                    int temp = setPrice.Id;

                    suitDetailsLayout.AddView(setName);
                    suitDetailsLayout.AddView(setPrice);
                }
            }

            itemDetailsLayout.Visibility = ViewStates.Gone;
            suitDetailsLayout.Visibility = ViewStates.Visible;
            saleClearanceDetailsLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// SBC mode reuses the standard detail layout but without the original price, and fills the
        /// three SBC text views added in Initialize.
        /// </summary>
        private void ConfigureItemAsSBC()
        {
            itemDetailsLayout.AddView(itemTitle);
            itemDetailsLayout.AddView(itemPrice);
            itemDetailsLayout.AddView(_ratingView);
            itemDetailsLayout.Visibility = ViewStates.Visible;
            suitDetailsLayout.Visibility = ViewStates.Gone;
            saleClearanceDetailsLayout.Visibility = ViewStates.Gone;

            this.SBCTitleTV.Text = searchItem.ItemFit;
            // FullPriceRange is given the injected formatter; with no item the text falls back to
            // "N/A" inside the currency formatting.
            this.SBCPriceRangeTV.Text = $"From {ClientSession.Current?.ContentConfig?.Currency?.FormattedPrice(searchItem?.FullPriceRange(_priceFormatter) ?? "N/A")}";
            this.SBCColorsSizesDetailTV.Text = searchItem.Composition;
        }

        private void UpdateUiAfterImageSwipe(int position = 0)
        {
            selectedItemPosition = position;
            // Example: position 2 picks searchItem.Colours[1], while 0 picks the base item. A null
            // result stops the update and leaves the views as they were.
            selectedSearchItem = selectedItemPosition > 0 ? searchItem?.Colours[selectedItemPosition - 1] : searchItem;

            if (selectedSearchItem == null)
            {
                return;
            }

            // Check configuration of search result type
            var isSaleClearance = searchViewModel.SearchType.IsSaleClearance() && ClientSession.Current.Country.CountryCode == "gb";
            var isSuit = this.searchItem?.SetItems?.Count > 0;
            var isFavoritesIcon = !isSBC && !isSaleClearance && !isSuit;

            // The icon is only touched when a favourites feature is active; otherwise the icon set
            // in LoadItem stays.
            if (_featureService.IsAnyFavouritesFeatureActive())
            {
                itemImageView?.SetFavouritesImageIcon(isFavoritesIcon, selectedSearchItem);
            }

            // The summary and the spoken description are both refreshed; the description reads the
            // text views, so it must come after UpdateProductSummary.
            UpdateProductSummary(selectedSearchItem, selectedItemPosition);
            _analytics.SendEventToFirebase("PLP", "plp_colour_option", selectedSearchItem.Colour);
            SetAccessibilityDescription();
        }

        private void UpdateProductSummary(SearchItem selectedSearchItem, int selectedItemPosition)
        {
            itemTitle.Text = selectedSearchItem.Name ?? string.Empty;
            SetItemPriceText(selectedItemPosition);
            UpdateRating(selectedSearchItem.Ratings?.AverageOverallRating);
        }

        /// <summary>
        /// Called when the image carousel changes page. The swatch marker moves first, then the
        /// cell's texts follow the same index.
        /// </summary>
        public void SetSwatchIndicator(int position)
        {
            itemSwatches.SetIndicator(position);
            UpdateUiAfterImageSwipe(position);
        }

        /// <summary>
        /// Uses the same index rule as the swatches: 0 or below is the base item, and n is
        /// Colours[n - 1]. A position past the list or a null Colours list throws, because indexing
        /// happens without a check.
        /// </summary>
        public SearchItem GetSearchItem(int position)
        {
            if (position <= 0)
                return searchItem;
            return searchItem.Colours[position - 1];
        }

        /// <summary>
        /// Example: "4.5" sets the stars to 4.5 and the description to the translated "Rating" plus
        /// " 4.5". Text that does not parse leaves the stars at 0 but still shows the view. A blank
        /// value makes the view Invisible, which keeps its space so the layout does not shift.
        /// </summary>
        private void UpdateRating(string averageOverallRating)
        {
            if (!string.IsNullOrWhiteSpace(averageOverallRating))
            {
                decimal decimalRating;

                decimal.TryParse(averageOverallRating, out decimalRating);

                _ratingView.Rating = decimalRating;
                _ratingView.Visibility = ViewStates.Visible;
                _ratingView.ContentDescription = "Rating".Translate() + " " + averageOverallRating;
            }
            else
            {
                _ratingView.Visibility = ViewStates.Invisible;
            }
        }

        private void OnClick(object sender, EventArgs e)
        {
            SelectItem();
        }

        public void SelectItem()
        {
            // Passes the current colour index so the view model opens the colour that is shown;
            // nothing happens before a successful LoadItem.
            if (searchItem != null)
                searchViewModel.SelectItem(searchItem, selectedItemPosition, false);
        }

        private void SetupRatingsUIView()
        {
            // The height 50 is in raw pixels, not dips, so its size on screen changes with the
            // screen density.
            RelativeLayout.LayoutParams ratingParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, 50);
            ratingParams.AddRule(LayoutRules.Below, itemPrice.Id);
            ratingParams.AddRule(LayoutRules.AlignParentStart);
            _ratingView.LayoutParameters = ratingParams;
        }

        public void FavouritesIcon_Click(object sender, EventArgs e)
        {
            // The favourite goes to the swiped colour if there is one, otherwise to the base item;
            // the icon is then always shown for that item.
            var item = this.selectedSearchItem ?? this.searchItem;
            searchViewModel.FavouriteTapped(item);
            itemImageView?.SetFavouritesImageIcon(true, item);

        }

        private void SetItemPriceText(int position)
        {
            // Nothing changes when the index gives no item, so the last price text stays.
            var priceItem = GetSearchItem(position);

            if (priceItem == null)
            {
                return;
            }

            // SBC cells show only "From" and the minimum price of the selected or base item,
            // skipping the discount layout entirely.
            if (isSBC)
            {
                var item = this.selectedSearchItem ?? this.searchItem;
                itemPrice.Text = $"From {ClientSession.Current?.ContentConfig?.Currency?.FormattedPrice(item?.MinPrice ?? "N/A")}";
                return;
            }
            // Full-price items drop the original price line and go back to the standard parameters
            // below the title.
            if (!priceItem.IsDiscount)
            {
                itemPrice.LayoutParameters = this.StdItemPriceLayoutParams;
                originalPrice.Visibility = ViewStates.Gone;
                itemPrice.SetTextColor(Color.ParseColor("#000000"));
                itemPrice.Text = ClientSession.Current.ContentConfig.Currency.FormattedPrice(priceItem.Price, priceItem.MinPrice, priceItem.Price) ?? string.Empty;
                originalPrice.Text = "";
            }
            else
            {
                // Discounted items put the struck-through "Was" price below the title and the
                // current price below it. Reading ItemPriceLayoutParams also assigns it to
                // itemPrice the first time.
                itemPrice.LayoutParameters = this.ItemPriceLayoutParams;
                originalPrice.LayoutParameters = this.WasPriceLayoutParams;

                // Branded markdown items get a "Now" prefix, a colour from resources, and a larger
                // 14sp original price; other discounts show the current price in red.
                if (searchViewModel.IsBrandedMarkdownItem(priceItem))
                {
                    itemPrice.Text = PrefixHelper.AddPrefix("Now".Translate(), ClientSession.Current.ContentConfig.Currency.FormattedPrice(priceItem.Price));
                    itemPrice.SetTextColor(new Color(ContextCompat.GetColor(context, Resource.Color.color_plp_branded_markdown)));
                    originalPrice.SetTextSize(ComplexUnitType.Sp, 14);
                }
                else
                {
                    itemPrice.Text = ClientSession.Current.ContentConfig.Currency.FormattedPrice(priceItem.Price);
                    itemPrice.SetTextColor(Color.Red);
                }

                originalPrice.Visibility = ViewStates.Visible;
                // The "Was" label appears only when WasPrice is non-empty, but the line stays
                // visible and struck through even when its text is empty.
                originalPrice.Text = string.IsNullOrEmpty(priceItem.WasPrice) ? string.Empty : "Was".Translate() + " " + priceItem.WasPrice;
                originalPrice.PaintFlags = PaintFlags.StrikeThruText;
                originalPrice.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            }
        }
    }
}
