/*
 * Builds a table of control styles keyed by style id once, when the provider is constructed, and
 * answers lookups from it. The constructor first captures the platform and idiom from the device
 * information service and keeps the font provider and color resources. It then calls one builder
 * per id and stores each result. GetStyle delegates to TryGetStyle, which finds the entry by id
 * and then checks that the stored style is of the requested type, so callers pick the style class
 * they expect through the type argument.
 */
using System;
using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services;

namespace AlmeTix.Shared.Providers
{
    public partial class BaseControlStyleProvider : IControlStyleProvider
    {
        #region Fields

        /// <summary>
        /// Filled by the collection initializer in the constructor; the private setter-less field
        /// keeps the reference fixed, and the shown code only reads entries afterwards. It uses the
        /// default string comparer, so ids match ordinally and case-sensitively: an id differing
        /// only in letter case is not found.
        /// </summary>
        private readonly IDictionary<string, ControlStyle> _items;

        #endregion

        #region Dependencies

        /// <summary>
        /// Get-only, so these can only be assigned while the provider is constructed.
        /// </summary>
        /// <summary>
        /// This property has the same name as its enum type, so "PlatformType.iOS" in the style
        /// getters still resolves to the enum member. Renaming the property or the enum changes how
        /// those comparisons read.
        /// </summary>
        protected PlatformType PlatformType { get; }
        /// <summary>
        /// Read once from the device information service at construction; a later change reported
        /// by that service does not reach this provider or the styles already built.
        /// </summary>
        protected IdiomType IdiomType { get; }
        /// <summary>
        /// Kept for style builders that need fonts; it is assigned before the style table is built,
        /// so a builder reading it never sees null.
        /// </summary>
        protected IFontProvider FontProvider { get; }
        /// <summary>
        /// Like FontProvider, set before the builders run so color lookups inside them have a
        /// value.
        /// </summary>
        protected IColorResources ColorResources { get; }

        #endregion

        /// <summary>
        /// All three dependencies are required, and any null one throws ArgumentNullException
        /// before any style is built. The style table is complete when the constructor returns,
        /// because every builder runs here rather than lazily. The collection initializer calls Add
        /// for each entry, so two ids with the same value, or a null id, make construction throw
        /// instead of one entry silently replacing another. If a derived class overrides a builder,
        /// that override runs before the derived constructor's own body, so it cannot rely on
        /// fields that body assigns.
        /// </summary>
        public BaseControlStyleProvider(IDeviceInformationService deviceInformationService, IFontProvider fontProvider, IColorResources colorResources)
        {
            // Checked explicitly rather than with a throw expression because the service is
            // dereferenced twice and not stored; without this check the next line would fail with
            // NullReferenceException instead of naming the argument.
            if (deviceInformationService == null) throw new ArgumentNullException(nameof(deviceInformationService));
            // These assignments come before the dictionary is built so that builders reading
            // PlatformType or IdiomType get the device values rather than enum defaults.
            PlatformType = deviceInformationService.PlatformType;
            IdiomType = deviceInformationService.IdiomType;
            // The throw expression validates and assigns in one step, so the property is never
            // left holding null.
            FontProvider = fontProvider ?? throw new ArgumentNullException(nameof(fontProvider));
            // This is the last dependency set before the builders are called; the order of these
            // assignments relative to the table construction below matters, while their order
            // among themselves does not.
            ColorResources = colorResources ?? throw new ArgumentNullException(nameof(colorResources));

            // The builders are virtual, so a brand provider's overrides are the ones stored here.
            _items = new Dictionary<string, ControlStyle>
            {
                { ControlStyleIds.BagMultiBuySpecialOfferHeaderLabel, GetBagMultiBuySpecialOfferHeaderLabelStyle() },
                { ControlStyleIds.BagMultiBuySubtotalLabel, GetBagMultiBuySubtotalLabelStyle() },
                { ControlStyleIds.BagCollectInStoreHeaderLabel, GetBagCollectInStoreHeaderLabelStyle() },
                { ControlStyleIds.BagCollectInStoreHeaderEmphasisLabel, GetBagCollectInStoreHeaderEmphasisLabelStyle() },
                { ControlStyleIds.BagItemSizeLabel, GetBagItemSizeLabelControlStyle() },
                { ControlStyleIds.BagItemQuantityLabel, GetBagItemQuantityLabelControlStyle() },
                { ControlStyleIds.BagItemEditSizeQtyLabel, GetBagItemEditSizeQtyLabelStyle() },
                { ControlStyleIds.BagItemProductCodeLabel, GetBagItemProductCodeLabelControlStyle() },
                { ControlStyleIds.BagEditSizeLabel, GetBagEditSizeLabelStyle() },
                { ControlStyleIds.BagEditQtyLabel, GetBagEditQtyLabelStyle() },
                { ControlStyleIds.FavTableViewCellBrandLabel, GetFavTableViewCellBrandLabelStyle() },
                { ControlStyleIds.FavTableViewCellTitleLabel, GetFavTableViewCellTitleLabelStyle() },
                { ControlStyleIds.FavReadMoreLabelStyle, GetFavReadMoreLabelStyle() },
                { ControlStyleIds.FavTableViewCellLegalWarningStyle, GetFavTableViewCellLegalWarningStyle() },
                { ControlStyleIds.FavTableViewCellPriceLabel, GetFavTableViewCellPriceLabelStyle() },
                { ControlStyleIds.FavTableViewCellItemCodeLabel, GetFavTableViewCellItemCodeLabelStyle() },
                { ControlStyleIds.FavTableViewCellRemoveButton, GetFavTableViewCellRemoveButtonStyle() },
                { ControlStyleIds.FavTableViewCellSizeTextLabel, GetFavTableViewCellSizeTextLabelStyle() },
                { ControlStyleIds.FavTableViewCellSizePickerTextButton, GetFavTableViewCellSizePickerTextButtonStyle() },
                { ControlStyleIds.FavTableViewCellInStockLabel, GetFavTableViewCellInStockLabelStyle() },
                { ControlStyleIds.FavouritesSavePermanentlyTitle, GetFavouritesSavePermanentlyTitleStyle() },
                { ControlStyleIds.FavouritesSavePermanentlyTitleBackgroundView, GetFavouritesSavePermanentlyTitleBackgroundViewStyle() },
                { ControlStyleIds.FavouritesSavePermanentlyTitleBorderView, GetFavouritesSavePermanentlyTitleBorderViewStyle() },
                { ControlStyleIds.FavouritesSavePermanentlyDescription, GetFavouritesSavePermanentlyDescriptionStyle() },
                { ControlStyleIds.FavouritesAlertHeaderBackgroundView, GetFavouritesAlertHeaderBackgroundViewStyle() },
                { ControlStyleIds.FavouritesAlertHeaderBorderView, GetFavouritesAlertHeaderBorderViewStyle() },
                { ControlStyleIds.FavouritesAlertDismissImageView, GetFavouritesAlertDismissImageViewStyle() },
                { ControlStyleIds.FavouritesAlertLabel, GetFavouritesAlertLabelStyle() },
                { ControlStyleIds.FavouritesAlertLabelView, GetFavouritesAlertLabelViewStyle() },
                { ControlStyleIds.FavouritesAlertDescriptionLabel, GetFavouritesAlertDescriptionLabelStyle() },
                { ControlStyleIds.FavouritesNotificationContinueButton, GetFavouritesNotificationContinueButtonStyle() },
                { ControlStyleIds.FavouritesCountTitleTextLabel, GetFavouritesTitleTextLabelStyle() },
                { ControlStyleIds.FavouritesCountTextLabel, GetFavouritesCountTextLabelStyle() },
                { ControlStyleIds.FavouritesSignInButton, GetFavouritesSignInButtonStyle() },
                { ControlStyleIds.SigninButton, GetSigninButtonStyle() },
                { ControlStyleIds.FavouritesCountTitleBorderView, GetFavouritesCountTitleBorderViewStyle() },
                { ControlStyleIds.FavouritesCountHeaderBackground, GetFavouritesCountHeaderBackgroundViewStyle() },
                { ControlStyleIds.FavouritesEmptyTableViewCellLabel, GetFavouritesEmptyTableViewCellLabelStyle() },
                { ControlStyleIds.FavouritesEmptyTableViewCellView, GetFavouritesEmptyTableViewCellViewStyle() },
                { ControlStyleIds.FavouritesOffTitleLabel, GetFavouritesOffTitleStyle() },
                { ControlStyleIds.FavouritesOffMessageLabel, GetFavouritesOffMessageStyle() },
                { ControlStyleIds.FavouritesNotificationBackground, GetFavouritesNotificationBackgroundStyle() },
                { ControlStyleIds.FavouritesNotificationTitleLabel, GetFavouritesNotificationTitleStyle() },
                { ControlStyleIds.FavouritesNotificationButton, GetFavouritesNotificationButtonStyle() },
                { ControlStyleIds.FavouritesNotificationMessageLabel, GetFavouritesNotificationMessageStyle() },
                { ControlStyleIds.IntelligentRecommendationsCollectionView, GetIntelligentRecommendationsCollectionViewStyle() },
                { ControlStyleIds.IntelligentRecommendationsCollectionViewCell, GetIntelligentRecommendationsCollectionViewCellStyle() },
                { ControlStyleIds.NMLCellLabel, GetNMLCellLabelStyle() },
                { ControlStyleIds.DepartmentCellLabel, GetDepartmentCellLabelStyle() },
                { ControlStyleIds.NmlDepartmentTitle, GetNmlDepartmentTitleStyle() },
                { ControlStyleIds.NmlEmptyRecentSearchViewHeader, GetNmlEmptyRecentSearchViewHeader() },
                { ControlStyleIds.BagNotificationView, GetBagNotificationViewStyle() },
                { ControlStyleIds.BagNotificationDetailView, GetBagNotificationDetailViewStyle() },
                { ControlStyleIds.BagNotificationViewBagButton, GetBagNotificationViewBagButtonStyle() },
                { ControlStyleIds.BagNotificationItemAddedLabel, GetBagNotificationItemAddedLabelStyle() },
                { ControlStyleIds.BagNotificationDetailLabel, GetBagNotificationDetailLabelStyle() },
                { ControlStyleIds.BagNotificationPriceLabel, GetBagNotificationPriceLabelStyle() },
                { ControlStyleIds.BagNotificationTitleLabel, GetBagNotificationTitleLabelStyle() },
                { ControlStyleIds.SettingsHeaderTitleLabel, GetSettingsHeaderTitleLabelStyle() },
                { ControlStyleIds.SettingsBiometricsEnableLabel, GetSettingsBiometricsEnableLabelStyle() },
                { ControlStyleIds.SettingsBiometricsDescriptionLabel, GetSettingsBiometricsDescriptionLabelStyle() },
                { ControlStyleIds.SettingsBiometricsDescriptionLinkLabel, GetSettingsBiometricsDescriptionLinkLabelStyle() },
                { ControlStyleIds.BiometricsConfirmationHeadingLabel, GetBiometricsConfirmationHeadingLabelStyle() },
                { ControlStyleIds.BiometricsConfirmationDetailsLabel, GetBiometricsConfirmationDetailsLabelStyle() },
                { ControlStyleIds.PrimaryPushButton, GetPrimaryPushButtonControlStyle() },
                { ControlStyleIds.PLPSortFilterLabel, GetPLPSortFilterLabelStyle() },
                { ControlStyleIds.PLPListTotalItemCount, GetPLPListTotalItemCountLabelStyle() },
                { ControlStyleIds.PLPCategoryLabel, GetPLPCategoryLabelStyle() },
                { ControlStyleIds.PLPTabbedFilterResultsSelectedItemLabel, GetPLPTabbedFilterResultsSelectedItemLabelStyle() },
                { ControlStyleIds.PLPTabbedFilterResultsUnselectedItemLabel, GetPLPTabbedFilterResultsUnselectedItemLabelStyle() },
                { ControlStyleIds.PLPTabbedFilterResultsUnselectedItemCountLabel, GetPLPTabbedFilterResultsUnselectedItemCountLabelStyle() },
                { ControlStyleIds.PLPTabbedFilterBottomBorderView, GetPLPTabbedFilterBottomBorderViewStyle() },
                { ControlStyleIds.PriceHistorySeparator, GetPriceHistorySeparatorStyle() },
                { ControlStyleIds.NMLTitleLabel, GetNMLTitleLabelControlStyle() },
                { ControlStyleIds.NMLUpperCaseTitleLabel, GetNMLUpperCaseTitleLabelControlStyle() },
                { ControlStyleIds.StoreLocatorSearchBar, GetStoreLocatorSearchBarStyle() },
                { ControlStyleIds.InboxCellImageView, GetInboxCellImageView() },
                { ControlStyleIds.StoreLocatorSortButton, GetStoreLocatorSortButtonStyle() },
                { ControlStyleIds.StoreLocatorHeaderButton, GetStoreLocatorHeaderButtonStyle() },
                { ControlStyleIds.StoreLocatorHeaderButtonSelected, GetStoreLocatorHeaderButtonSelectedStyle() },
                { ControlStyleIds.StoreLocatorLocateMeButton, GetStoreLocatorLocateMeButtonStyle() },
                { ControlStyleIds.StoreLocatorStoreNameLabel, GetStoreLocatorStoreNameLabelStyle() },
                { ControlStyleIds.ContingencyTitleLarge, GetContingencyTitleLargeLabelStyle() },
                { ControlStyleIds.ContingencyTitle, GetContingencyTitleLabelStyle() },
                { ControlStyleIds.ContingencyParagraph1, GetContingencyParagraph1LabelStyle() },
                { ControlStyleIds.ContingencyParagraph1Medium, GetContingencyParagraph1MediumLabelStyle() },
                { ControlStyleIds.ContingencyParagraph2, GetContingencyParagraph2LabelStyle() },
                { ControlStyleIds.ContingencyFooterText, GetContingencyFooterLabelStyle() },
                { ControlStyleIds.BlackLoadingSpinner, GetBlackLoadingSpinnerStyle() },
                { ControlStyleIds.WhiteLoadingSpinner, GetWhiteLoadingSpinnerStyle() },
                { ControlStyleIds.GreyLoadingSpinner, GetGreyLoadingSpinnerStyle() },
                { ControlStyleIds.BrariTraLoadingSpinner, GetGreyLoadingSpinnerStyle() },
                { ControlStyleIds.SplashView, GetSplashViewStyle() },
                { ControlStyleIds.AppHeaderView, GetAppHeaderViewStyle() },
                { ControlStyleIds.TabBar, GetTabBarStyle() },
                { ControlStyleIds.NMLSearchPlaceholderLabel, GetNMLSearchPlaceholderLabelStyle() },
                { ControlStyleIds.ProductChipTextCellNormal, GetProductChipTextCellNormalStyle() },
            };
        }

        /// <summary>
        /// Null when the brand has no style of that id, or one of another type.
        /// </summary>
        public T GetStyle<T>(string styleId)
            where T : ControlStyle
        {
            // Collapses the try pattern into a nullable result. A caller cannot distinguish an
            // unknown id from a type mismatch here; both give null.
            return TryGetStyle<T>(styleId, out var style) ? style : null;
        }

        /// <summary>
        /// Returns true only when the id is non-null, present in the table, and its stored style is
        /// a non-null instance of T. Example: asking for ControlStyle itself succeeds for any
        /// non-null entry, while asking for a narrower subtype fails when the entry was built as a
        /// different subtype. A null id returns false instead of throwing.
        /// </summary>
        public bool TryGetStyle<T>(string styleId, out T value)
            where T : ControlStyle
        {
            // An out parameter must be assigned on every path; setting null first means each false
            // return leaves the caller with null.
            value = null;
            // The null check comes first because Dictionary.TryGetValue throws
            // ArgumentNullException for a null key. The pattern test also rejects an entry whose
            // stored value is null, since "is" is false for null.
            if (styleId != null && _items.TryGetValue(styleId, out var style) && style is T typed)
            {
                // Hands back the already-cast reference from the pattern match, so no second cast
                // or lookup is needed.
                value = typed;
                // Success is reported only after value is set, so a true result always comes with
                // a usable style.
                return true;
            }

            // Reached for a null id, a missing id, or a stored style of a different type; value is
            // still the null set above.
            return false;
        }
    }
}
