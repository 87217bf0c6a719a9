/*
 * Supplies the user-facing text of the app. This covers labels, titles, prompts and messages for
 * favourites, e-vouchers, gift cards, product list and detail pages, store locator, newsletter
 * subscription, visual search, biometric sign-in and contingency screens. Most members are
 * read-only string properties. The A–Z brands title, contingency texts, bridge names, rating text
 * and Branch URL are methods instead. GetBranchUrl is the only member that takes an argument.
 */
namespace AlmeTix.Shared.Providers.Interfaces
{
    public interface IStringProvider
    {
        string AddToBag { get; }
        string AppName { get; }
        string CameraPermissionText { get; }
        /// <summary>
        /// A method rather than a property, unlike most titles here, so callers invoke it.
        /// </summary>
        string GetAZBrandsTitle();
        /// <summary>
        /// The full-outage contingency set has a title, two paragraphs, a footer, a description and
        /// button text, each from its own method.
        /// </summary>
        string GetFullOutageContingencyTitle();
        string GetFullOutageContingencyPara1();
        string GetFullOutageContingencyPara2();
        string GetFullOutageContingencyFooter();
        string GetFullOutageContingencyDescription();
        string GetFullOutageContingencyButtonText();
        /// <summary>
        /// The no-internet set has a title, two paragraphs and a footer, but no description or
        /// button text, unlike the full-outage set.
        /// </summary>
        string GetNoInternetContingencyTitle();
        string GetNoInternetContingencyPara1();
        string GetNoInternetContingencyPara2();
        string GetNoInternetContingencyFooter();
        /// <summary>
        /// The update-required set has a title, one paragraph and download button text.
        /// </summary>
        string GetUpdateRequiredContingencyTitle();
        string GetUpdateRequiredContingencyPara1();
        string GetUpdateRequiredContingencyDownloadButtonText();
        /// <summary>
        /// Contact details and links for the contingency screens, all returned as plain strings.
        /// </summary>
        string GetContingencyPhoneNumber();
        string GetContingencyUrl();
        string GetContingencyUpdateUrl();
        /// <summary>
        /// These two return names rather than display text: the account portal JavaScript interface
        /// name and the Firebase analytics bridge name.
        /// </summary>
        string GetAccountPortalJSInterfaceName();
        string GetFirebaseAnalyticsBridgeName();
        string GetRateThisAppWithVersionText();
        /// <summary>
        /// The only member with a parameter; it returns a Branch URL for the given item number.
        /// </summary>
        string GetBranchUrl(string itemNumber);
        string CookieMessage { get; }
        string CopyrightText { get; }
        /// <summary>
        /// Casing differs between CountdownTimersCountdownText and the CountDownTimers members, so
        /// each name must be matched exactly.
        /// </summary>
        string CountdownTimersCountdownText { get; }
        string CountDownTimersDescriptionText { get; }
        string CountDownTimersTermsAndConditionsText { get; }
        /// <summary>
        /// The numbered terms-and-conditions texts are separate from the unnumbered one above,
        /// giving three strings in all.
        /// </summary>
        string CountDownTimersTermsAndConditionsText1 { get; }
        string CountDownTimersTermsAndConditionsText2 { get; }
        string CountDownTimersTimeRemainingString { get; }
        /// <summary>
        /// Expandable e-voucher description texts come as a read-more and show-less pair.
        /// </summary>
        string EvoucherDescriptionReadMoreText { get; }
        string EvoucherDescriptionShowLessText { get; }
        string EvoucherExternalRedirectMessage { get; }
        string EvoucherExternalRedirectTitle { get; }
        string EvoucherItemSecondaryTitle { get; }
        string EvoucherItemTitleOverride { get; }
        string EvoucherPriceRangeText { get; }
        string EvoucherRecipientEmailPlaceholderText { get; }
        /// <summary>
        /// Face ID and Touch ID have separate strings; TouchIDText is further down.
        /// </summary>
        string FaceIDText { get; }
        string FavouritesAlertBoxTitle { get; }
        string FavouritesContinueAsGuestTitle { get; }
        string FavouritesContinueShoppingTitle { get; }
        string FavouritesCountText { get; }
        string FavouritesErrorAlertTitle { get; }
        string FavouritesErrorAlertDescription { get; }
        string FavouritesExceededTitle { get; }
        string FavouritesExceededMessage { get; }
        /// <summary>
        /// Exists alongside FavouritesExceededMessage as a separate string, so callers choose
        /// between the plain and WithInput forms.
        /// </summary>
        string FavouritesExceededMessageWithInput { get; }
        string FavouritesFullAlertTitle { get; }
        string FavouritesFullAlertButtonTitle { get; }
        string FavouritesFullAlertDescription { get; }
        string FavouritesImageHasFavouritesDescription { get; }
        string FavouritesImageHasNoFavouritesDescription { get; }
        string FavouritesNoItemsMessage { get; }
        string FavouritesOffMessage { get; }
        /// <summary>
        /// Singular and plural removal messages are separate members, so the caller picks one by
        /// item count.
        /// </summary>
        string FavouritesRemovedItemMessageWithInput { get; }
        string FavouritesRemovedItemsMessageWithInput { get; }
        string FavouritesSaveAlertButtonTitle { get; }
        string FavouritesSaveAlertTitle { get; }
        string FavouritesSaveTitle { get; }
        string FavouritesSignInButtonTitle { get; }
        string FavouritesTitle { get; }
        string GiftCardExternalRedirectMessage { get; }
        string GiftCardExternalRedirectTitle { get; }
        string IngredientsAndSafeUseLink { get; }
        /// <summary>
        /// Recommendation headers differ per page, one for the product detail page and one for the
        /// shopping bag.
        /// </summary>
        string IntelRecsHeaderTextForPdp { get; }
        string IntelRecsHeaderTextForShoppingBag { get; }
        string IntelRecsSearchAllButtonText { get; }
        string KeepMeInTheLoopBannerText { get; }
        string KeepMeInTheLoopBannerTitle { get; }
        string KeepMeInTheLoopSummaryEnableText { get; }
        string KeepMeInTheLoopSummaryNotNowText { get; }
        string KeepMeLoggedInText { get; }
        /// <summary>
        /// Product detail page selection labels come in two forms: Choose prompts for size and
        /// value, and plain labels for colour, fit, size and value.
        /// </summary>
        string PdpAdditionalInfoTitleText { get; }
        string PdpChooseSizeSelectionText { get; }
        string PdpChooseValueSelectionText { get; }
        string PdpColorSelectionText { get; }
        string PdpEvoucherCharactersRemainingText { get; }
        string PdpFitSelectionText { get; }
        string PdpSizeSelectionText { get; }
        string PdpValueSelectionText { get; }
        /// <summary>
        /// Separate price titles exist for a suit, its jacket and its trousers.
        /// </summary>
        string PlpSuitPriceTitle { get; }
        string PlpSuitJacketPriceTitle { get; }
        string PlpSuitTrousersPriceTitle { get; }
        string PromoCodePromptText { get; }
        string QuickFiltersTitle { get; }
        string RegisterText { get; }
        string SavedForLaterTitleText { get; }
        string SaveForLaterBrandedMarkdownText { get; }
        string SearchBarHint { get; }
        /// <summary>
        /// Exists alongside SearchBarHint as a distinct hint string.
        /// </summary>
        string SearchBarInterpolatedHint { get; }
        string ShareText { get; }
        string SizingGuideText { get; }
        string SignInText { get; }
        /// <summary>
        /// Store locator labels for call charges, footer, opening times and phone number.
        /// </summary>
        string StoreLocatorCallChargeLabel { get; }
        string StoreLocatorFooter { get; }
        string StoreLocatorOpeningTimesTitle { get; }
        string StoreLocatorPhoneNumberLabel { get; }
        string StyleWithHeaderText { get; }
        string SubscribeButton { get; }
        string SubscribeEmail { get; }
        string SubscribeError { get; }
        /// <summary>
        /// Subscription texts come in HasSubscribed and HasNotSubscribed pairs, for both body and
        /// title.
        /// </summary>
        string SubscribeHasNotSubscribed { get; }
        string SubscribeHasSubscribed { get; }
        string SubscribeHint { get; }
        string SubscribeTerms { get; }
        string SubscribeTitleHasNotSubscribed { get; }
        string SubscribeTitleHasSubscribed { get; }
        string TabbedFiltersTitle { get; }
        string TouchIDText { get; }
        string ViewResults { get; }
        /// <summary>
        /// Separate from ViewResults; it is a distinct string for showing a total.
        /// </summary>
        string ViewTotalResults { get; }
        /// <summary>
        /// Visual search has denied-access prompts for both the camera and photos, each with a
        /// title and a text.
        /// </summary>
        string VisualSearchCameraAccessDeniedPromptTitle { get; }
        string VisualSearchCameraAccessDeniedPromptText { get; }
        string VisualSearchPhotosAccessDeniedPromptTitle { get; }
        string VisualSearchPhotosAccessDeniedPromptText { get; }
    }
}
