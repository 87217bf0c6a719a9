/*
 * Holds the string keys that other code looks up to pick a named style for a label, button, view,
 * cell or spinner. Nearly every constant uses nameof, so its value is exactly its own identifier.
 * A few use a hand-written literal that differs from the member name, so searching for the member
 * name alone will not find where those keys match. The constants fall into runs by prefix, such as
 * Bag, Fav, PLP, SBC and StoreLocator. State variants such as Selected, Disabled, Hidden and
 * SaleEvent are separate keys with their own values, so a caller changes state by choosing a
 * different constant.
 */
namespace AlmeTix.Shared.Providers;

/// <summary>
/// A static class with only const members has no instances, no state and no initialisation order to
/// respect. Each value is a compile-time constant, so it can appear in switch case labels and
/// attribute arguments. It is also copied into every assembly that references it when that assembly
/// is compiled, so changing a value here only reaches another assembly after that assembly is
/// rebuilt.
/// </summary>
public static class ControlStyleIds
{
    /// <summary>
    /// nameof is evaluated at compile time, so this value is "ShoppingBagEmptyLabel". Renaming the
    /// member with a refactoring tool also changes the string, so any stored style name still
    /// spelled the old way would stop matching.
    /// </summary>
    public const string ShoppingBagEmptyLabel = nameof(ShoppingBagEmptyLabel);
    /// <summary>
    /// The value "TitleLabel" is also the ending of many other values in this class, for example
    /// "SBCTitleLabel" and "StoreLocatorInfoTitleLabel". Only a whole-string comparison keeps them
    /// apart.
    /// </summary>
    public const string TitleLabel = nameof(TitleLabel);
    /// <summary>
    /// Its value is "DepartmentTitleStyle". It is a different key from NmlDepartmentTitle, whose
    /// literal value is "DepartmentTitleLabel", even though the two names look alike.
    /// </summary>
    public const string DepartmentTitleStyle = nameof(DepartmentTitleStyle);

    /// <summary>
    /// Its value "PopoverMenuTitleStyle" is the same string that PopoverMenuTableViewStyle holds as
    /// a literal, so the two constants currently select the same key. Renaming this member through
    /// nameof would change only this value and split the pair.
    /// </summary>
    public const string PopoverMenuTitleStyle = nameof(PopoverMenuTitleStyle);

    /// <summary>
    /// The drawer menu keys come as an item label plus a header label. The header label also has a
    /// tabbed form and a separate header view key further down.
    /// </summary>
    public const string DrawerMenuItemLabel = nameof(DrawerMenuItemLabel);

    public const string DrawerMenuItemHeaderLabel = nameof(DrawerMenuItemHeaderLabel);
    /// <summary>
    /// The tabbed header is its own key, "DrawerMenuItemHeaderLabelTabbed", not a flag on the plain
    /// header key. Switching between the two means passing the other constant.
    /// </summary>
    public const string DrawerMenuItemHeaderLabelTabbed = nameof(DrawerMenuItemHeaderLabelTabbed);
    
    /// <summary>
    /// The price-history keys pair each cell value with a header. PriceHistoryPrice and
    /// PriceHistoryDate are for the rows, and the two Header keys are for the column titles. The
    /// table and separator keys appear near the end of the class.
    /// </summary>
    public const string PriceHistoryPrice = nameof(PriceHistoryPrice);

    public const string PriceHistoryDate = nameof(PriceHistoryDate);

    public const string PriceHistoryDateHeader = nameof(PriceHistoryDateHeader);

    public const string PriceHistoryPriceHeader = nameof(PriceHistoryPriceHeader);
    
    /// <summary>
    /// The Social header is kept apart from the SocialImage, SocialView and SocialViewBorder keys
    /// declared later. All four are separate nameof strings.
    /// </summary>
    public const string SocialHeader = nameof(SocialHeader);
    
    /// <summary>
    /// WebViewTitleLabel and WebViewCloseLabel are label keys. The close action also has a button
    /// key, WebViewCloseButton, declared further down with a different value.
    /// </summary>
    public const string WebViewTitleLabel = nameof(WebViewTitleLabel);

    public const string WebViewCloseLabel = nameof(WebViewCloseLabel);

    /// <summary>
    /// The homepage footer, category-bar and ad-tray label keys sit here. Their container views,
    /// HomepageFooterView, HomepageCategoryBarView and HomepageCategoryBarItemView, are declared
    /// among the view keys near the end.
    /// </summary>
    public const string HomepageFooterTextLabel = nameof(HomepageFooterTextLabel);

    public const string HomepageCategoryBarAccountLabel = nameof(HomepageCategoryBarAccountLabel);
    
    /// <summary>
    /// The value reproduces the identifier letter for letter:
    /// "HomepageCategoryBarStoreLocatortLabel". Any change to the spelling of this member changes
    /// the key, so the stored name it matches would have to change with it.
    /// </summary>
    public const string HomepageCategoryBarStoreLocatortLabel = nameof(HomepageCategoryBarStoreLocatortLabel);
    
    public const string HomepageCategoryBarCountryLabel = nameof(HomepageCategoryBarCountryLabel);

    public const string HomepageFooterServiceProviderLabel = nameof(HomepageFooterServiceProviderLabel);

    public const string HomepageFooterPhoneNumberLabel = nameof(HomepageFooterPhoneNumberLabel);

    public const string HomepageAdTrayHeaderLabel = nameof(HomepageAdTrayHeaderLabel);

    /// <summary>
    /// Three navigation-title keys follow: a normal one, a sale-event one and a selected one.
    /// Selection and sale state are expressed by choosing a different constant, so each state needs
    /// its own matching style under that exact string.
    /// </summary>
    public const string PrimaryNavTitleStyle = nameof(PrimaryNavTitleStyle);

    public const string SaleEventPrimaryNavTitleStyle = nameof(SaleEventPrimaryNavTitleStyle);

    public const string PrimaryNavTitleSelectedStyle = nameof(PrimaryNavTitleSelectedStyle);

    /// <summary>
    /// The review keys separate the section header and the summary labels (average and rating
    /// count) from the per-review labels (body, username, location).
    /// </summary>
    public const string ReviewsHeader = nameof(ReviewsHeader);

    public const string ReviewsAverageReviewsLabel = nameof(ReviewsAverageReviewsLabel);

    public const string ReviewsRatingCountLabel = nameof(ReviewsRatingCountLabel);

    public const string ReviewBodyTextLabel = nameof(ReviewBodyTextLabel);

    public const string ReviewUsernameLabel = nameof(ReviewUsernameLabel);

    public const string ReviewLocationLabel = nameof(ReviewLocationLabel);

    /// <summary>
    /// This uses a literal instead of nameof, so the value is "AZBrandHeader" without the "Label"
    /// suffix of the member name. Renaming the member leaves the value alone. AZBrandHeaderView,
    /// declared later, uses nameof and yields "AZBrandHeaderView".
    /// </summary>
    public const string AZBrandHeaderLabel = "AZBrandHeader";

    public const string AZBrandItemLabel = nameof(AZBrandItemLabel);

    /// <summary>
    /// The bag summary keys come first (order value, excluding-delivery, total). Per-item keys
    /// follow, then the edit, gift, multi-buy and collect-in-store keys.
    /// </summary>
    public const string BagOrderValueLabel = nameof(BagOrderValueLabel);

    public const string BagExcludingDeliveryLabel = nameof(BagExcludingDeliveryLabel);

    public const string BagTotalPriceLabel = nameof(BagTotalPriceLabel);

    public const string BagItemHeaderLabel = nameof(BagItemHeaderLabel);

    public const string BagBrandedMarkdownLabel = nameof(BagBrandedMarkdownLabel);

    public const string BagSaleOfferLabel = nameof(BagSaleOfferLabel);

    public const string BagStockLabel = nameof(BagStockLabel);

    public const string BagItemPriceLabel = nameof(BagItemPriceLabel);

    public const string BagItemSizeLabel = nameof(BagItemSizeLabel);

    public const string BagItemNameLabel = nameof(BagItemNameLabel);

    public const string BagItemQuantityLabel = nameof(BagItemQuantityLabel);

    /// <summary>
    /// BagItemEditSizeQtyLabel is one combined key. The separate BagEditSizeLabel and
    /// BagEditQtyLabel just below are distinct values, not parts of it.
    /// </summary>
    public const string BagItemEditSizeQtyLabel = nameof(BagItemEditSizeQtyLabel);

    public const string BagItemProductCodeLabel = nameof(BagItemProductCodeLabel);
    
    public const string BagEditSizeLabel = nameof(BagEditSizeLabel);

    public const string BagEditQtyLabel = nameof(BagEditQtyLabel);

    /// <summary>
    /// This key ends in "CustomFields" instead of Label or View. Its value is still exactly the
    /// member name, "BagPersonalisedItemCustomFields".
    /// </summary>
    public const string BagPersonalisedItemCustomFields = nameof(BagPersonalisedItemCustomFields);

    public const string BagGiftOfferTitleLabel = nameof(BagGiftOfferTitleLabel);

    public const string BagGiftOfferSubtitleLabel = nameof(BagGiftOfferSubtitleLabel);

    public const string BagGiftPriceSubtextLabel = nameof(BagGiftPriceSubtextLabel);

    /// <summary>
    /// The value carries the identifier's spelling exactly, "BagItemNotifiactionLabel". Renaming
    /// the member changes the string to the new spelling.
    /// </summary>
    public const string BagItemNotifiactionLabel = nameof(BagItemNotifiactionLabel);

    /// <summary>
    /// The multi-buy header and subtotal keys are separate strings. A caller that shows both needs
    /// both styles defined under these names.
    /// </summary>
    public const string BagMultiBuySpecialOfferHeaderLabel = nameof(BagMultiBuySpecialOfferHeaderLabel);

    public const string BagMultiBuySubtotalLabel = nameof(BagMultiBuySubtotalLabel);

    /// <summary>
    /// A literal replaces nameof here, so the value is "BagCollectInStoreHeader" and has no
    /// trailing "Label". Searches for the member name will not find places that use the raw key.
    /// </summary>
    public const string BagCollectInStoreHeaderLabel = "BagCollectInStoreHeader";

    /// <summary>
    /// The emphasis key is likewise a literal, "BagCollectInStoreHeaderEmphasis". The member name's
    /// "Label" suffix is not part of the value.
    /// </summary>
    public const string BagCollectInStoreHeaderEmphasisLabel = "BagCollectInStoreHeaderEmphasis";

    /// <summary>
    /// The saved-for-later keys mirror several bag keys (branded markdown, brand and title labels)
    /// under their own prefix. This keeps the two sets independently stylable.
    /// </summary>
    public const string SavedForLaterBrandedMarkdownLabel = nameof(SavedForLaterBrandedMarkdownLabel);
    
    public const string SavedForLaterHeaderTitleLabel = nameof(SavedForLaterHeaderTitleLabel);

    public const string SavedForLaterItemBrandLabel = nameof(SavedForLaterItemBrandLabel);

    public const string SavedForLaterItemTitleLabel = nameof(SavedForLaterItemTitleLabel);

    public const string SavedForLaterNoItemsLabel = nameof(SavedForLaterNoItemsLabel);

    public const string SavedForLaterDisclaimerLabel = nameof(SavedForLaterDisclaimerLabel);

    /// <summary>
    /// Both saved-for-later actions, remove and move-to-bag, have button keys, while the rest of
    /// this group are labels.
    /// </summary>
    public const string SavedForLaterRemoveButton = nameof(SavedForLaterRemoveButton);

    public const string SavedForLaterMoveToBagButton = nameof(SavedForLaterMoveToBagButton);

    /// <summary>
    /// The bag-edit notification has title and body text keys plus a container view key. All three
    /// are plain nameof values.
    /// </summary>
    public const string BagEditNotificationTitleText = nameof(BagEditNotificationTitleText);

    public const string BagEditNotificationBodyText = nameof(BagEditNotificationBodyText);
    
    public const string BagEditNotificationView = nameof(BagEditNotificationView);

    /// <summary>
    /// The promo-code keys run from the container view through the title, info, prompt and input
    /// labels to the text views. The selected text view has its own key.
    /// </summary>
    public const string PromoCodeView = nameof(PromoCodeView);

    public const string PromoCodeTitleLabel = nameof(PromoCodeTitleLabel);

    public const string PromoCodeInfoLabel = nameof(PromoCodeInfoLabel);

    public const string PromoCodePromptLabel = nameof(PromoCodePromptLabel);

    public const string PromoCodeInputLabel = nameof(PromoCodeInputLabel);

    public const string PromoCodeTextView = nameof(PromoCodeTextView);
    
    /// <summary>
    /// Selection is a separate key, "PromoCodeSelectedTextView". Swapping state means swapping this
    /// constant for PromoCodeTextView above it.
    /// </summary>
    public const string PromoCodeSelectedTextView = nameof(PromoCodeSelectedTextView);

    /// <summary>
    /// The Fav keys belong to a favourites table cell: brand, title, price, item code, stock and
    /// size labels, plus the remove button and size-picker button keys.
    /// </summary>
    public const string FavTableViewCellBrandLabel = nameof(FavTableViewCellBrandLabel);

    public const string FavTableViewCellTitleLabel = nameof(FavTableViewCellTitleLabel);

    public const string FavTableViewCellLegalWarningStyle = nameof(FavTableViewCellLegalWarningStyle);

    public const string FavReadMoreLabelStyle = nameof(FavReadMoreLabelStyle);

    public const string FavTableViewCellPriceLabel = nameof(FavTableViewCellPriceLabel);

    public const string FavTableViewCellItemCodeLabel = nameof(FavTableViewCellItemCodeLabel);

    public const string FavTableViewCellRemoveButton = nameof(FavTableViewCellRemoveButton);

    public const string FavTableViewCellSizeTextLabel = nameof(FavTableViewCellSizeTextLabel);

    public const string FavTableViewCellSizePickerTextButton = nameof(FavTableViewCellSizePickerTextButton);

    public const string FavTableViewCellInStockLabel = nameof(FavTableViewCellInStockLabel);

    /// <summary>
    /// The favourites "save permanently" keys split text (title, description) from decoration
    /// (background and border views). This lets each part be styled separately.
    /// </summary>
    public const string FavouritesSavePermanentlyTitle = nameof(FavouritesSavePermanentlyTitle);

    /// <summary>
    /// The declaration wraps onto two lines only because of its length. The value is still the
    /// member name through nameof.
    /// </summary>
    public const string FavouritesSavePermanentlyTitleBackgroundView =
        nameof(FavouritesSavePermanentlyTitleBackgroundView);

    public const string FavouritesSavePermanentlyTitleBorderView = nameof(FavouritesSavePermanentlyTitleBorderView);

    public const string FavouritesSavePermanentlyDescription = nameof(FavouritesSavePermanentlyDescription);

    /// <summary>
    /// The favourites alert keys cover the header background and border views, the dismiss image
    /// view, and the label, label view and description label.
    /// </summary>
    public const string FavouritesAlertHeaderBackgroundView = nameof(FavouritesAlertHeaderBackgroundView);

    public const string FavouritesAlertHeaderBorderView = nameof(FavouritesAlertHeaderBorderView);

    public const string FavouritesAlertDismissImageView = nameof(FavouritesAlertDismissImageView);

    public const string FavouritesAlertLabel = nameof(FavouritesAlertLabel);

    public const string FavouritesAlertLabelView = nameof(FavouritesAlertLabelView);

    public const string FavouritesAlertDescriptionLabel = nameof(FavouritesAlertDescriptionLabel);

    /// <summary>
    /// The count-header keys separate the background, the title text, the count text and the border
    /// view. The sign-in button key follows them.
    /// </summary>
    public const string FavouritesCountHeaderBackground = nameof(FavouritesCountHeaderBackground);

    public const string FavouritesCountTitleTextLabel = nameof(FavouritesCountTitleTextLabel);

    public const string FavouritesCountTextLabel = nameof(FavouritesCountTextLabel);

    public const string FavouritesSignInButton = nameof(FavouritesSignInButton);

    public const string FavouritesCountTitleBorderView = nameof(FavouritesCountTitleBorderView);

    public const string FavouritesEmptyTableViewCellLabel = nameof(FavouritesEmptyTableViewCellLabel);

    public const string FavouritesEmptyTableViewCellView = nameof(FavouritesEmptyTableViewCellView);

    public const string FavouritesOffMessageLabel = nameof(FavouritesOffMessageLabel);

    public const string FavouritesOffTitleLabel = nameof(FavouritesOffTitleLabel);

    /// <summary>
    /// The notification keys pair a background with continue and plain buttons and title and
    /// message labels. The continue-as-guest button and label come right after.
    /// </summary>
    public const string FavouritesNotificationBackground = nameof(FavouritesNotificationBackground);

    public const string FavouritesNotificationContinueButton = nameof(FavouritesNotificationContinueButton);

    public const string FavouritesNotificationButton = nameof(FavouritesNotificationButton);

    public const string FavouritesNotificationTitleLabel = nameof(FavouritesNotificationTitleLabel);

    public const string FavouritesNotificationMessageLabel = nameof(FavouritesNotificationMessageLabel);

    public const string FavouritesContinueAsGuestButton = nameof(FavouritesContinueAsGuestButton);

    public const string FavouritesContinueAsGuestLabel = nameof(FavouritesContinueAsGuestLabel);

    /// <summary>
    /// The intelligent-recommendation keys come in two layouts, a collection view with its cell and
    /// a table-view cell. Each layout has its own title label key.
    /// </summary>
    public const string IntelligentRecommendationsCollectionView = nameof(IntelligentRecommendationsCollectionView);

    public const string IntelligentRecommendationsCollectionViewCell =
        nameof(IntelligentRecommendationsCollectionViewCell);

    /// <summary>
    /// Long member names produce equally long values, because nameof copies the whole identifier.
    /// Nothing here shortens or prefixes them.
    /// </summary>
    public const string IntelligentRecommendationsCollectionViewCellRecommendationPriceLabel =
        nameof(IntelligentRecommendationsCollectionViewCellRecommendationPriceLabel);

    public const string IntelligentRecommendationsCollectionViewCellRecommendationTitleLabel =
        nameof(IntelligentRecommendationsCollectionViewCellRecommendationTitleLabel);

    public const string IntelligentRecommendationsCollectionViewCellRecommendationDescriptionLabel =
        nameof(IntelligentRecommendationsCollectionViewCellRecommendationDescriptionLabel);

    /// <summary>
    /// The name ends in "Spacing", like StyleWithCollectionViewCellSpacing and
    /// QuickFilterLabelSpacing. All three are still plain strings equal to their member names.
    /// </summary>
    public const string IntelligentRecommendationsCollectionViewCellSpacing =
        nameof(IntelligentRecommendationsCollectionViewCellSpacing);

    /// <summary>
    /// The table-view form of the recommendations has a cell key, a title label key and a search
    /// button key. These are separate from the collection-view keys above.
    /// </summary>
    public const string IntelligentRecommendationsTableViewCell = nameof(IntelligentRecommendationsTableViewCell);

    public const string IntelligentRecommendationsTableViewCellTitleLabel =
        nameof(IntelligentRecommendationsTableViewCellTitleLabel);

    public const string IntelligentRecommendationsTableViewCellSearchButton =
        nameof(IntelligentRecommendationsTableViewCellSearchButton);

    /// <summary>
    /// The inbox keys cover the message cell (title, sub-header, time, image view) and the empty,
    /// unavailable and enable-notifications states.
    /// </summary>
    public const string InboxCellTitleLabel = nameof(InboxCellTitleLabel);

    public const string InboxCellSubHeaderLabel = nameof(InboxCellSubHeaderLabel);

    public const string InboxCellTimeLabel = nameof(InboxCellTimeLabel);

    public const string InboxEnableNotificationsButton = nameof(InboxEnableNotificationsButton);

    public const string InboxNoMessagesLabel = nameof(InboxNoMessagesLabel);

    public const string InboxUnavailableServiceLabel = nameof(InboxUnavailableServiceLabel);

    public const string InboxCellImageView = nameof(InboxCellImageView);

    public const string EnhancedSearchItemTitleLabel = nameof(EnhancedSearchItemTitleLabel);

    /// <summary>
    /// The StyleWith keys repeat the recommendations pattern: a collection-view cell with price,
    /// title and spacing keys, then a table-view cell with a title key.
    /// </summary>
    public const string StyleWithCollectionViewCell = nameof(StyleWithCollectionViewCell);

    public const string StyleWithCollectionViewCellPriceLabel = nameof(StyleWithCollectionViewCellPriceLabel);

    public const string StyleWithCollectionViewCellTitleLabel = nameof(StyleWithCollectionViewCellTitleLabel);

    public const string StyleWithCollectionViewCellSpacing = nameof(StyleWithCollectionViewCellSpacing);

    public const string StyleWithTableViewCell = nameof(StyleWithTableViewCell);

    public const string StyleWithTableViewCellTitleLabel = nameof(StyleWithTableViewCellTitleLabel);

    /// <summary>
    /// The sizing-guide table keys separate the header container, the header text and the row text.
    /// The title, description and how-to-measure keys follow.
    /// </summary>
    public const string SizingGuideTableHeader = nameof(SizingGuideTableHeader);

    public const string SizingGuideTableHeaderText = nameof(SizingGuideTableHeaderText);

    public const string SizingGuideTableRowText = nameof(SizingGuideTableRowText);

    public const string SizingGuideLink = nameof(SizingGuideLink);

    public const string SizingTableTitle = nameof(SizingTableTitle);

    public const string SizingTableDescription = nameof(SizingTableDescription);

    public const string SizingGuideHowToMeasureTitle = nameof(SizingGuideHowToMeasureTitle);

    public const string SizingGuideHowToMeasureText = nameof(SizingGuideHowToMeasureText);

    /// <summary>
    /// The bullet-number key is distinct from SizingGuideHowToMeasureBullet declared much later.
    /// One is for the number text, the other has its own value "SizingGuideHowToMeasureBullet".
    /// </summary>
    public const string SizingGuideHowToMeasureBulletNumber = nameof(SizingGuideHowToMeasureBulletNumber);

    /// <summary>
    /// The NML keys keep the upper-case prefix in their values, for example
    /// "NMLSearchPlaceholderLabel". The later Nml-prefixed keys such as NmlCollectionsTitle keep
    /// the mixed-case form. In a case-sensitive comparison these prefixes never match each other.
    /// </summary>
    public const string NMLSearchPlaceholderLabel = nameof(NMLSearchPlaceholderLabel);

    public const string RecentSearchesHeaderLabel = nameof(RecentSearchesHeaderLabel);

    public const string NoRecentSearchesLabel = nameof(NoRecentSearchesLabel);

    public const string RecentSearchLabel = nameof(RecentSearchLabel);

    public const string SubCategoriesTableViewCellLabel = nameof(SubCategoriesTableViewCellLabel);

    public const string NMLCellLabel = nameof(NMLCellLabel);

    public const string NMLTitleLabel = nameof(NMLTitleLabel);

    /// <summary>
    /// The upper-case title is its own key, "NMLUpperCaseTitleLabel". Choosing it over
    /// NMLTitleLabel is done by passing this constant, not by any setting stored here.
    /// </summary>
    public const string NMLUpperCaseTitleLabel = nameof(NMLUpperCaseTitleLabel);

    public const string DepartmentCellLabel = nameof(DepartmentCellLabel);

    /// <summary>
    /// The literal "DepartmentTitleLabel" does not contain the member name. A text search for
    /// "NmlDepartmentTitle" in stored style names finds nothing, so search for the literal instead.
    /// </summary>
    public const string NmlDepartmentTitle = "DepartmentTitleLabel";

    public const string NmlCollectionsTitle = nameof(NmlCollectionsTitle);

    /// <summary>
    /// The empty recent-search keys cover a header and a body text. They are separate from
    /// NoRecentSearchesLabel above, which has its own value.
    /// </summary>
    public const string NmlEmptyRecentSearchViewHeader = nameof(NmlEmptyRecentSearchViewHeader);

    public const string NmlEmptyRecentSearchViewText = nameof(NmlEmptyRecentSearchViewText);

    /// <summary>
    /// The personalised-category keys are a container view, a title label and an item button, each
    /// equal to its member name.
    /// </summary>
    public const string PersonalisedCategoryView = nameof(PersonalisedCategoryView);

    public const string PersonalisedCategoryTitleLabel = nameof(PersonalisedCategoryTitleLabel);

    public const string PersonalisedCategoryItemButton = nameof(PersonalisedCategoryItemButton);
    
    /// <summary>
    /// The lingerie-pass keys are title and detail labels and a confirm button. The confirm button
    /// has a disabled form declared next to it.
    /// </summary>
    public const string LingeriePassTitleLabel = nameof(LingeriePassTitleLabel);

    public const string LingeriePassDetailLabel = nameof(LingeriePassDetailLabel);

    public const string LingeriePassConfirmButton = nameof(LingeriePassConfirmButton);

    /// <summary>
    /// The disabled confirm button is a separate key, "LingeriePassConfirmButtonDisabled". A caller
    /// changes appearance on enable or disable by switching constants.
    /// </summary>
    public const string LingeriePassConfirmButtonDisabled = nameof(LingeriePassConfirmButtonDisabled);

    /// <summary>
    /// The BrariTra PIN setup labels sit here. The matching PIN button, delete button and loading
    /// spinner keys are declared among the button and spinner keys further down.
    /// </summary>
    public const string BrariTraPinSetupTitleLabel = nameof(BrariTraPinSetupTitleLabel);

    public const string BrariTraPinSetupSuccessLabel = nameof(BrariTraPinSetupSuccessLabel);

    public const string BrariTraPinSetupBottomLabel = nameof(BrariTraPinSetupBottomLabel);

    public const string MissionItemLabel = nameof(MissionItemLabel);

    public const string MissionItemImageView = nameof(MissionItemImageView);

    /// <summary>
    /// The storefront error keys split title and body so the two lines of an error message can use
    /// different styles.
    /// </summary>
    public const string StorefrontErrorTitleLabel = nameof(StorefrontErrorTitleLabel);
    
    public const string StorefrontErrorBodyLabel = nameof(StorefrontErrorBodyLabel);

    /// <summary>
    /// The product keys cover title, price, item number, rating count and brand. Original, was,
    /// discounted and branded-markdown price labels are all distinct keys.
    /// </summary>
    public const string ProductTitleLabel = nameof(ProductTitleLabel);

    public const string ProductPriceLabel = nameof(ProductPriceLabel);

    public const string ProductItemNumberLabel = nameof(ProductItemNumberLabel);

    public const string ProductRatingCountLabel = nameof(ProductRatingCountLabel);

    public const string ProductBrandLabel = nameof(ProductBrandLabel);

    public const string ProductOriginalPriceLabel = nameof(ProductOriginalPriceLabel);

    public const string ProductWasPriceLabel = nameof(ProductWasPriceLabel);

    public const string ProductOptionsLabel = nameof(ProductOptionsLabel);

    public const string ProductSizingGuideLabel = nameof(ProductSizingGuideLabel);

    /// <summary>
    /// SideAddToBagLabel pairs with SideAddToBagView declared later. The two values differ only in
    /// their final word.
    /// </summary>
    public const string SideAddToBagLabel = nameof(SideAddToBagLabel);

    public const string ProductBrandedMarkdownEventPriceLabel = nameof(ProductBrandedMarkdownEventPriceLabel);

    public const string ProductDiscountedPriceLabel = nameof(ProductDiscountedPriceLabel);

    public const string ProductBrandedMarkdownEventTitleLabel = nameof(ProductBrandedMarkdownEventTitleLabel);

    public const string ProductBrandedMarkdownEventLabel = nameof(ProductBrandedMarkdownEventLabel);

    /// <summary>
    /// The product chip text has three state keys: Normal, Selected and Disabled. The chip cell
    /// keys later only have Normal and Selected.
    /// </summary>
    public const string ProductChipTextNormalLabel = nameof(ProductChipTextNormalLabel);

    public const string ProductChipTextSelectedLabel = nameof(ProductChipTextSelectedLabel);

    public const string ProductChipTextDisabledLabel = nameof(ProductChipTextDisabledLabel);

    public const string ProductSelectCupSizeMessageLabel = nameof(ProductSelectCupSizeMessageLabel);

    public const string ProductDetailsButton = nameof(ProductDetailsButton);

    public const string ProductShareButton = nameof(ProductShareButton);

    public const string ProductReviewsButton = nameof(ProductReviewsButton);

    /// <summary>
    /// The bag notification keys cover the title, brand, item-added, detail, price, top-price and
    /// sale labels. The container view, detail view and view-bag button keys appear near the end.
    /// </summary>
    public const string BagNotificationTitleLabel = nameof(BagNotificationTitleLabel);

    public const string BagNotificationBrandLabel = nameof(BagNotificationBrandLabel);

    public const string BagNotificationItemAddedLabel = nameof(BagNotificationItemAddedLabel);

    public const string BagNotificationDetailLabel = nameof(BagNotificationDetailLabel);

    public const string BagNotificationPriceLabel = nameof(BagNotificationPriceLabel);

    public const string BagNotificationTopPriceLabel = nameof(BagNotificationTopPriceLabel);

    public const string BagNotificationSaleLabel = nameof(BagNotificationSaleLabel);

    /// <summary>
    /// Despite sitting among product keys, its value is "BagItemInfoView", since nameof takes only
    /// the identifier.
    /// </summary>
    public const string BagItemInfoView = nameof(BagItemInfoView);

    /// <summary>
    /// The product description has two web view keys, one for the body and one for the title, each
    /// equal to its member name.
    /// </summary>
    public const string ProductDescriptionWebView = nameof(ProductDescriptionWebView);

    public const string ProductDescriptionTitleWebView = nameof(ProductDescriptionTitleWebView);
    
    /// <summary>
    /// The PLP price keys distinguish the normal, was, discounted and branded-markdown prices. The
    /// was price also has a hidden form.
    /// </summary>
    public const string PLPPriceLabel = nameof(PLPPriceLabel);

    public const string PLPWasPriceLabel = nameof(PLPWasPriceLabel);

    /// <summary>
    /// Hiding is expressed as a different key, "PLPWasPriceLabelHidden", not as a visibility flag.
    /// The style matched under this name decides how it looks.
    /// </summary>
    public const string PLPWasPriceLabelHidden = nameof(PLPWasPriceLabelHidden);

    public const string PLPDiscountPriceLabel = nameof(PLPDiscountPriceLabel);

    public const string PLPBrandedMarkdownEventPriceLabel = nameof(PLPBrandedMarkdownEventPriceLabel);
    
    public const string PLPDescLabel = nameof(PLPDescLabel);

    public const string PLPListSetPriceLabel = nameof(PLPListSetPriceLabel);

    public const string PLPListTotalItemCount = nameof(PLPListTotalItemCount);

    public const string PLPCategoryLabel = nameof(PLPCategoryLabel);

    public const string PLPSectionBreakLabel = nameof(PLPSectionBreakLabel);

    /// <summary>
    /// The tabbed-filter keys cover the title, cancel and clear-all labels, item labels in normal
    /// and selected form, result item labels, the view-results button and the price-slider
    /// controls.
    /// </summary>
    public const string PLPTabbedFilterTitleLabel = nameof(PLPTabbedFilterTitleLabel);

    public const string PLPTabbedFilterCancelLabel = nameof(PLPTabbedFilterCancelLabel);

    public const string PLPTabbedFilterClearAllLabel = nameof(PLPTabbedFilterClearAllLabel);

    /// <summary>
    /// The sale-event clear-all label parallels PLPTabbedFilterClearAllLabel. Other sale-event
    /// variants appear at SaleEventPrimaryNavTitleStyle, SaleEventPushButton and
    /// SaleEventBagDoneButton.
    /// </summary>
    public const string PLPTabbedFilterSaleEventClearAllLabel = nameof(PLPTabbedFilterSaleEventClearAllLabel);

    public const string PLPTabbedFilterItemLabel = nameof(PLPTabbedFilterItemLabel);
    
    public const string PLPTabbedFilterItemSelectedLabel = nameof(PLPTabbedFilterItemSelectedLabel);

    /// <summary>
    /// Unselected result items have both a label key and a count key, while selected items have
    /// only a label key.
    /// </summary>
    public const string PLPTabbedFilterResultsUnselectedItemLabel = nameof(PLPTabbedFilterResultsUnselectedItemLabel);

    public const string PLPTabbedFilterResultsUnselectedItemCountLabel = nameof(PLPTabbedFilterResultsUnselectedItemCountLabel);

    public const string PLPTabbedFilterResultsSelectedItemLabel = nameof(PLPTabbedFilterResultsSelectedItemLabel);

    public const string PLPTabbedFilterViewResultsButton = nameof(PLPTabbedFilterViewResultsButton);

    /// <summary>
    /// The disabled view-results button is its own key, "PLPTabbedFilterDisabledViewResultsButton",
    /// so enabling and disabling the button swaps between two constants.
    /// </summary>
    public const string PLPTabbedFilterDisabledViewResultsButton = nameof(PLPTabbedFilterDisabledViewResultsButton);

    public const string PLPTabbedFilterSelectedOptionsLabel = nameof(PLPTabbedFilterSelectedOptionsLabel);

    public const string PLPTabbedFilterBottomBorderView = nameof(PLPTabbedFilterBottomBorderView);

    public const string PLPTabbedFilterNotificationLabel = nameof(PLPTabbedFilterNotificationLabel);

    public const string PLPTabbedFilterPriceSliderLabel = nameof(PLPTabbedFilterPriceSliderLabel);

    public const string PLPTabbedFilterPriceResetButton = nameof(PLPTabbedFilterPriceResetButton);

    public const string PLPTabbedFilterPriceSliderValues = nameof(PLPTabbedFilterPriceSliderValues);

    /// <summary>
    /// These three keys use the "Plp" casing, so their values begin "Plp" while the neighbouring
    /// ones begin "PLP". For example, "PlpTabbedFilterPriceRangeLabel" never equals a string
    /// spelled with "PLP" under the case-sensitive default of string equality.
    /// </summary>
    public const string PlpTabbedFilterPriceRangeLabel = nameof(PlpTabbedFilterPriceRangeLabel);

    public const string PlpTabbedFilterSofasPriceResetButton = nameof(PlpTabbedFilterSofasPriceResetButton);

    public const string PlpTabbedFilterPricePickerButton = nameof(PlpTabbedFilterPricePickerButton);

    public const string PLPTabbedFilterSearchBar = nameof(PLPTabbedFilterSearchBar);

    /// <summary>
    /// The sort-filter label and header view keys are separate from the tabbed-filter keys above,
    /// although both belong to the PLP run.
    /// </summary>
    public const string PLPSortFilterLabel = nameof(PLPSortFilterLabel);

    public const string PLPSortFilterHeaderView = nameof(PLPSortFilterHeaderView);

    public const string PLPBrandLabel = nameof(PLPBrandLabel);
    
    /// <summary>
    /// The PLP search bar keys separate the label, placeholder label, bar view and background view.
    /// </summary>
    public const string PLPSearchBarLabel = nameof(PLPSearchBarLabel);

    public const string PLPSearchBarPlaceholderLabel = nameof(PLPSearchBarPlaceholderLabel);

    public const string PLPSearchBarView = nameof(PLPSearchBarView);

    public const string PLPSearchBarBackgroundView = nameof(PLPSearchBarBackgroundView);

    /// <summary>
    /// The PlpSbc keys (collection name, price range, composition, name, price) use mixed-case
    /// prefixes. Their values are distinct from the upper-case SBC keys declared later.
    /// </summary>
    public const string PlpSbcCollectionNameLabel = nameof(PlpSbcCollectionNameLabel);

    public const string PlpSbcPriceRangeLabel = nameof(PlpSbcPriceRangeLabel);

    public const string PlpSbcCompositionLabel = nameof(PlpSbcCompositionLabel);

    public const string PlpSbcNameLabel = nameof(PlpSbcNameLabel);

    public const string PlpSbcPriceLabel = nameof(PlpSbcPriceLabel);

    public const string QuickFilterLabel = nameof(QuickFilterLabel);

    /// <summary>
    /// A spacing key sits next to the QuickFilterLabel it shares a name with. Its value
    /// "QuickFilterLabelSpacing" is a different key.
    /// </summary>
    public const string QuickFilterLabelSpacing = nameof(QuickFilterLabelSpacing);

    public const string ChipLabel = nameof(ChipLabel);

    /// <summary>
    /// The country-selector keys cover the navigation view and label, the header view and heading,
    /// and list entries. The selected country and selected language have their own keys.
    /// </summary>
    public const string CountrySelectorNavigationView = nameof(CountrySelectorNavigationView);

    public const string CountrySelectorNavigationLabel = nameof(CountrySelectorNavigationLabel);

    public const string CountrySelectorHeaderView = nameof(CountrySelectorHeaderView);

    public const string CountrySelectorHeadingLabel = nameof(CountrySelectorHeadingLabel);

    public const string CountrySelectorListCountryLabel = nameof(CountrySelectorListCountryLabel);

    /// <summary>
    /// The selected country is a separate key from CountrySelectorListCountryLabel, so highlighting
    /// an entry means giving it this constant instead.
    /// </summary>
    public const string CountrySelectorListCountrySelectedLabel = nameof(CountrySelectorListCountrySelectedLabel);

    public const string CountrySelectorListSelectedLanguageLabel = nameof(CountrySelectorListSelectedLanguageLabel);

    /// <summary>
    /// The settings keys include a generic title and header title plus the biometrics labels. The
    /// switch button key, SettingsSwitchButton, is declared later among the buttons.
    /// </summary>
    public const string SettingsTitleLabel = nameof(SettingsTitleLabel);

    public const string SettingsHeaderTitleLabel = nameof(SettingsHeaderTitleLabel);

    public const string SettingsBiometricsEnableLabel = nameof(SettingsBiometricsEnableLabel);

    public const string SettingsBiometricsDescriptionLabel = nameof(SettingsBiometricsDescriptionLabel);

    public const string SettingsBiometricsDescriptionLinkLabel = nameof(SettingsBiometricsDescriptionLinkLabel);

    /// <summary>
    /// The biometrics confirmation keys are a heading and a details label. They are separate from
    /// the settings biometrics labels above.
    /// </summary>
    public const string BiometricsConfirmationHeadingLabel = nameof(BiometricsConfirmationHeadingLabel);

    public const string BiometricsConfirmationDetailsLabel = nameof(BiometricsConfirmationDetailsLabel);

    /// <summary>
    /// The store-locator keys mix buttons (address, sort, header, locate-me, directions), labels,
    /// the search bar and its placeholder, separator, header and image views.
    /// </summary>
    public const string StoreLocatorAddressButton = nameof(StoreLocatorAddressButton);

    public const string StoreLocatorSortLabel = nameof(StoreLocatorSortLabel);

    public const string StoreLocatorStoreNameLabel = nameof(StoreLocatorStoreNameLabel);

    public const string StoreLocatorInfoTitleLabel = nameof(StoreLocatorInfoTitleLabel);

    public const string StoreLocatorInfoSubTitleLabel = nameof(StoreLocatorInfoSubTitleLabel);

    public const string StoreLocatorInfoBodyLabel = nameof(StoreLocatorInfoBodyLabel);

    public const string StoreLocatorOpenTimesFooterLabel = nameof(StoreLocatorOpenTimesFooterLabel);

    public const string StoreLocatorSortButton = nameof(StoreLocatorSortButton);

    public const string StoreLocatorSearchBar = nameof(StoreLocatorSearchBar);

    public const string StoreLocatorSearchBarPlaceholderLabel = nameof(StoreLocatorSearchBarPlaceholderLabel);

    public const string StoreLocatorOpenTimesTitleSeparatorView = nameof(StoreLocatorOpenTimesTitleSeparatorView);

    public const string StoreLocatorHeaderButton = nameof(StoreLocatorHeaderButton);
    
    /// <summary>
    /// The selected header button is its own key, "StoreLocatorHeaderButtonSelected". The same
    /// selected-versus-normal pattern is used across this class.
    /// </summary>
    public const string StoreLocatorHeaderButtonSelected = nameof(StoreLocatorHeaderButtonSelected);
    
    public const string StoreLocatorHeaderView = nameof(StoreLocatorHeaderView);

    public const string StoreLocatorLocateMeButton = nameof(StoreLocatorLocateMeButton);

    public const string StoreLocatorDirectionsButton = nameof(StoreLocatorDirectionsButton);

    public const string StoreLocatorListImageView = nameof(StoreLocatorListImageView);

    public const string StoreLocatorOfferedServiceLabel = nameof(StoreLocatorOfferedServiceLabel);

    /// <summary>
    /// The upper-case SBC keys cover option cells, dimensions, headers, the delivery label, swatch
    /// labels, share and info-page text.
    /// </summary>
    public const string SBCOptionCellTitleLabel = nameof(SBCOptionCellTitleLabel);

    public const string SBCOptionCellSelectionLabel = nameof(SBCOptionCellSelectionLabel);

    public const string SBCOptionsDimensionsTitleLabel = nameof(SBCOptionsDimensionsTitleLabel);

    public const string SBCOptionsDimensionsPriceLabel = nameof(SBCOptionsDimensionsPriceLabel);

    public const string SBCOptionsDimensionsSubtitleLabel = nameof(SBCOptionsDimensionsSubtitleLabel);

    public const string SBCTitleLabel = nameof(SBCTitleLabel);

    public const string SBCSubtitleLabel = nameof(SBCSubtitleLabel);

    public const string SBCDeliveryLabel = nameof(SBCDeliveryLabel);

    public const string SBCOptionsFeetTitle = nameof(SBCOptionsFeetTitle);

    public const string SBCOptionsHeaderTitleLabel = nameof(SBCOptionsHeaderTitleLabel);

    public const string SBCOptionsHeaderSubtitleLabel = nameof(SBCOptionsHeaderSubtitleLabel);

    public const string SBCOptionsHeaderPriceLabel = nameof(SBCOptionsHeaderPriceLabel);

    public const string SBCOptionsHeaderDeliveryTimeLabel = nameof(SBCOptionsHeaderDeliveryTimeLabel);

    public const string SBCDimensionsBannerLabel = nameof(SBCDimensionsBannerLabel);
    
    /// <summary>
    /// SBCPdpTitleLabel yields "SBCPdpTitleLabel", which is a different string from SBCTitleLabel
    /// above.
    /// </summary>
    public const string SBCPdpTitleLabel = nameof(SBCPdpTitleLabel);

    public const string SBCSwatchTitleLabel = nameof(SBCSwatchTitleLabel);
    
    public const string SBCSwatchDeliveryLabel = nameof(SBCSwatchDeliveryLabel);

    public const string SBCOrderSwatchLabel = nameof(SBCOrderSwatchLabel);
    
    public const string SBCShareLabel = nameof(SBCShareLabel);

    public const string SBCInfoPageText = nameof(SBCInfoPageText);

    public const string SBCInfoPageTitle = nameof(SBCInfoPageTitle);

    /// <summary>
    /// The button keys begin here. PrimaryPushButton and the bordered, round-bordered and
    /// sale-event variants are independent values.
    /// </summary>
    public const string PrimaryPushButton = nameof(PrimaryPushButton);

    /// <summary>
    /// The contingency keys offer a large and a normal title, paragraph styles (one with a Medium
    /// form) and a footer. Each is its own string.
    /// </summary>
    public const string ContingencyTitleLarge = nameof(ContingencyTitleLarge);

    public const string ContingencyTitle = nameof(ContingencyTitle);

    public const string ContingencyParagraph1 = nameof(ContingencyParagraph1);

    public const string ContingencyParagraph1Medium = nameof(ContingencyParagraph1Medium);

    public const string ContingencyParagraph2 = nameof(ContingencyParagraph2);

    public const string ContingencyFooterText = nameof(ContingencyFooterText);

    public const string SaleEventPushButton = nameof(SaleEventPushButton);

    public const string BorderedPushButton = nameof(BorderedPushButton);

    public const string RoundBorderedButton = nameof(RoundBorderedButton);

    public const string SizingGuideSwitchButton = nameof(SizingGuideSwitchButton);

    /// <summary>
    /// The bag edit and done buttons are separate keys, and the done button has a sale-event form
    /// at SaleEventBagDoneButton. Toggling edit mode therefore swaps button constants.
    /// </summary>
    public const string BagEditButton = nameof(BagEditButton);

    public const string BagDoneButton = nameof(BagDoneButton);

    public const string SaleEventBagDoneButton = nameof(SaleEventBagDoneButton);

    public const string BagItemSizePickerButton = nameof(BagItemSizePickerButton);

    public const string BagItemQuantityPickerButton = nameof(BagItemQuantityPickerButton);

    /// <summary>
    /// The gift banner keys are a description label, a button and a label. They are distinct from
    /// the BagGiftOffer keys declared higher up.
    /// </summary>
    public const string BagGiftBannerDescriptionLabel = nameof(BagGiftBannerDescriptionLabel);

    public const string BagGiftBannerButton = nameof(BagGiftBannerButton);

    public const string BagGiftBannerLabel = nameof(BagGiftBannerLabel);

    public const string ScrollToTopButton = nameof(ScrollToTopButton);

    public const string SigninButton = nameof(SigninButton);

    public const string BlackSecondaryButton = nameof(BlackSecondaryButton);

    /// <summary>
    /// The price-history and size-guide button and label keys for the product page are grouped
    /// here. The clearance label has its own value.
    /// </summary>
    public const string ProductPriceHistoryLabel = nameof(ProductPriceHistoryLabel);

    public const string ProductPriceHistoryClearanceLabel = nameof(ProductPriceHistoryClearanceLabel);

    public const string ProductPriceHistoryButton = nameof(ProductPriceHistoryButton);

    public const string ProductSizeGuideButton = nameof(ProductSizeGuideButton);

    public const string ProductSizingGuideTextButton = nameof(ProductSizingGuideTextButton);

    /// <summary>
    /// WebViewCloseButton differs from WebViewCloseLabel declared near the top, so a close control
    /// can be styled as either a button or a label depending on the key passed.
    /// </summary>
    public const string WebViewCloseButton = nameof(WebViewCloseButton);

    public const string LingeriePassPickerButtonStyle = nameof(LingeriePassPickerButtonStyle);

    /// <summary>
    /// A literal replaces nameof, and the value reads "LingeriePassPassApplyPromotionButtonStyle",
    /// with "Pass" twice, unlike the member name. Code or style data that matches on this key needs
    /// that exact text, so keep it if the member is renamed.
    /// </summary>
    public const string LingeriePassApplyPromotionButtonStyle = "LingeriePassPassApplyPromotionButtonStyle";

    /// <summary>
    /// The view key follows the same literal pattern, "LingeriePassPassApplyPromotionViewStyle". It
    /// cannot be rebuilt from the member name either.
    /// </summary>
    public const string LingeriePassApplyPromotionViewStyle = "LingeriePassPassApplyPromotionViewStyle";

    public const string SizingGuideCloseLabel = nameof(SizingGuideCloseLabel);

    public const string BrariTraPinButton = nameof(BrariTraPinButton);

    public const string BrariTraPinDeleteButton = nameof(BrariTraPinDeleteButton);

    public const string SettingsSwitchButton = nameof(SettingsSwitchButton);

    public const string VisualSearchToolbarButton = nameof(VisualSearchToolbarButton);

    public const string SignoutLabelButton = nameof(SignoutLabelButton);

    /// <summary>
    /// The literal "CancelSearchLabelButton" inserts "Label" that the member name lacks. Renaming
    /// CancelSearchButton does not change this key.
    /// </summary>
    public const string CancelSearchButton = "CancelSearchLabelButton";

    /// <summary>
    /// BagItemProductImage marks the start of the view and image keys. Like the others, it is a
    /// plain nameof value.
    /// </summary>
    public const string BagItemProductImage = nameof(BagItemProductImage);

    public const string TabBar = nameof(TabBar);

    public const string SplashView = nameof(SplashView);

    public const string AppHeaderView = nameof(AppHeaderView);

    public const string AZBrandHeaderView = nameof(AZBrandHeaderView);

    public const string PopoverMenuBackground = nameof(PopoverMenuBackground);

    /// <summary>
    /// The literal "PopoverMenuTitleStyle" equals the value of PopoverMenuTitleStyle near the top,
    /// so these two constants resolve to one key. Changing either one separates them.
    /// </summary>
    public const string PopoverMenuTableViewStyle = "PopoverMenuTitleStyle";

    public const string BagNotificationView = nameof(BagNotificationView);

    public const string BagNotificationDetailView = nameof(BagNotificationDetailView);

    public const string BagNotificationViewBagButton = nameof(BagNotificationViewBagButton);
    
    public const string PdpPipImageCollectionView = nameof(PdpPipImageCollectionView);

    public const string PdpPipParentLayoutView = nameof(PdpPipParentLayoutView);

    public const string ShoppingBagView = nameof(ShoppingBagView);

    public const string ProductSizeDropDown = nameof(ProductSizeDropDown);

    public const string BagHeaderBottomSeparatorView = nameof(BagHeaderBottomSeparatorView);

    public const string NmlCellImageViewStyle = nameof(NmlCellImageViewStyle);

    /// <summary>
    /// The value adds a "Style" suffix: "SecondaryNavigationTableViewCellStyle". The member name
    /// omits it, so the key cannot be derived from the name.
    /// </summary>
    public const string SecondaryNavigationTableViewCell = "SecondaryNavigationTableViewCellStyle";

    public const string DepartmentTableViewCell = nameof(DepartmentTableViewCell);

    public const string TertiaryNavigationLabel = nameof(TertiaryNavigationLabel);

    /// <summary>
    /// The sizing-guide switch segments come in Single, Start, Mid and End positions, each with a
    /// Selected twin, giving eight keys. A caller picks one by both position and selection.
    /// </summary>
    public const string SizingGuideSingleSwitch = nameof(SizingGuideSingleSwitch);

    public const string SizingGuideSingleSwitchSelected = nameof(SizingGuideSingleSwitchSelected);

    public const string SizingGuideStartSwitch = nameof(SizingGuideStartSwitch);

    public const string SizingGuideStartSwitchSelected = nameof(SizingGuideStartSwitchSelected);

    public const string SizingGuideMidSwitch = nameof(SizingGuideMidSwitch);

    public const string SizingGuideMidSwitchSelected = nameof(SizingGuideMidSwitchSelected);

    public const string SizingGuideEndSwitch = nameof(SizingGuideEndSwitch);

    public const string SizingGuideEndSwitchSelected = nameof(SizingGuideEndSwitchSelected);

    public const string SizingGuideHowToMeasureBullet = nameof(SizingGuideHowToMeasureBullet);

    /// <summary>
    /// The social image, view and border keys complement SocialHeader declared near the top.
    /// </summary>
    public const string SocialImage = nameof(SocialImage);

    public const string SocialView = nameof(SocialView);

    public const string SocialViewBorder = nameof(SocialViewBorder);

    public const string SignOutBarView = nameof(SignOutBarView);

    public const string HomepageFooterView = nameof(HomepageFooterView);

    public const string HomepageCategoryBarView = nameof(HomepageCategoryBarView);
    
    public const string HomepageCategoryBarItemView = nameof(HomepageCategoryBarItemView);

    public const string SearchView = nameof(SearchView);

    public const string NMLSearchBar = nameof(NMLSearchBar);

    /// <summary>
    /// The selected search bar is a separate key, "NMLSearchBarSelected", alongside the plain bar
    /// and its text field key.
    /// </summary>
    public const string NMLSearchBarSelected = nameof(NMLSearchBarSelected);

    public const string NMLSearchBarTextField = nameof(NMLSearchBarTextField);

    public const string PrimaryNavCollectionView = nameof(PrimaryNavCollectionView);

    public const string VisualSearchToolbarView = nameof(VisualSearchToolbarView);

    public const string DrawerMenuItemHeaderView = nameof(DrawerMenuItemHeaderView);

    public const string SideAddToBagView = nameof(SideAddToBagView);

    /// <summary>
    /// The literal "SubCategoriesTableViewCellHeight" ends in "Height" while the member name ends
    /// in "Cell". It also differs from SubCategoriesTableViewCellLabel, so the two are separate
    /// keys.
    /// </summary>
    public const string SubCategoriesTableViewCell = "SubCategoriesTableViewCellHeight";

    public const string MissionItemCollectionViewCell = nameof(MissionItemCollectionViewCell);

    /// <summary>
    /// Chip cells have Normal and Selected keys for both text and image forms, and the image form
    /// also has inner-view keys. Unlike the chip text labels, there is no Disabled cell key.
    /// </summary>
    public const string ProductChipTextCellNormal = nameof(ProductChipTextCellNormal);

    public const string ProductChipTextCellSelected = nameof(ProductChipTextCellSelected);

    public const string ProductChipImageCellNormal = nameof(ProductChipImageCellNormal);

    public const string ProductChipImageCellSelected = nameof(ProductChipImageCellSelected);

    public const string ProductChipImageCellInnerViewNormal = nameof(ProductChipImageCellInnerViewNormal);

    public const string ProductChipImageCellInnerViewSelected = nameof(ProductChipImageCellInnerViewSelected);

    public const string QuickFilterCollectionViewCell = nameof(QuickFilterCollectionViewCell);

    /// <summary>
    /// The spinner keys vary by colour, plus a tick variant and a BrariTra one. The colour comes
    /// from whichever key is passed, not from a parameter.
    /// </summary>
    public const string BlackLoadingSpinner = nameof(BlackLoadingSpinner);

    public const string WhiteLoadingSpinner = nameof(WhiteLoadingSpinner);

    /// <summary>
    /// The space between nameof and its parenthesis is allowed and changes nothing, so the value is
    /// still "GreyLoadingSpinner".
    /// </summary>
    public const string GreyLoadingSpinner = nameof (GreyLoadingSpinner);

    public const string LoadingSpinnerWithTick = nameof(LoadingSpinnerWithTick);

    public const string BrariTraLoadingSpinner = nameof(BrariTraLoadingSpinner);

    /// <summary>
    /// The price-history table and separator keys finish the price-history set whose labels are
    /// declared at the top of the class.
    /// </summary>
    public const string PriceHistoryTable = nameof(PriceHistoryTable);

    public const string PriceHistorySeparator = nameof(PriceHistorySeparator);

    /// <summary>
    /// MoreViewPopoverStyle and PopoverMenuItemHeaderView are distinct from the popover title and
    /// background keys, which are declared separately.
    /// </summary>
    public const string MoreViewPopoverStyle = nameof(MoreViewPopoverStyle);

    public const string PopoverMenuItemHeaderView = nameof(PopoverMenuItemHeaderView);

    public const string CookieMessageLabel = nameof(CookieMessageLabel);

    /// <summary>
    /// The horizontal-filter keys cover the container view, the selected-indicator view, a label
    /// and a name. The indicator has its own key instead of a selected form of the label.
    /// </summary>
    public const string PlpHorizontalFilterView = nameof(PlpHorizontalFilterView);

    public const string PlpHorizontalFilterSelectedIndicatorView = nameof(PlpHorizontalFilterSelectedIndicatorView);
    
    public const string PlpHorizontalFilterLabel = nameof(PlpHorizontalFilterLabel);

    public const string PlpHorizontalFilterName = nameof(PlpHorizontalFilterName);
        
}
