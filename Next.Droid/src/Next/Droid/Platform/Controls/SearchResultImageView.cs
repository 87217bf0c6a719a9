/*
 * Shows one product search result as a swipeable image pager, with badge overlays, an optional
 * favourites heart and a discount banner, at a fixed width-to-height ratio. Construction builds
 * the pager first and the heart second, because the heart and every overlay placed by default are
 * positioned by rules that reference the pager's generated Id. A LoadItem overload has to run
 * after the view is attached to its parent result view. It feeds a reused or new pager adapter,
 * removes the previous item's badges and lays out fresh ones. Swiping reports the page back to the
 * parent view, with the index mirrored for right-to-left languages, and shows or hides the
 * discount banner for the swatch now in view.
 */
namespace Next.Droid.Platform.Controls
{
    using System;
    using System.Linq;
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using AndroidX.ViewPager.Widget;
    using Bumptech.Glide;
    using Microsoft.Extensions.DependencyInjection;
    using Next.Droid.Adapters.SearchResults;
    using TelmeZo.Models;
    using TelmeZo.ViewModels;

    using AlmeTix.Android.Providers.SupportProviders;
    using AlmeTix.Shared.Enumerations;
    using AlmeTix.Shared.Extensions;
    using AlmeTix.Shared.Models;
    using AlmeTix.Shared.Models.International;
    using AlmeTix.Shared.Services.Interfaces;
    using Orientation = AlmeTix.Shared.Enumerations.Orientation;

    /// <summary>
    /// The search result image view.
    /// </summary>
    public class SearchResultImageView : RelativeLayout
    {
        /// <summary>
        /// The international service.
        /// </summary>
        private readonly IInternationalService _internationalService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IInternationalService>();

        /// <summary>
        /// The pixel dip converter provider.
        /// </summary>
        private readonly IPixelDipConverterProvider _pixelDipConverterProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();

        /// <summary>
        /// The feature service.
        /// </summary>
        private readonly IFeatureService _featureService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IFeatureService>();

        /// <summary>
        /// The _context.
        /// </summary>
        private Context _context;

        /// <summary>
        /// The _image pager.
        /// </summary>
        private ResizableViewPager _imagePager;

        /// <summary>
        /// The _petite icon overlay image.
        /// </summary>
        private ImageView _petiteIconOverlayImage;

        /// <summary>
        /// The _tall icon overlay image.
        /// </summary>
        private ImageView _tallIconOverlayImage;

        /// <summary>
        /// The _plus icon overlay image.
        /// </summary>
        private ImageView _plusIconOverlayImage;

        /// <summary>
        /// The _new in icon overlay image.
        /// </summary>
        private ImageView _newInIconOverlayImage;

        /// <summary>
        /// The _further reductions overlay image.
        /// </summary>
        private ImageView _furtherReductionsOverlayImage;

        /// <summary>
        /// The _dynamic overlay image view.
        /// </summary>
        private ImageView _dynamicOverlayImage;

        /// <summary>
        /// The _favourites image view.
        /// </summary>
        private ImageView _favouritesImageView;

        /// <summary>
        /// The _search position.
        /// </summary>
        private TextViewWithCustomFont _searchPositionOverlay;

        /// <summary>
        /// The _parent search result view.
        /// </summary>
        private SearchResultView _parentSearchResultView;

        /// <summary>
        /// The _image orientation.
        /// </summary>
        private Orientation _imageOrientation;

        /// <summary>
        /// The load swatch callback.
        /// </summary>
        public Action LoadSwatchCallback;

        /// <summary>
        /// The is sbc.
        /// </summary>
        public bool IsSBC;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchResultImageView"/> class.
        /// </summary>
        /// <param name="javaReference">
        /// The java reference.
        /// </param>
        /// <param name="transfer">
        /// The transfer.
        /// </param>
        protected SearchResultImageView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchResultImageView"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        public SearchResultImageView(Context context)
            : base(context)
        {
            // This constructor gives portrait orientation and leaves IsSBC at its default of
            // false.
            this.Initialize(context);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchResultImageView"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="imageOrientation"></param>
        public SearchResultImageView(
            Context context,
            Orientation imageOrientation = Orientation.Portrait,
            bool isSBC = false)
            : base(context)
        {
            // IsSBC has to be assigned before Initialize, because SetupImagePager passes it to the
            // pager's constructor. Setting the field afterwards would still change OnMeasure and
            // any new adapter, but not the pager already built.
            IsSBC = isSBC;
            this.Initialize(context, imageOrientation);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchResultImageView"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="attrs">
        /// The attrs.
        /// </param>
        public SearchResultImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Views inflated from layout XML get portrait orientation and IsSBC false, because the
            // attribute set is not read for either here.
            this.Initialize(context);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchResultImageView"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="attrs">
        /// The attrs.
        /// </param>
        /// <param name="defStyle">
        /// The def style.
        /// </param>
        public SearchResultImageView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            // Same result as the attribute-set constructor: portrait orientation, not SBC.
            this.Initialize(context);
        }

        /// <summary>
        /// The initialize.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="imageOrientation">
        /// The imageOrientation is what side the item image will be displayed on.
        /// </param>
        private void Initialize(Context context, Orientation imageOrientation = Orientation.Portrait)
        {
            // SetupImagePager, LayoutOverlay and the position text all use this stored context to
            // create their child views.
            this._context = context;
            // Orientation is fixed from here on. It chooses the pager's layout and the
            // width-to-height ratio used in OnMeasure.
            this._imageOrientation = imageOrientation;

#pragma warning disable CS0618
            this.SetBackgroundColor(Color.ParseColor("#F3F3F3"));
#pragma warning restore CS0618
            // The pager must exist before the favourites icon, because the icon's layout rules
            // reference the pager's Id.
            this.SetupImagePager();

            // When no favourites feature is active the heart is never created and
            // _favouritesImageView stays null. SetFavouritesImageIcon returns early in that case
            // before it touches the field.
            if (this._featureService.IsAnyFavouritesFeatureActive())
            {
                this.SetupFavouritesIcon();
            }
        }

        /// <summary>
        /// The setup favourites icon.
        /// </summary>
        private void SetupFavouritesIcon()
        {
            // The heart is marked important for accessibility so it stays reachable, whereas the
            // pager hides its descendants from accessibility.
            this._favouritesImageView = new ImageView(base.Context) { ImportantForAccessibility = ImportantForAccessibility.Yes };
            // The 25 is in raw pixels, not dips. The padding grows the view's bounds, and so its
            // clickable area, around the heart drawable.
            this._favouritesImageView.SetPadding(25, 25, 25, 25);
            // Unsubscribing before subscribing keeps exactly one handler attached, so a click is
            // never forwarded to the parent twice.
            this._favouritesImageView.Click -= this.FavouritesIcon_Click;
            this._favouritesImageView.Click += this.FavouritesIcon_Click;
#pragma warning disable CS0618
            // The heart starts as the outline drawable; SetFavouritesImageIcon swaps in the solid
            // one when the item is a favourite.
            this._favouritesImageView.SetImageResource(Resource.Drawable.ic_heart);
            var heartIconLayoutParameters = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            // The heart sits on the pager's bottom edge, on the right for left-to-right languages
            // and on the left for right-to-left ones. That is the opposite side from where
            // LayoutOverlay places badges by default.
            heartIconLayoutParameters.AddRule(LayoutRules.AlignBottom, this._imagePager.Id);
            heartIconLayoutParameters.AddRule(ClientSession.Current.Country.SelectedLanguage.IsRightToLeft ? LayoutRules.AlignLeft : LayoutRules.AlignRight, this._imagePager.Id);
            this._favouritesImageView.LayoutParameters = heartIconLayoutParameters;
#pragma warning restore CS0618
            base.AddView(this._favouritesImageView);
        }

        /// <summary>
        /// The setup image pager.
        /// </summary>
        private void SetupImagePager()
        {
            // GenerateViewId gives the pager a unique Id that sibling RelativeLayout rules can
            // align to. OffscreenPageLimit 1 keeps one page built on each side of the current
            // page. The descendants are hidden from accessibility.
            this._imagePager = new ResizableViewPager(this._context, this._imageOrientation, this.IsSBC) { ImportantForAccessibility = ImportantForAccessibility.NoHideDescendants, Id = GenerateViewId(), OffscreenPageLimit = 1, Tag = "Colourways", LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent) };
            // Every page change goes to ImageSwiped, which updates the parent's swatch indicator
            // and the discount banner.
            this._imagePager.PageSelected += this.ImageSwiped;

            // Clipping to children and padding keeps swiped images from drawing outside the
            // pager's bounds.
            this._imagePager.SetClipChildren(true);
            this._imagePager.SetClipToPadding(true);
            // ClipToOutline exists from API 21. On API 18 to 20, OnMeasure sets ClipBounds on this
            // view instead.
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                this._imagePager.ClipToOutline = true;
            }

            // Index 0 makes the pager the first child, so every overlay added later is drawn on
            // top of it.
            this.AddView(this._imagePager, 0);
        }

        /// <summary>
        /// The load item.
        /// </summary>
        /// <param name="searchItem">
        /// The search item.
        /// </param>
        public void LoadItem(SearchItem searchItem)
        {
            // This needs a SearchResultView parent. With no parent the method does nothing, and a
            // parent of any other type fails the cast. The stored parent is later used by clicks,
            // swipes and the adapter.
            this._parentSearchResultView = (SearchResultView)this?.Parent;
            if (this._parentSearchResultView != null)
            {
                SearchResultImagePagerAdapter searchResultImagePagerAdapter;

                // An adapter already on the pager is reused and reloaded. Otherwise a new one is
                // created with this view's IsSBC setting.
                if (this._imagePager?.Adapter != null)
                {
                    searchResultImagePagerAdapter = (SearchResultImagePagerAdapter)this._imagePager.Adapter;
                }
                else
                {
                    searchResultImagePagerAdapter = new SearchResultImagePagerAdapter(IsSBC);
                }

                if (searchResultImagePagerAdapter != null)
                {
                    // The callback is copied to the adapter on every load. A LoadSwatchCallback
                    // assigned after loading only reaches the adapter on the next LoadItem call.
                    searchResultImagePagerAdapter.loadSwatchCallback = LoadSwatchCallback;
                    searchResultImagePagerAdapter.LoadItem(this._parentSearchResultView, searchItem);
                    // Assigning the adapter again, even the same instance, makes the ViewPager
                    // tear down and rebuild its pages for the new item.
                    this._imagePager.Adapter = searchResultImagePagerAdapter;
                }

                // Each badge from the previous item is removed and its field set to null.
                // LayoutOverlay only builds a new view when the field it is given is null, so
                // without this step stale badges would stay on screen.
                if (this._newInIconOverlayImage != null)
                {
                    this.RemoveView(this._newInIconOverlayImage);
                    this._newInIconOverlayImage = null;
                }

                if (this._petiteIconOverlayImage != null)
                {
                    this.RemoveView(this._petiteIconOverlayImage);
                    this._petiteIconOverlayImage = null;
                }

                if (this._tallIconOverlayImage != null)
                {
                    this.RemoveView(this._tallIconOverlayImage);
                    this._tallIconOverlayImage = null;
                }

                if (this._plusIconOverlayImage != null)
                {
                    this.RemoveView(this._plusIconOverlayImage);
                    this._plusIconOverlayImage = null;
                }

                if (this._furtherReductionsOverlayImage != null)
                {
                    this.RemoveView(this._furtherReductionsOverlayImage);
                    this._furtherReductionsOverlayImage = null;
                }

                // A flag counts as set when the new-in or further-reductions text equals "true" in
                // any letter case, and when a petite, tall or plus item number is not blank. For
                // example, NewIn "True", FurtherReductions "false" and a petite number produce the
                // new-in and petite badges.
                this.DoImageOverlays(
                    !string.IsNullOrWhiteSpace(searchItem?.NewIn) && searchItem.NewIn.ToLower() == "true",
                    !string.IsNullOrWhiteSpace(searchItem?.PetiteItemNumber),
                    !string.IsNullOrWhiteSpace(searchItem?.TallItemNumber),
                    !string.IsNullOrWhiteSpace(searchItem?.PlusItemNumber),
                    !string.IsNullOrWhiteSpace(searchItem?.FurtherReductions) && searchItem?.FurtherReductions.ToLower() == "true",
                    searchType: searchItem.SearchType);
                // For right-to-left languages the pager is moved to index Count, which ViewPager
                // clamps to the last page, without animation. ImageSwiped maps that last page to
                // swatch 0, so the first swatch in reading order is shown first.
                if (ClientSession.Current?.Country?.SelectedLanguage?.IsRightToLeft == true)
                {
                    this._imagePager.SetCurrentItem(searchResultImagePagerAdapter.Count, false);
                }
            }
        }

        /// <summary>
        /// The load item.
        /// </summary>
        /// <param name="searchViewModel">
        /// The search view model.
        /// </param>
        /// <param name="searchPos">
        /// The search pos.
        /// </param>
        public void LoadItem(SearchViewModel searchViewModel, int searchPos)
        {
            // The parent requirement matches the other overload, but here the item is looked up in
            // the view model's grouped results instead of being passed in.
            this._parentSearchResultView = (SearchResultView)this?.Parent;
            if (this._parentSearchResultView != null)
            {
                // Results are held in groups whose size comes from a resource integer. Non-SBC
                // views take group floor(searchPos / size); SBC views always take the group given
                // by the promoted resource value. ElementAtOrDefault returns null for an
                // out-of-range index instead of throwing.
                var currentSearchPaginationModel = IsSBC
                    ? searchViewModel?.SearchResults?.ElementAtOrDefault(this.Resources.GetInteger(Resource.Integer.promoted_search_results_group_type))
                    : searchViewModel?.SearchResults?.ElementAtOrDefault((int)Math.Floor(searchPos / (double)this.Resources.GetInteger(Resource.Integer.regular_search_results_group_type)));
                var groupIndex = IsSBC ? this.Resources.GetInteger(Resource.Integer.promoted_search_results_group_type) : (int)Math.Floor(searchPos / (double)this.Resources.GetInteger(Resource.Integer.regular_search_results_group_type));
                // With a group size of 20 and searchPos 45, the group index is 2 and indexInGroup
                // is 45 - 2 * 20 = 5. The SBC case subtracts the promoted group index times the
                // regular size in the same way.
                var indexInGroup = searchPos - (groupIndex * this.Resources.GetInteger(Resource.Integer.regular_search_results_group_type));
                // A missing group or item leaves currentSearchItem null. All badges then stay off,
                // and DoImageOverlays gets the default search type.
                var currentSearchItem = currentSearchPaginationModel?.items?.ElementAtOrDefault(indexInGroup);
                SearchResultImagePagerAdapter searchResultImagePagerAdapter;

                if (this._imagePager?.Adapter != null)
                {
                    searchResultImagePagerAdapter = (SearchResultImagePagerAdapter)this._imagePager.Adapter;
                }
                else
                {
                    searchResultImagePagerAdapter = new SearchResultImagePagerAdapter(IsSBC);
                }

                if (searchResultImagePagerAdapter != null)
                {
                    searchResultImagePagerAdapter.loadSwatchCallback = LoadSwatchCallback;
                    // The adapter receives the whole view model and position, not the item found
                    // above.
                    searchResultImagePagerAdapter.LoadItem(this._parentSearchResultView, searchViewModel, searchPos);
                    this._imagePager.Adapter = searchResultImagePagerAdapter;
                }

                if (this._newInIconOverlayImage != null)
                {
                    this.RemoveView(this._newInIconOverlayImage);
                    this._newInIconOverlayImage = null;
                }

                if (this._petiteIconOverlayImage != null)
                {
                    this.RemoveView(this._petiteIconOverlayImage);
                    this._petiteIconOverlayImage = null;
                }

                if (this._tallIconOverlayImage != null)
                {
                    this.RemoveView(this._tallIconOverlayImage);
                    this._tallIconOverlayImage = null;
                }

                if (this._plusIconOverlayImage != null)
                {
                    this.RemoveView(this._plusIconOverlayImage);
                    this._plusIconOverlayImage = null;
                }

                if (this._furtherReductionsOverlayImage != null)
                {
                    this.RemoveView(this._furtherReductionsOverlayImage);
                    this._furtherReductionsOverlayImage = null;
                }

                // Unlike the other overload, this one also clears the discount banner, so the next
                // discount item builds a fresh banner view.
                if (this._dynamicOverlayImage != null)
                {
                    this.RemoveView(this._dynamicOverlayImage);
                    this._dynamicOverlayImage = null;
                }

                // string.Equals with OrdinalIgnoreCase matches "true" in any letter case without
                // making a lowered copy of the string.
                this.DoImageOverlays(
                    !string.IsNullOrWhiteSpace(currentSearchItem?.NewIn) && string.Equals(currentSearchItem.NewIn, "true", StringComparison.OrdinalIgnoreCase),
                    !string.IsNullOrWhiteSpace(currentSearchItem?.PetiteItemNumber),
                    !string.IsNullOrWhiteSpace(currentSearchItem?.TallItemNumber),
                    !string.IsNullOrWhiteSpace(currentSearchItem?.PlusItemNumber),
                    !string.IsNullOrWhiteSpace(currentSearchItem?.FurtherReductions) && string.Equals(currentSearchItem.FurtherReductions, "true", StringComparison.OrdinalIgnoreCase),
                    searchType: currentSearchItem?.SearchType ?? default);
                if (ClientSession.Current?.Country?.SelectedLanguage?.IsRightToLeft == true)
                {
                    this._imagePager.SetCurrentItem(searchResultImagePagerAdapter.Count, false);
                }

                // Discount items get a banner: a downloaded image when the app config is
                // international, otherwise the built-in offer flag. Later swipes update the banner
                // through ImageSwiped.
                if (currentSearchItem?.IsDiscount == true)
                {
                    if (ClientSession.Current.AppConfig.IsInternational)
                    {
                        this.AddDiscountBanner();
                    }
                    else
                    {
                        this.AddBrandedMarkdownBanner();
                    }
                }
            }
        }

        /// <summary>
        /// The favourites icon_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void FavouritesIcon_Click(object sender, EventArgs e)
        {
            // Clicks are forwarded to the parent stored by LoadItem. Before any LoadItem call that
            // field is null, so the click is ignored.
            this._parentSearchResultView?.FavouritesIcon_Click(sender, e);
        }

        /// <summary>
        /// The favourites image icon.
        /// </summary>
        /// <param name="favouritesItem">
        /// The favourites item.
        /// </param>
        public void SetFavouritesImageIcon(bool show, SearchItem favouritesItem)
        {
            // The heart is hidden when the caller asks, or when no favourites feature is active.
            // In the second case the heart may never have been created, which is why the null
            // check is needed.
            if (!show || !this._featureService.IsAnyFavouritesFeatureActive())
            {
                if (this._favouritesImageView != null)
                {
                    this._favouritesImageView.Visibility = ViewStates.Gone;
                }

                return;
            }

            try
            {
                int favImageResourceId;
                // The Tag string tracks the chosen drawable: "IsFavourite" with the solid heart,
                // "IsNotFavourite" with the outline.
                if (favouritesItem.IsFavourite)
                {
                    favImageResourceId = Resource.Drawable.ic_heartsolid;
                    this._favouritesImageView.Tag = "IsFavourite";
                }
                else
                {
                    favImageResourceId = Resource.Drawable.ic_heart;
                    this._favouritesImageView.Tag = "IsNotFavourite";
                }
#pragma warning disable CS0618
                this._favouritesImageView.SetImageResource(favImageResourceId);
#pragma warning restore CS0618

                // Personalised items keep the heart hidden, even though its drawable and Tag were
                // updated above.
                if (favouritesItem?.IsPersonalised != true)
                {
                    this._favouritesImageView.Visibility = ViewStates.Visible;
                }
                else
                {
                    this._favouritesImageView.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The do image overlays.
        /// </summary>
        /// <param name="newIn">
        /// The new in.
        /// </param>
        /// <param name="petiteIcon">
        /// The petite icon.
        /// </param>
        /// <param name="tallIcon">
        /// The tall icon.
        /// </param>
        /// <param name="plusIcon">
        /// The plus icon.
        /// </param>
        /// <param name="furtherReductions">
        /// The further reductions.
        /// </param>
        /// <param name="searchPos">
        /// The search position.
        /// </param>
        private void DoImageOverlays(bool newIn, bool petiteIcon, bool tallIcon, bool plusIcon, bool furtherReductions, string searchPos = default, SearchType searchType = default)
        {
            // The new-in badge is skipped for editorial searches. It is also skipped when the
            // further-reductions badge shows, because both are pinned to the same top-left corner.
            if (newIn && !furtherReductions && searchType != SearchType.ERecEditorial)
            {
                // Passing an update action replaces LayoutOverlay's default bottom alignment, so
                // this badge is pinned to this view's top-left instead.
                this.LayoutOverlay(ref this._newInIconOverlayImage, () => 0, 40, layoutParams =>
                {
                    layoutParams.AddRule(LayoutRules.AlignParentTop);
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                }, "", Resource.Drawable.seen_in_icon);
            }

            if (petiteIcon)
            {
                // Petite, tall and plus badges all align to the same bottom corner of the pager
                // and are separated by left and top padding. Petite gets 5 dips plus 22 for each
                // of tall and plus present. With all three badges, petite is padded 49 dips, tall
                // 27 and plus 0.
                this.LayoutOverlay(ref this._petiteIconOverlayImage, () =>
                {
                    var padding = 5;

                    if (tallIcon)
                    {
                        padding += 22;
                    }

                    if (plusIcon)
                    {
                        padding += 22;
                    }

                    return padding;
                }, 18, imageUrl: "", drawable: Resource.Drawable.PetitePrice3);
            }

            if (tallIcon)
            {
                // Tall gets 5 dips of padding, or 27 when a plus badge also shows, which places it
                // between plus and petite.
                this.LayoutOverlay(ref this._tallIconOverlayImage, () =>
                {
                    var padding = 5;
                    if (plusIcon)
                    {
                        padding += 22;
                    }

                    return padding;
                }, 18, imageUrl: "", drawable: Resource.Drawable.TallPrice3);
            }

            if (plusIcon)
            {
                // A padding of 0 makes LayoutOverlay set no padding, so the plus badge sits right
                // at the pager's corner.
                this.LayoutOverlay(ref this._plusIconOverlayImage, () => 0, 18, imageUrl: "", drawable: Resource.Drawable.PlusPrice3);
            }

            if (furtherReductions)
            {
                // Further reductions uses the same top-left rules as new-in, and when both flags
                // are set only this badge is shown.
                this.LayoutOverlay(ref this._furtherReductionsOverlayImage, () => 0, 88, layoutParams =>
                {
                    layoutParams.AddRule(LayoutRules.AlignParentTop);
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                }, "", Resource.Drawable.reduced_to_clear);
            }

            // The position text view is created once, after which only its text changes. A blank
            // value leaves any earlier text as it was.
            if (!string.IsNullOrWhiteSpace(searchPos))
            {
                if (this._searchPositionOverlay == null)
                {
                    this._searchPositionOverlay = new TextViewWithCustomFont(this._context);
                    this._searchPositionOverlay.SetCustomFont("Fonts/AzoSans-Regular.otf");
                    // The size is given in dips, so the 80 scales with screen density.
                    this._searchPositionOverlay.SetTextSize(ComplexUnitType.Dip, 80f);
                    this._searchPositionOverlay.SetTextColor(Color.ParseColor("#CCFFFFFF"));
                    this._searchPositionOverlay.SetShadowLayer(2f, 6f, 6f, Color.ParseColor("#66000000"));

                    var searchPositionLayoutParameter = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
                    // The 5-dip left margin is converted to pixels because LayoutParams margins
                    // are in pixels.
                    searchPositionLayoutParameter.SetMargins(this._pixelDipConverterProvider.GetPixelFromDips(5f), 0, 0, 0);
                    // The position text is aligned to the pager's bottom-left whatever the
                    // language, unlike the badges LayoutOverlay places by default.
                    searchPositionLayoutParameter.AddRule(LayoutRules.AlignBottom, this._imagePager.Id);
                    searchPositionLayoutParameter.AddRule(LayoutRules.AlignLeft, this._imagePager.Id);
                    this._searchPositionOverlay.LayoutParameters = searchPositionLayoutParameter;
                    this.AddView(this._searchPositionOverlay);
                }

                this._searchPositionOverlay.Text = searchPos;
            }
        }

        /// <summary>
        /// The layout overlay.
        /// </summary>
        /// <param name="overlay">
        /// The overlay.
        /// </param>
        /// <param name="getPadding">
        /// The get padding.
        /// </param>
        /// <param name="overlaySize">
        /// The overlay size.
        /// </param>
        /// <param name="updateParamsAction">
        /// The update params action.
        /// </param>
        /// <param name="imageUrl">
        /// The image url.
        /// </param>
        /// <param name="drawable">
        /// The drawable.
        /// </param>
        /// <param name="useOfferFlagIcon">
        /// The use offer flag icon.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int LayoutOverlay(
            ref ImageView overlay,
            Func<int> getPadding,
            int overlaySize,
            Action<LayoutParams> updateParamsAction = default,
            string imageUrl = "",
            int drawable = default,
            bool useOfferFlagIcon = default)
        {
            LayoutParams layoutParams = null;

            // A new ImageView is created only when the field passed by ref is null. The new view
            // is written back through the ref into the caller's field.
            if (overlay == null)
            {
                overlay = new ImageView(this._context);
                // A drawable id takes priority over the offer flag, and the offer flag takes
                // priority over loading imageUrl. The first two use WrapContent, while the URL
                // image gets an overlaySize-pixel square.
                if (drawable != default)
                {
                    overlay.SetImageResource(drawable);
                    layoutParams = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
                }
                else if (useOfferFlagIcon)
                {
                    overlay.SetImageResource(Resource.Drawable.offer_flag_rtl);
                    layoutParams = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
                }
                else
                {
                    overlay.SetScaleType(ImageView.ScaleType.FitStart);
                    // Glide loads the URL into the view asynchronously, tied to the current
                    // activity. FitStart keeps the image aligned to the start of its square.
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(imageUrl).Into(overlay);
                    layoutParams = new LayoutParams(overlaySize, overlaySize);
                }

                // Overlays are added after the pager, so they draw above it.
                this.AddView(overlay);
            }

            // The padding is in dips and takes one of two forms. Drawable or offer-flag overlays
            // get it as left and top padding. URL images get it as bottom padding, with 5 dips on
            // each side. A value of zero applies no padding at all.
            var padding = getPadding.Invoke();
            // The branded markdown banner passes -4 together with the offer flag, so it takes this
            // branch with left and top padding of -4 dips.
            if (padding != default && (drawable != default || useOfferFlagIcon))
            {
                overlay.SetPadding(
                    this._pixelDipConverterProvider.GetPixelFromDips((float)padding),
                    this._pixelDipConverterProvider.GetPixelFromDips((float)padding),
                    0,
                    0);
            }
            else if (padding != default)
            {
                overlay.SetPadding(
                    this._pixelDipConverterProvider.GetPixelFromDips(5),
                    0,
                    this._pixelDipConverterProvider.GetPixelFromDips(5),
                    this._pixelDipConverterProvider.GetPixelFromDips((float)padding));
            }

            overlay.LayoutParameters = layoutParams;

            // A caller's action replaces the default rules entirely. Without one, the overlay
            // aligns to the pager's bottom and to its left edge, or its right edge for
            // right-to-left languages.
            if (updateParamsAction != default)
            {
                updateParamsAction.Invoke(layoutParams);
            }
            else
            {
                layoutParams.AddRule(LayoutRules.AlignBottom, this._imagePager.Id);
                layoutParams.AddRule(ClientSession.Current.Country.SelectedLanguage.IsRightToLeft ? LayoutRules.AlignRight : LayoutRules.AlignLeft, this._imagePager.Id);
            }

            // Returns the padding in dips as computed, not converted to pixels.
            return padding;
        }

        /// <summary>
        /// The on measure.
        /// </summary>
        /// <param name="widthMeasureSpec">
        /// The width measure spec.
        /// </param>
        /// <param name="heightMeasureSpec">
        /// The height measure spec.
        /// </param>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The base pass runs first so the children are measured; this view's own size is then
            // overridden below.
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            var widthSize = MeasureSpec.GetSize(widthMeasureSpec);
            var heightSize = MeasureSpec.GetSize(heightMeasureSpec);
            // Landscape uses 6 wide by 4 high, portrait 4 wide by 6 high, and the offered height
            // is ignored. With a width of 400, portrait gives 400 * 6 / 4 = 600, and landscape
            // gives 1600 / 6 = 266 after integer division.
            var imageOrientationWidthMultiplier = this._imageOrientation == Orientation.Landscape ? 6 : 4;
            var imageOrientationHeightMultiplier = this._imageOrientation == Orientation.Landscape ? 4 : 6;

            if (IsSBC)
            {
                // SBC views are half as tall as they are wide: a width of 400 gives a height of
                // 200.
                heightSize = widthSize / 2;
            }
            else
            {
                // Change height to give a 4:6 or 6:4 ratio
                heightSize = widthSize * imageOrientationHeightMultiplier / imageOrientationWidthMultiplier;
                // ClipBounds exists from API 18. From API 21 the pager's ClipToOutline, set in
                // SetupImagePager, does the clipping instead.
                if ((int)Build.VERSION.SdkInt >= 18 && (int)Build.VERSION.SdkInt < 21)
                {
                    this.ClipBounds = new Rect(0, 0, widthSize, heightSize);
                }
            }

            // Only this view's dimensions are replaced here; the children keep the sizes from the
            // base pass.
            base.SetMeasuredDimension(widthSize, heightSize);
        }

        /// <summary>
        /// The image swiped.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ImageSwiped(object sender, ViewPager.PageSelectedEventArgs e)
        {
            // Pager positions run backwards for right-to-left languages. With 4 pages, position 0
            // maps to swatch 3 and position 3 to swatch 0, which matches LoadItem starting on the
            // last page.
            var currentPosition = e.Position;
            if (ClientSession.Current.Country.SelectedLanguage.IsRightToLeft)
            {
                currentPosition = this._imagePager.Adapter.Count - e.Position - 1;
            }

            // The parent updates its swatch indicator and supplies the item for that swatch. If it
            // has no item, the banner is left as it is.
            this._parentSearchResultView?.SetSwatchIndicator(currentPosition);
            var searchItem = this._parentSearchResultView?.GetSearchItem(currentPosition);
            if (searchItem == null)
            {
                return;
            }

            // A discount swatch shows the banner, or re-shows it. A non-discount swatch removes
            // the banner view but keeps it in _dynamicOverlayImage, so a later discount swatch
            // re-adds that same view.
            if (searchItem.IsDiscount)
            {
                if (this._internationalService.IsInternational)
                {
                    this.AddDiscountBanner();
                }
                else
                {
                    this.AddBrandedMarkdownBanner();
                }
            }
            else
            {
                this.RemoveView(this._dynamicOverlayImage);
            }
        }

        /// <summary>
        /// The add special event banner.
        /// </summary>
        private void AddDiscountBanner()
        {
            // An existing banner is removed and added again, which moves it to the end of the
            // child list so it draws above the other children. This works whether or not
            // ImageSwiped had already detached it.
            if (this._dynamicOverlayImage != null)
            {
                this.RemoveView(this._dynamicOverlayImage);
                this.AddView(this._dynamicOverlayImage);
                return;
            }

            var saleOverlayUrl = string.Empty;

            // The sale image URL comes from the country's first language when the selected
            // language matches it, and from the second language otherwise.
            var defaultLanguage = ClientSession.Current?.Country?.Languages?.FirstOrDefault()?.LanguageCode.ToString();
            if (defaultLanguage == ClientSession.Current?.Country?.SelectedLanguage?.LanguageCode)
            {
                saleOverlayUrl = ClientSession.Current?.Country?.Languages?.FirstOrDefault()?.SaleOverlayUrl;
            }
            else
            {
                saleOverlayUrl = ClientSession.Current?.Country?.Languages[1]?.SaleOverlayUrl;
            }

            // The banner is a downloaded image in a 175-pixel square at this view's top-left, with
            // no padding.
            LayoutOverlay(
                ref this._dynamicOverlayImage,
                getPadding: () => 0,
                overlaySize: 175,
                updateParamsAction: layoutParams =>
                {
                    layoutParams.AddRule(LayoutRules.AlignParentTop);
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                },
                imageUrl: saleOverlayUrl);
        }

        /// <summary>
        /// The add branded markdown banner.
        /// </summary>
        private void AddBrandedMarkdownBanner()
        {
            if (this._dynamicOverlayImage != null)
            {
                this.RemoveView(this._dynamicOverlayImage);
                this.AddView(this._dynamicOverlayImage);
                return;
            }

            // Because useOfferFlagIcon is checked before imageUrl, the built-in offer flag
            // drawable is used and no URL is loaded. The flag is pinned to the top-left.
            LayoutOverlay(
                overlay: ref this._dynamicOverlayImage,
                getPadding: () => -4,
                overlaySize: 88,
                updateParamsAction: layoutParams =>
                {
                    layoutParams.AddRule(LayoutRules.AlignParentTop);
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                },
                imageUrl: null,
                useOfferFlagIcon: true);
            // The content description gives the flag a spoken label, since it carries no text of
            // its own.
            this._dynamicOverlayImage.ContentDescription = "Special Event Image";
        }
    }
}
