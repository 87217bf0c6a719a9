/*
 * Builds a table of named control styles and lets callers read, add or replace entries in it by
 * string id. The constructor reads the platform and idiom from the device information service,
 * stores the font and colour providers, then calls every style builder once to fill the table.
 * SetStyle adds a new entry, or replaces an existing one only when asked to. GetStyle and
 * TryGetStyle look an entry up and check that it is of the requested type. Every read and write of
 * the table happens under one private lock, so calls from different threads do not interleave
 * inside the dictionary.
 */
using System;
using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Services;

namespace AlmeTix.Shared.Providers
{
    public partial class ControlStyleProvider : IControlStyleProvider
    {
        /// <summary>
        /// Read once from the device information service in the constructor and never reassigned
        /// afterwards. The field is protected, so derived classes can read it as well as this
        /// class.
        /// </summary>
        protected readonly PlatformType PlatformType;
        protected readonly IdiomType IdiomType;
        /// <summary>
        /// Guaranteed non-null by the constructor, which throws ArgumentNullException otherwise. It
        /// is assigned before the style table is built, so any builder method called from the table
        /// initializer that reads it sees it already set.
        /// </summary>
        protected readonly IFontProvider FontProvider;
        protected readonly IColourProvider ColourProvider;
        /// <summary>
        /// Maps a style id to its style. The ids are compared with the default string comparer, so
        /// lookups are case-sensitive: "titlelabel" does not find "TitleLabel". A null id makes the
        /// dictionary throw ArgumentNullException. The table is filled by the constructor, changed
        /// only by SetStyle, and always accessed while itemsLock is held.
        /// </summary>
        readonly IDictionary<string, ControlStyle> items;
        /// <summary>
        /// The private object that every access to items locks on. Because no outside code can
        /// reach it, no other code can hold this lock.
        /// </summary>
        readonly object itemsLock = new object();

        /// <summary>
        /// Throws ArgumentNullException if any of the three dependencies is null. Otherwise it
        /// builds the whole style table up front, so each builder method runs exactly once per
        /// provider instance, even for styles that are never requested. An exception thrown by any
        /// builder escapes the constructor, and no provider is created.
        /// </summary>
        public ControlStyleProvider(IDeviceInformationService deviceInformationService, IFontProvider fontProvider, IColourProvider colourProvider)
        {
            // The null check comes before the two property reads on the next lines. Without it, a
            // null service would fail with a NullReferenceException instead of an
            // ArgumentNullException that names the parameter.
            if (deviceInformationService == null) throw new ArgumentNullException(nameof(deviceInformationService));
            PlatformType = deviceInformationService.PlatformType;
            IdiomType = deviceInformationService.IdiomType;

            // The throw expression rejects a null provider in the same statement that stores it.
            // This keeps the field non-null for the builder calls that follow.
            FontProvider = fontProvider ?? throw new ArgumentNullException(nameof(fontProvider));
            ColourProvider = colourProvider ?? throw new ArgumentNullException(nameof(colourProvider));

            
            // Holding the lock here makes the table assignment follow the same rule as every other
            // access to items. Each builder is called inside this lock, in the order the entries
            // are listed.
            lock (itemsLock)
            {
                // The collection initializer calls Add for each pair, and Add throws
                // ArgumentException on a duplicate key. So each id in this list must be unique, or
                // construction fails. Most keys are string literals; one comes from a
                // ControlStyleIds constant. A few entries reuse one builder with a flag, such as
                // the selected and unselected sizing guide switch styles.
                items = new Dictionary<string, ControlStyle>
                {
                    {"ShoppingBagEmptyLabel", GetShoppingBagEmptyLabelControlStyle()},
                    {"TitleLabel", GetTitleLabelControlStyle()},
                    {"InfoLabel", GetInfoLabelControlStyle()},
                    
                    {"MyAccountLabel", GetAccountNameStyle()},

                    {"PriceHistoryPrice", GetPriceHistoryPriceLabelControlStyle()},
                    {"PriceHistoryDate", GetPriceHistoryDateLabelControlStyle()},
                    {"PriceHistoryDateHeader", GetPriceHistoryDateHeaderStyle()},
                    {"PriceHistoryPriceHeader", GetPriceHistoryPriceHeaderStyle()},

                    {"SocialHeader", GetSocialHeaderLabelControlStyle()},
                    {"WebViewTitleLabel", GetWebViewTitleLabelStyle()},
                    {"HomepageFooterTextLabel", GetHomepageFooterTextLabelStyle()},

                    {"ReviewsTitleLabel", GetReviewsTitleLabelStyle()},
                    {"ReviewsAverageReviewsLabel", GetReviewsAverageReviewsLabelStyle()},
                    {"ReviewsRatingCountLabel", GetReviewsRatingCountLabelStyle()},
                    {"ReviewBodyTextLabel", GetReviewBodyTextLabelStyle()},
                    {"ReviewUsernameLabel", GetReviewUsernameLabelStyle()},
                    {"ReviewLocationLabel", GetReviewLocationLabelStyle()},

                    {"AZBrandHeader", GetAZBrandHeaderTitleStyle()},
                    {"AZBrandItemLabel", GetAZBrandItemLabelStyle()},

                    {"BagOrderValueLabel", GetBagOrderValueLabelControlStyle()},
                    {"BagExcludingDeliveryLabel", GetBagExcludingDeliveryLabelControlStyle()},
                    {"BagItemHeaderLabel", GetBagItemTitleLabelControlStyle()},
                    {"BagItemSizeLabel", GetBagItemSizeLabelControlStyle()},
                    {"BagItemQuantityLabel", GetBagItemQuantityLabelControlStyle()},
                    {"BagItemProductCodeLabel", GetBagItemProductCodeLabelControlStyle()},

                    {"FavTableViewCellTitleLabel", GetFavTableViewCellTitleLabelStyle()},
                    {"FavTableViewCellPriceLabel", GetFavTableViewCellPriceLabelStyle()},
                    {"FavTableViewCellItemCodeLabel", GetFavTableViewCellItemCodeLabelStyle()},
                    {"FavTableViewCellRemoveButton", GetFavTableViewCellRemoveButtonStyle()},
                    {"FavTableViewCellSizeTextLabel", GetFavTableViewCellSizeTextLabelStyle()},
                    {"FavTableViewCellSizePickerTextButton", GetFavTableViewCellSizePickerTextButtonStyle()},

                    {"FavouritesSavePermanentlyTitle", GetFavouritesSavePermanentlyTitleStyle()},
                    {"FavouritesSavePermanentlyTitleBackgroundView", GetFavouritesSavePermanentlyTitleBackgroundViewStyle()},
                    {"FavouritesSavePermanentlyTitleBorderView", GetFavouritesSavePermanentlyTitleBorderViewStyle()},
                    {"FavouritesSavePermanentlyDescription", GetFavouritesSavePermanentlyDescriptionStyle()},

                    {"FavouritesErrorUpdatingTitleLabel", GetFavouritesErrorUpdatingTitleLabelStyle()},
                    {"FavouritesErrorUpdatingDescriptionLabel", GetFavouritesErrorUpdatingDescriptionLabelStyle()},
                    {"FavouritesErrorUpdatingButton", GetFavouritesErrorUpdatingButtonStyle()},

                    {"FavouritesAreFullContinueShoppingButton", GetFavouritesContinueShoppingButtonStyle()},
                    {"FavouritesAreFullDescriptionLabel", GetFavouritesAreFullDescriptionLabelStyle()},
                    {"FavouritesCountTitleTextLabel", GetFavouritesTitleTextLabelStyle()},
                    {"FavouritesCountTextLabel", GetFavouritesCountTextLabelStyle()},
                    {"FavouritesCountTitleBorderView", GetFavouritesCountTitleBorderViewStyle()},

                    {"FavouritesEmptyTableViewCellLabel", GetFavouritesEmptyTableViewCellLabelStyle()},
                    {"FavouritesEmptyTableViewCellView", GetFavouritesEmptyTableViewCellViewStyle()},
                    
                    {"IntelligentRecommendationsCollectionViewCell", GetIntelligentRecommendationsCollectionViewCellStyle()},
                    {"IntelligentRecommendationsCollectionViewCellRecommendationPriceLabel", GetIntelligentRecommendationsCollectionViewCellRecommendationPriceLabelStyle()},
                    {"IntelligentRecommendationsCollectionViewCellRecommendationTitleLabel", GetIntelligentRecommendationsCollectionViewCellRecommendationTitleLabelStyle()},
                    {"IntelligentRecommendationsCollectionViewCellSpacing", GetIntelligentRecommendationsCollectionViewCellSpacingStyle()},
                    
                    {"IntelligentRecommendationsTableViewCell", GetIntelligentRecommendationsTableViewCellStyle()},
                    {"IntelligentRecommendationsTableViewCellTitleLabel", GetIntelligentRecommendationsTableViewCellTitleLabelStyle()},
                    
                    {"StyleWithCollectionViewCell", GetStyleWithCollectionViewCellStyle()},
                    {"StyleWithCollectionViewCellPriceLabel", GetStyleWithCollectionViewCellPriceLabelStyle()},
                    {"StyleWithCollectionViewCellTitleLabel", GetStyleWithCollectionViewCellTitleLabelStyle()},
                    {"StyleWithCollectionViewCellSpacing", GetStyleWithCollectionViewCellSpacingStyle()},
                    
                    {"StyleWithTableViewCell", GetStyleWithTableViewCellStyle()},
                    {"StyleWithTableViewCellTitleLabel", GetStyleWithTableViewCellTitleLabelStyle()},

                    {"ContingencyTitle", GetContingencyTitleLabelStyle()},
                    {"ContingencyParagraph1", GetContingencyParagraph1LabelStyle()},
                    {"ContingencyParagraph1Medium", GetContingencyParagraph1MediumLabelStyle()},
                    {"ContingencyParagraph2", GetContingencyParagraph2LabelStyle()},
                    {"ContingencyFooterText", GetContingencyFooterLabelStyle()},
                    {"ContingencyTitleLarge", GetContingencyTitleLargeLabelStyle()},
                    {"ContingencyUpdateRequiredHeader", GetContingencyUpdateRequiredHeaderLabelStyle()},
                    
                    { "SizingGuideTableHeader", GetSizingGuideTableHeaderStyle() },
                    { "SizingGuideTableHeaderText", GetSizingGuideTableHeaderTextStyle() },
                    { "SizingGuideTableRowText", GetSizingGuideTableRowTextStyle() },
                    { "SizingGuideLink", GetSizingGuideLinkStyle() },
                    { "SizingTableTitle", GetSizingTableTitleStyle() },
                    { "SizingGuideHowToMeasureTitle", GetSizingGuideHowToMeasureTitleStyle() },
                    { "SizingGuideHowToMeasureText", GetSizingGuideHowToMeasureTextStyle() },
                    { "SizingGuideHowToMeasureBulletNumber", GetSizingGuideHowToMeasureBulletNumberStyle() },


                    {"NMLSearchBar", GetNMLSearchBarViewStyle()},
                    {ControlStyleIds.SubCategoriesTableViewCellLabel, GetSubCategoriesTableViewCellLabelStyle()},
                    {"MissionItemLabel", GetMissionItemLabelStyle()},
                    {"PrimaryNavCollectionView", GetPrimaryNavCollectionViewStyle()},
                    
                    {"ProductTitleLabel", GetProductTitleLabelStyle()},
                    {"ProductPriceLabel", GetProductPriceLabelStyle()},
                    {"ProductDiscountedPriceLabel", GetProductDiscountedPriceLabelStyle()},
                    {"ProductItemNumberLabel", GetProductItemNumberLabelStyle()},
                    {"ProductRatingCountLabel", GetProductRatingCountLabelStyle()},
                    {"ProductBrandLabel", GetProductBrandLabelStyle()},
                    {"ProductOriginalPriceLabel", GetProductOriginalPriceLabelStyle()},
                    {"ProductWasPriceLabel", GetProductWasPriceLabelStyle()},
                    {"ProductSizeDropDown", GetProductSizeDropDownStyle()},
                    {"ProductChipTextNormalLabel", GetProductChipTextNormalLabelStyle()},
                    {"ProductChipTextSelectedLabel", GetProductChipTextSelectedLabelStyle()},
                    {"ProductChipTextDisabledLabel", GetProductChipTextDisabledLabelStyle()},
                    {"ProductDetailsButton", GetProductDetailsButtonStyle()},
                    {"ProductShareButton", GetProductShareButtonStyle()},
                    {"ProductReviewsButton", GetProductReviewsButtonStyle()},
                    {"ProductSpecialEventTitleLabel", GetProductSpecialEventTitleLabelStyle()},
                    {"ProductSpecialEventLabel", GetProductSpecialEventLabelStyle()},
                    {"ProductSpecialEventPriceLabel", GetProductSpecialEventPriceLabelStyle()},
                    
                    {"ProductDescriptionWebView", GetProductDescriptionWebViewStyle()},
                    
                    {"PLPPriceLabel", GetPLPPriceLabelStyle()},
                    {"PLPDiscountPriceLabel", GetPLPDiscountPriceLabelStyle()},
                    {"PLPSpecialEventPriceLabel", GetPlpSpecialEventPriceLabelStyle()},
                    {"PLPWasPriceLabel", GetPLPWasPriceLabelStyle()},
                    {"PLPDescLabel", GetPLPDescLabelStyle()},
                    {"PLPListSetPriceLabel", GetPLPListSetPriceLabelStyle()},
                    {"PLPNewInLabel", GetPLPNewInLabelStyle()},
                    {"PLPListHeaderTitleLabel", GetListHeaderTitleLabelStyle()},
                    {"PLPListHeaderDescLabel", GetListHeaderDescLabelStyle()},
                    {"PLPListTotalItemCount", GetPLPListTotalItemCountLabelStyle()},
                    {"PLPSectionBreakLabel", GetPLPSectionBreakLabelStyle()},
                    
                    {"PLPTabbedFilterTitleLabel", GetPLPTabbedFilterTitleLabelStyle()},
                    {"PLPTabbedFilterCancelLabel", GetPLPTabbedFilterCancelLabelStyle()},
                    {"PLPTabbedFilterClearAllLabel", GetPLPTabbedFilterClearAllLabelStyle()},

                    {"QuickFilterLabel", GetQuickFilterLabelStyle()},

                    {"ColourTitleLabel", GetColourTitleLabelStyle()},
                    {"ColourPriceLabel", GetColourPriceLabelStyle()},

                    {"ChipLabel", GetChipLabelStyle()},

                    {"CountrySelectorHeaderView", GetCountrySelectorHeaderViewStyle()},
                    {"CountrySelectorHeadingLabel", GetCountrySelectorHeadingLabelStyle()},
                    {"CountrySelectorListCountryLabel", GetCountrySelectorListCountryLabelStyle()},
                    {"CountrySelectorListCountrySelectedLabel", GetCountrySelectorListCountrySelectedLabelStyle()},
                    {"CountrySelectorListSelectedLanguageLabel", GetCountrySelectorListSelectedLanguageLabelStyle()},

                    {"PrimaryPushButton", GetPrimaryPushButtonControlStyle()},
                    {"CallToActionButton", GetCallToActionButtonControlStyle()},
                    {"BorderedPushButton", GetBorderedPushButtonControlStyle()},
                    {"PrimaryLabelButton", GetPrimaryLabelButtonControlStyle()},

                    {"SizingGuideSwitchButton", GetSizingGuideSwitchButton()},
                    {"ScrollToTopButton", GetScrollToTopButton()},
                    {"SigninButton", GetSigninButtonStyle()},
                    {"SignoutButton", GetSignoutButtonStyle()},
                    {"ContingencyCTA", GetContingencyCTAStyle()},
                    {"BagEditButton", GetBagEditButtonStyle()},
                    {"BagDoneButton", GetBagDoneButtonStyle()},
                    {"BagSpecialEventLabel", GetBagSpecialEventLabel()},
                    {"BagItemSizePickerButton", GetBagItemSizePickerButtonStyle()},
                    {"BagItemQuantityPickerButton", GetBagItemQuantityPickerButtonStyle()},
                    {"SavedForLaterHeaderTitleLabel", GetSavedForLaterHeaderTitleLabelStyle()},
                    {"SavedForLaterItemTitleLabel", GetSavedForLaterItemTitleLabelStyle()},
                    {"SavedForLaterNoItemsLabel", GetSavedForLaterNoItemsLabelStyle()},
                    {"SavedForLaterDisclaimerLabel", GetSavedForLaterDisclaimerLabelStyle()},

                    {"PLPTabbedFilterPriceResetButton", GetPLPTabbedFilterPriceResetButtonStyle()},
                    {"ProductPriceHistoryButton", GetProductPriceHistoryButtonStyle()},
                    {"ProductSizeGuideButton", GetProductSizeGuideButtonStyle()},
                    {"ProductSizingGuideTextButton", GetProductSizingGuideTextButtonStyle()},
                    {"CustomSizeSelectorSizeGuideButton", GetCustomSizeSelectorSizeGuideButtonStyle()},
                    {"WebViewCloseButton", GetWebViewCloseButtonStyle()},
                    {"SignoutLabelButton", GetSignoutLabelStyle()},
                    

                    {"TabBar", GetTabBarStyle()},
                    {"SplashView", GetSplashViewStyle()},
                    {"AppHeaderView", GetAppHeaderViewStyle()},
                    {"SignOutBarView", GetSignOutBarViewStyle()},
                    {"SocialImage", GetSocialImageStyle()},
                    {"SocialView", GetSocialViewStyle()},
                    {"HomepageFooterView", GetHomepageFooterViewStyle()},
                    
                    {"AZBrandHeaderView", GetAZBrandHeaderStyle()},

                    {"BagHeaderBottomSeparatorView", GetBagHeaderBottomSeparatorViewStyle()},
                    {"SecondaryNavigationTableViewCell", GetSecondaryNavigationTableViewCellStyle()},
                    {"SizingGuideSingleSwitch", GetSizingGuideSwitchSingleStyle(false)},
                    {"SizingGuideSingleSwitchSelected", GetSizingGuideSwitchSingleStyle(true)},
                    {"SizingGuideStartSwitch", GetSizingGuideSwitchStartStyle(false)},
                    {"SizingGuideStartSwitchSelected", GetSizingGuideSwitchStartStyle(true)},
                    {"SizingGuideMidSwitch", GetSizingGuideSwitchMidStyle(false)},
                    {"SizingGuideMidSwitchSelected", GetSizingGuideSwitchMidStyle(true)},
                    {"SizingGuideEndSwitch", GetSizingGuideSwitchEndStyle(false)},
                    {"SizingGuideEndSwitchSelected", GetSizingGuideSwitchEndStyle(true)},
                    {"SizingGuideHowToMeasureBullet", GetSizingGuideHowToMeasureBulletStyle()},
                    {"SubCategoriesTableViewCellHeight", GetSubCategoriesTableViewCellStyle()},
                    {"MissionItemCollectionViewCell", GetMissionItemCollectionViewCellStyle()},
                    {"ProductChipTextCellNormal", GetProductChipTextCellNormalStyle()},
                    {"ProductChipTextCellSelected", GetProductChipTextCellSelectedStyle()},
                    {"ProductChipImageCellNormal", GetProductChipImageCellNormalStyle()},
                    {"ProductChipImageCellSelected", GetProductChipImageCellSelectedStyle()},
                    {"ProductChipImageCellInnerViewNormal", GetProductChipImageCellInnerViewNormalStyle()},
                    {"ProductChipImageCellInnerViewSelected", GetProductChipImageCellInnerViewSelectedStyle()},
                    {"QuickFilterCollectionViewCell", GetQuickFilterCollectionViewCellStyle()},
                    {"BlackLoadingSpinner", GetBlackLoadingSpinnerStyle()},
                    {"WhiteLoadingSpinner", GetWhiteLoadingSpinnerStyle()},
                    {"GreyLoadingSpinner", GetGreyLoadingSpinnerStyle()},
                    {"LoadingSpinnerWithTick", GetLoadingSpinnerWithTickStyle()},
                    {"BrariTraLoadingSpinner", GetPayLoadingSpinnerStyle()},
                    {"PriceHistoryTable", GetPriceHistoryTableStyle()},
                    {"PriceHistorySeparator", GetPriceHistorySeparatorStyle()},

                    {"MoreViewPopoverStyle", GetMoreViewPopoverStyle() }
                };
            }
        }

        /// <summary>
        /// Registers a style under an id for later lookup by GetStyle or TryGetStyle. For example,
        /// SetStyle("TitleLabel", s) throws, because the constructor already added that id, while
        /// SetStyle("TitleLabel", s, true) replaces the existing entry. An id not yet in the table
        /// is added whatever the flag says.
        /// </summary>
        public void SetStyle(string styleId, ControlStyle style, bool replaceIfExists = false)
        {
            // The existence check and the write happen inside one lock. Without it, two callers
            // could both see the id as missing, and the second would overwrite the first even
            // though replaceIfExists was false.
            lock (itemsLock)
            {
                // When the id is already present and replacement was not requested, the method
                // throws. The table is left unchanged in that case.
                if (items.ContainsKey(styleId) && !replaceIfExists) throw new ArgumentException("A style with the given key already exists", nameof(styleId));
                // The indexer adds the entry when the id is new and overwrites it when it exists.
                // In either case, the id now maps to exactly this style.
                items[styleId] = style;
            }
        }

        /// <summary>
        /// This is a convenience wrapper over TryGetStyle. It returns null both when the id is
        /// missing and when the stored style is not a T, so callers cannot tell those two cases
        /// apart. For example, GetStyle&lt;ControlStyle&gt;("Unknown") returns null and does not
        /// throw.
        /// </summary>
        public T GetStyle<T>(string styleId) where T : ControlStyle
        {
            // default(T) is null here, because the `as T` cast in TryGetStyle requires T to be a
            // reference type.
            return TryGetStyle<T>(styleId, out var item) ? item : default(T);
        }

        /// <summary>
        /// Returns true and sets value only when the id exists and the stored object is of type T
        /// or a type derived from it. Asking for the base type ControlStyle matches any stored
        /// entry, while asking for a more specific type fails when the entry was stored as another
        /// kind of style.
        /// </summary>
        public bool TryGetStyle<T>(string styleId, out T value) where T : ControlStyle
        {
            // The lock covers only the lookup. The style returned is the same instance held in the
            // table, so any change a caller makes to its properties is seen by every later reader
            // of that id.
            lock (itemsLock)
            {
                // The method fails if the id is not found, or if the stored object's runtime type
                // is neither T nor assignable to T. Both checks happen under the same lock, so a
                // concurrent SetStyle cannot replace the entry between the lookup and the type
                // check.
                if (!items.TryGetValue(styleId, out var item) 
                    || (!(item is T) && !typeof(T).IsAssignableFrom(item.GetType())))
                {
                    // An out parameter must be assigned on every path, so the failure path sets it
                    // to null before returning false.
                    value = default;
                    return false;
                }
                
                // The type check above has already confirmed that the item is a T, so this cast
                // yields the stored instance itself.
                value = item as T;
                // Returning from inside the lock statement still releases itemsLock, because the
                // lock statement exits through an implicit finally block.
                return true;
            }
        }
    }
}
