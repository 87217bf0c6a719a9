/*
 * Exposes a theme's colours as typed, read-only properties over a Xamarin.Forms
 * ResourceDictionary, so callers can use IColorResources instead of string keys. Each getter looks
 * up the entry whose key is the property's own name and unboxes it to Color on every read, with
 * nothing cached. A concrete subclass has to put the base entries in the dictionary, including
 * DefaultTextColor and DefaultTintColor, and then call AfterInitialize once. That call adds three
 * more entries, two of them derived from those base colours. Reading any property whose key has
 * not been added fails at the dictionary lookup.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace AlmeTix.Shared.Resources
{
	/// <summary>
	/// Being abstract, it holds no colours of its own; a subclass fills the dictionary. The result
	/// is still an ordinary ResourceDictionary that can be used as a resource source and also
	/// passed around as IColorResources.
	/// </summary>
	public abstract class BaseColorResources : ResourceDictionary, IColorResources
	{
		/// <summary>
		/// Every property follows this pattern. Because nameof ties the key to the property name,
		/// renaming a property also changes the key it reads, so whatever adds the entry must use
		/// the new name. The cast unboxes an object, so the stored value must itself be a Color; a
		/// string such as a hex code stored under the key raises InvalidCastException.
		/// </summary>
		public Color BrandedMarkdownColor => (Color)this[nameof(BrandedMarkdownColor)];
		public Color ChooseSizeBorderColor => (Color)this[nameof(ChooseSizeBorderColor)];
		public Color DefaultTextColor => (Color)this[nameof(DefaultTextColor)];
		public Color DefaultTintColor => (Color)this[nameof(DefaultTintColor)];
		public Color DelayedTextColor => (Color)this[nameof(DelayedTextColor)];
		public Color DepartmentItemSeparatorColor => (Color)this[nameof(DepartmentItemSeparatorColor)];
		public Color DiscountedColor => (Color)this[nameof(DiscountedColor)];
		public Color DisabledTintColor => (Color)this[nameof(DisabledTintColor)];
		public Color HeaderLogoOnPressedColor => (Color)this[nameof(HeaderLogoOnPressedColor)];
		public Color InStockTextColor => (Color)this[nameof(InStockTextColor)];
		public Color OutOfStockTextColor => (Color)this[nameof(OutOfStockTextColor)];
		public Color SavedForLaterItemCountTextColor => (Color)this[nameof(SavedForLaterItemCountTextColor)];
		public Color TabBarBackgroundColor => (Color)this[nameof(TabBarBackgroundColor)];
		public Color TabBarForegroundColor => (Color)this[nameof(TabBarForegroundColor)];
		public Color UnavailableTextColor => (Color)this[nameof(UnavailableTextColor)];
		public Color QuickFiltersBackgroundColour => (Color)this[nameof(QuickFiltersBackgroundColour)];
		public Color HomeSubscribePrimaryTextColour => (Color)this[nameof(HomeSubscribePrimaryTextColour)];
		public Color HomeSubscribeSecondaryTextColour => (Color)this[nameof(HomeSubscribeSecondaryTextColour)];
		public Color HomeSubscribeErrorTextColour => (Color)this[nameof(HomeSubscribeErrorTextColour)];
		public Color HomeSubscribeHyperlinkTextColour => (Color)this[nameof(HomeSubscribeHyperlinkTextColour)];
		/// <summary>
		/// This entry and the next are not meant to be supplied by a subclass: AfterInitialize adds
		/// them. Reading either before that call fails, and a subclass that has already added
		/// either key makes AfterInitialize throw on the duplicate.
		/// </summary>
		public Color DefaultTextDisabledColor => (Color)this[nameof(DefaultTextDisabledColor)];
		public Color DefaultTintBackgroundColor => (Color)this[nameof(DefaultTintBackgroundColor)];
		public Color SearchResultsSortColor => (Color)this[nameof(SearchResultsSortColor)];

		public Color KeepMeInTheLoopBannerBoxColour => (Color)this[nameof(KeepMeInTheLoopBannerBoxColour)];
		public Color ShoppingBagDisclaimerBackgroundColour => (Color)this[nameof(ShoppingBagDisclaimerBackgroundColour)];
		public Color ShoppingBagHeaderItemsBackgroundColour => (Color)this[nameof(ShoppingBagHeaderItemsBackgroundColour)];
		public Color ShoppingBagHeaderNoItemsBackgroundColour => (Color)this[nameof(ShoppingBagHeaderNoItemsBackgroundColour)];
		/// <summary>
		/// Hidden from IntelliSense by EditorBrowsable. Its entry exists only once AfterInitialize
		/// has run, so checking for the key with ContainsKey shows whether that call took place,
		/// while reading this property before then fails at the lookup.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color AfterInitializeColor => (Color)this[nameof(AfterInitializeColor)];

		/// <summary>
		/// Must run after DefaultTextColor and DefaultTintColor are in the dictionary, since it
		/// reads them. It must also run only once: ResourceDictionary.Add throws ArgumentException
		/// on a key that already exists, so a second call fails at its first Add. An override that
		/// does not call this base method leaves the three keys below missing.
		/// </summary>
		public virtual void AfterInitialize()
		{
			// MultiplyAlpha scales only the alpha channel. An opaque DefaultTextColor (alpha 1.0)
			// gives the same RGB at alpha 0.3, and one already at alpha 0.5 gives 0.15.
			Add(nameof(DefaultTextDisabledColor), DefaultTextColor.MultiplyAlpha(0.3));
			// Same rule with a factor of 0.05, so alpha 1.0 becomes 0.05, a near-transparent wash
			// of the tint. The Color value is stored at this point, so replacing DefaultTintColor
			// later does not update this entry.
			Add(nameof(DefaultTintBackgroundColor), DefaultTintColor.MultiplyAlpha(0.05));
			// Added last, so if either Add above throws, this marker is never written.
			Add(nameof(AfterInitializeColor), Color.Magenta);
		}

		/// <summary>
		/// From here on no entry is computed in this class. Each of these keys must already be in
		/// the dictionary before its property is read.
		/// </summary>
		public Color ActionActive54pColor => (Color)this[nameof(ActionActive54pColor)];
		public Color ActionActiveContrast54pColor => (Color)this[nameof(ActionActiveContrast54pColor)];
		public Color ActionDisabled30pColor => (Color)this[nameof(ActionDisabled30pColor)];
		public Color ActionDisabledBackgroundColor => (Color)this[nameof(ActionDisabledBackgroundColor)];
		public Color ActionDisabledBorderColor => (Color)this[nameof(ActionDisabledBorderColor)];
		public Color ActionEnabledBackgroundColor => (Color)this[nameof(ActionEnabledBackgroundColor)];
		public Color ActionEnabledBorderColor => (Color)this[nameof(ActionEnabledBorderColor)];
		public Color ActionFocusedBorderColor => (Color)this[nameof(ActionFocusedBorderColor)];
		public Color ActionHover4pColor => (Color)this[nameof(ActionHover4pColor)];
		public Color ActionHoverBorderColor => (Color)this[nameof(ActionHoverBorderColor)];
		public Color BackgroundDefaultColor => (Color)this[nameof(BackgroundDefaultColor)];
		public Color BackgroundMainColor => (Color)this[nameof(BackgroundMainColor)];
		public Color BackgroundPaperColor => (Color)this[nameof(BackgroundPaperColor)];
		public Color ComponentsButtonContainedPrimaryDisabledBackgroundColor => (Color)this[nameof(ComponentsButtonContainedPrimaryDisabledBackgroundColor)];
		public Color ComponentsButtonContainedPrimaryDisabledContrastTextColor => (Color)this[nameof(ComponentsButtonContainedPrimaryDisabledContrastTextColor)];
		public Color ComponentsButtonContainedPrimaryEnabledBackgroundColor => (Color)this[nameof(ComponentsButtonContainedPrimaryEnabledBackgroundColor)];
		public Color ComponentsButtonContainedPrimaryEnabledContrastTextColor => (Color)this[nameof(ComponentsButtonContainedPrimaryEnabledContrastTextColor)];
		public Color ComponentsChipsFilledNewInEnabledBackgroundColor => (Color)this[nameof(ComponentsChipsFilledNewInEnabledBackgroundColor)];
		public Color ComponentsChipsFilledNewInEnabledTextColor => (Color)this[nameof(ComponentsChipsFilledNewInEnabledTextColor)];
		public Color ErrorBackgroundColor => (Color)this[nameof(ErrorBackgroundColor)];
		public Color ErrorContrastColor => (Color)this[nameof(ErrorContrastColor)];
		public Color ErrorDarkColor => (Color)this[nameof(ErrorDarkColor)];
		public Color ErrorDisabled30pColor => (Color)this[nameof(ErrorDisabled30pColor)];
		public Color ErrorLightColor => (Color)this[nameof(ErrorLightColor)];
		public Color ErrorMainColor => (Color)this[nameof(ErrorMainColor)];
		/// <summary>
		/// The Grey entries are separate keys, and nothing here enforces any order or relation
		/// between them. Declaration order, such as Grey50Color listed after Grey500Color, has no
		/// effect on lookup.
		/// </summary>
		public Color Grey100Color => (Color)this[nameof(Grey100Color)];
		public Color Grey200Color => (Color)this[nameof(Grey200Color)];
		public Color Grey300Color => (Color)this[nameof(Grey300Color)];
		public Color Grey400Color => (Color)this[nameof(Grey400Color)];
		public Color Grey500Color => (Color)this[nameof(Grey500Color)];
		public Color Grey50Color => (Color)this[nameof(Grey50Color)];
		public Color Grey600Color => (Color)this[nameof(Grey600Color)];
		public Color Grey700Color => (Color)this[nameof(Grey700Color)];
		public Color Grey800Color => (Color)this[nameof(Grey800Color)];
		public Color Grey900Color => (Color)this[nameof(Grey900Color)];
		public Color InfoBackgroundColor => (Color)this[nameof(InfoBackgroundColor)];
		public Color InfoContrastColor => (Color)this[nameof(InfoContrastColor)];
		public Color InfoDarkColor => (Color)this[nameof(InfoDarkColor)];
		public Color InfoDisabled30pColor => (Color)this[nameof(InfoDisabled30pColor)];
		public Color InfoLightColor => (Color)this[nameof(InfoLightColor)];
		public Color InfoMainColor => (Color)this[nameof(InfoMainColor)];
		public Color OtherBackdropOverlayColor => (Color)this[nameof(OtherBackdropOverlayColor)];
		public Color OtherBrandBarColor => (Color)this[nameof(OtherBrandBarColor)];
		public Color OtherBrandBarContentColor => (Color)this[nameof(OtherBrandBarContentColor)];
		public Color OtherClearanceColor => (Color)this[nameof(OtherClearanceColor)];
		public Color OtherDividerColor => (Color)this[nameof(OtherDividerColor)];
		public Color SeasonsDividerColor => (Color)this[nameof(SeasonsDividerColor)];
		public Color SeasonsBackgroundColor => (Color)this[nameof(SeasonsBackgroundColor)];
		public Color OtherFocusColor => (Color)this[nameof(OtherFocusColor)];
		public Color OtherGlobalBarColor => (Color)this[nameof(OtherGlobalBarColor)];
		public Color OtherGlobalBarContentColor => (Color)this[nameof(OtherGlobalBarContentColor)];
		public Color OtherMarkdownColor => (Color)this[nameof(OtherMarkdownColor)];
		public Color OtherNavBarColor => (Color)this[nameof(OtherNavBarColor)];
		public Color OtherNavBarContentColor => (Color)this[nameof(OtherNavBarContentColor)];
		public Color OtherNotificationColor => (Color)this[nameof(OtherNotificationColor)];
		public Color OtherPromotionColor => (Color)this[nameof(OtherPromotionColor)];
		public Color OtherRatingActiveColor => (Color)this[nameof(OtherRatingActiveColor)];
		public Color OtherRatingHoverColor => (Color)this[nameof(OtherRatingHoverColor)];
		public Color OtherRatingInactiveColor => (Color)this[nameof(OtherRatingInactiveColor)];
		public Color OtherSaleColor => (Color)this[nameof(OtherSaleColor)];
		public Color OtherTabBarColor => (Color)this[nameof(OtherTabBarColor)];
		public Color OtherTabBarDisabledColor => (Color)this[nameof(OtherTabBarDisabledColor)];
		public Color OtherTabBarFocusedColor => (Color)this[nameof(OtherTabBarFocusedColor)];
		/// <summary>
		/// Primary and Secondary entries are stored independently. Unlike
		/// DefaultTintBackgroundColor, the shade entries are not derived from the main colour by
		/// MultiplyAlpha, so changing PrimaryMainColor leaves them as they were.
		/// </summary>
		public Color PrimaryContrastColor => (Color)this[nameof(PrimaryContrastColor)];
		public Color PrimaryDarkColor => (Color)this[nameof(PrimaryDarkColor)];
		public Color PrimaryLightColor => (Color)this[nameof(PrimaryLightColor)];
		public Color PrimaryMainColor => (Color)this[nameof(PrimaryMainColor)];
		public Color PrimaryShades12pColor => (Color)this[nameof(PrimaryShades12pColor)];
		public Color PrimaryShades4pColor => (Color)this[nameof(PrimaryShades4pColor)];
		public Color PrimaryShades50pColor => (Color)this[nameof(PrimaryShades50pColor)];
		public Color PrimaryShades8pColor => (Color)this[nameof(PrimaryShades8pColor)];
		public Color PrimaryShadesDisabled30pColor => (Color)this[nameof(PrimaryShadesDisabled30pColor)];
		public Color SecondaryContrastColor => (Color)this[nameof(SecondaryContrastColor)];
		public Color SecondaryDarkColor => (Color)this[nameof(SecondaryDarkColor)];
		public Color SecondaryLightColor => (Color)this[nameof(SecondaryLightColor)];
		public Color SecondaryMainColor => (Color)this[nameof(SecondaryMainColor)];
		public Color SecondaryShades12pColor => (Color)this[nameof(SecondaryShades12pColor)];
		public Color SecondaryShades4pColor => (Color)this[nameof(SecondaryShades4pColor)];
		public Color SecondaryShades50pColor => (Color)this[nameof(SecondaryShades50pColor)];
		public Color SecondaryShades8pColor => (Color)this[nameof(SecondaryShades8pColor)];
		public Color SecondaryShadesDisabled30pColor => (Color)this[nameof(SecondaryShadesDisabled30pColor)];
		public Color SuccessBackgroundColor => (Color)this[nameof(SuccessBackgroundColor)];
		public Color SuccessContrastColor => (Color)this[nameof(SuccessContrastColor)];
		public Color SuccessDarkColor => (Color)this[nameof(SuccessDarkColor)];
		public Color SuccessDisabled30pColor => (Color)this[nameof(SuccessDisabled30pColor)];
		public Color SuccessLightColor => (Color)this[nameof(SuccessLightColor)];
		public Color SuccessMainColor => (Color)this[nameof(SuccessMainColor)];
		public Color TextContrastColor => (Color)this[nameof(TextContrastColor)];
		public Color TextDisabledColor => (Color)this[nameof(TextDisabledColor)];
		public Color TextPrimaryColor => (Color)this[nameof(TextPrimaryColor)];
		public Color TextSecondaryColor => (Color)this[nameof(TextSecondaryColor)];
		public Color WarningBackgroundColor => (Color)this[nameof(WarningBackgroundColor)];
		public Color WarningContrastColor => (Color)this[nameof(WarningContrastColor)];
		public Color WarningDarkColor => (Color)this[nameof(WarningDarkColor)];
		public Color WarningDisabled30pColor => (Color)this[nameof(WarningDisabled30pColor)];
		public Color WarningLightColor => (Color)this[nameof(WarningLightColor)];
		/// <summary>
		/// This is the last lookup of the same form. A colour added to IColorResources needs a
		/// matching property in this class and an entry under the identical key before it can be
		/// read.
		/// </summary>
		public Color WarningMainColor => (Color)this[nameof(WarningMainColor)];
	}
}
