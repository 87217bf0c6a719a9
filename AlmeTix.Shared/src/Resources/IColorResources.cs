/*
 * Declares a read-only set of Xamarin.Forms Color values that an implementing class must supply
 * and that callers read by property name. Every member is a get-only property, so colours cannot
 * be set through this interface. Two members carry Obsolete attributes that name their
 * replacements, and one is hidden from editor completion.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace AlmeTix.Shared.Resources
{
    /// <summary>
    /// Every implementer must provide a getter for each property, so adding a member here stops
    /// existing implementations from compiling until they add it.
    /// </summary>
    public interface IColorResources
    {
        Color ChooseSizeBorderColor { get; }

		/// <summary>
		/// Obsolete without the error flag only raises a compiler warning, so existing callers
		/// still build. The replacement it names, TextPrimaryColor, is declared further down in
		/// this interface.
		/// </summary>
		[Obsolete("Use TextPrimaryColor")]
		Color DefaultTextColor { get; }

		/// <summary>
		/// This is also only a warning. The replacement it names, PrimaryMainColor, sits in the
		/// Primary group below.
		/// </summary>
		[Obsolete("Use PrimaryMainColor")]
		Color DefaultTintColor { get; }

		Color DelayedTextColor { get; }

		Color DisabledTintColor { get; }

		Color InStockTextColor { get; }

		Color OutOfStockTextColor { get; }

		Color SavedForLaterItemCountTextColor { get; }

		Color TabBarBackgroundColor { get; }

		Color TabBarForegroundColor { get; }

		Color UnavailableTextColor { get; }

		Color DiscountedColor { get; }

        Color BrandedMarkdownColor { get; }

        /// <summary>
        /// Member names mix the "Color" and "Colour" spellings, as in QuickFiltersBackgroundColour.
        /// Callers and any string-based bindings must use each name exactly as spelled.
        /// </summary>
        Color QuickFiltersBackgroundColour { get; }

		Color HeaderLogoOnPressedColor { get; }

		Color DepartmentItemSeparatorColor { get; }

		Color HomeSubscribePrimaryTextColour { get; }

		Color HomeSubscribeSecondaryTextColour { get; }

		Color HomeSubscribeErrorTextColour { get; }

		Color HomeSubscribeHyperlinkTextColour { get; }

		Color SearchResultsSortColor { get; }

		Color DefaultTextDisabledColor { get; }

		Color DefaultTintBackgroundColor { get; }

		Color KeepMeInTheLoopBannerBoxColour { get; }

		Color ShoppingBagDisclaimerBackgroundColour { get; }

		Color ShoppingBagHeaderItemsBackgroundColour { get; }

		Color ShoppingBagHeaderNoItemsBackgroundColour { get; }

        /// <summary>
        /// EditorBrowsableState.Never only hides this member from code completion. It remains
        /// public and callable, and implementers must still supply it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		Color AfterInitializeColor { get; }

		/// <summary>
		/// From here on, names follow a group-then-variant scheme such as Action, Background,
		/// Error, Grey and Info, unlike the screen-specific names above.
		/// </summary>
		Color ActionActive54pColor { get; }

		Color ActionActiveContrast54pColor { get; }

		Color ActionDisabled30pColor { get; }

		Color ActionDisabledBackgroundColor { get; }

		Color ActionDisabledBorderColor { get; }

		Color ActionEnabledBackgroundColor { get; }

		Color ActionEnabledBorderColor { get; }

		Color ActionFocusedBorderColor { get; }

		Color ActionHover4pColor { get; }

		Color ActionHoverBorderColor { get; }

		Color BackgroundDefaultColor { get; }

		Color BackgroundMainColor { get; }

		Color BackgroundPaperColor { get; }

		Color ComponentsButtonContainedPrimaryDisabledBackgroundColor { get; }

		Color ComponentsButtonContainedPrimaryDisabledContrastTextColor { get; }

		Color ComponentsButtonContainedPrimaryEnabledBackgroundColor { get; }

		Color ComponentsButtonContainedPrimaryEnabledContrastTextColor { get; }

		Color ComponentsChipsFilledNewInEnabledBackgroundColor { get; }

		Color ComponentsChipsFilledNewInEnabledTextColor { get; }

		Color ErrorBackgroundColor { get; }

		Color ErrorContrastColor { get; }

		Color ErrorDarkColor { get; }

		Color ErrorDisabled30pColor { get; }

		Color ErrorLightColor { get; }

		Color ErrorMainColor { get; }

		/// <summary>
		/// Grey50Color is declared after Grey500Color, so the order here is not numeric. Order has
		/// no effect, since members are looked up by name.
		/// </summary>
		Color Grey100Color { get; }

		Color Grey200Color { get; }

		Color Grey300Color { get; }

		Color Grey400Color { get; }

		Color Grey500Color { get; }

		Color Grey50Color { get; }

		Color Grey600Color { get; }

		Color Grey700Color { get; }

		Color Grey800Color { get; }

		Color Grey900Color { get; }

		Color InfoBackgroundColor { get; }

		Color InfoContrastColor { get; }

		Color InfoDarkColor { get; }

		Color InfoDisabled30pColor { get; }

		Color InfoLightColor { get; }

		Color InfoMainColor { get; }

		Color OtherBackdropOverlayColor { get; }

        Color OtherBrandBarColor { get; }

		Color OtherBrandBarContentColor { get; }

		Color OtherClearanceColor { get; }

        Color OtherDividerColor { get; }

		/// <summary>Divider between rows of a Seasons department menu.</summary>
		Color SeasonsDividerColor { get; }

		/// <summary>Row background of a Seasons department menu.</summary>
		Color SeasonsBackgroundColor { get; }

		Color OtherFocusColor { get; }

		Color OtherGlobalBarColor { get; }

		Color OtherGlobalBarContentColor { get; }

		Color OtherMarkdownColor { get; }

		Color OtherNavBarColor { get; }

		Color OtherNavBarContentColor { get; }

		Color OtherNotificationColor { get; }

		Color OtherPromotionColor { get; }

		Color OtherRatingActiveColor { get; }

		Color OtherRatingHoverColor { get; }

		Color OtherRatingInactiveColor { get; }

		Color OtherSaleColor { get; }

		Color OtherTabBarColor { get; }

		Color OtherTabBarDisabledColor { get; }

		Color OtherTabBarFocusedColor { get; }

		/// <summary>
		/// The Primary and Secondary groups declare the same nine suffixes: Contrast, Dark, Light,
		/// Main, four Shades variants and ShadesDisabled30p.
		/// </summary>
		Color PrimaryContrastColor { get; }

		Color PrimaryDarkColor { get; }

		Color PrimaryLightColor { get; }

		Color PrimaryMainColor { get; }

		Color PrimaryShades12pColor { get; }

		Color PrimaryShades4pColor { get; }

		Color PrimaryShades50pColor { get; }

		Color PrimaryShades8pColor { get; }

		Color PrimaryShadesDisabled30pColor { get; }

		Color SecondaryContrastColor { get; }

		Color SecondaryDarkColor { get; }

		Color SecondaryLightColor { get; }

		Color SecondaryMainColor { get; }

		Color SecondaryShades12pColor { get; }

		Color SecondaryShades4pColor { get; }

		Color SecondaryShades50pColor { get; }

		Color SecondaryShades8pColor { get; }

		Color SecondaryShadesDisabled30pColor { get; }

		/// <summary>
		/// The Success, Warning, Error and Info groups each declare the same six suffixes:
		/// Background, Contrast, Dark, Disabled30p, Light and Main.
		/// </summary>
		Color SuccessBackgroundColor { get; }

		Color SuccessContrastColor { get; }

		Color SuccessDarkColor { get; }

		Color SuccessDisabled30pColor { get; }

		Color SuccessLightColor { get; }

		Color SuccessMainColor { get; }

		Color TextContrastColor { get; }

		Color TextDisabledColor { get; }

		/// <summary>
		/// This is the replacement named by the Obsolete message on DefaultTextColor.
		/// </summary>
		Color TextPrimaryColor { get; }

		Color TextSecondaryColor { get; }

		Color WarningBackgroundColor { get; }

		Color WarningContrastColor { get; }

		Color WarningDarkColor { get; }

		Color WarningDisabled30pColor { get; }

		Color WarningLightColor { get; }

		Color WarningMainColor { get; }
    }
}
