/*
 * Builds the default styles for product screens: price and special-event labels, text-link and
 * bordered buttons, and the chip cells and drop-down used to pick product options. Every method is
 * protected virtual and builds a new style object from FontProvider fonts and ColourProvider
 * colours, so a subclass can override one style and leave the rest alone. The methods that switch
 * on PlatformType give Android and iOS separate values and return null for any other platform, so
 * callers must cope with a missing style.
 */
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
	public partial class ControlStyleProvider : IControlStyleProvider
	{
		#region Product Specific Styles

		#region Labels

		/// <summary>
		/// The was-price is struck through and black at size 14 on both platforms; iOS adds bold
		/// while Android keeps FontAttributes.None.
		/// </summary>
		protected virtual LabelControlStyle GetProductWasPriceLabelStyle()
		{
			switch (PlatformType)
			{
				case PlatformType.Android:
					return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 14, FontAttributes.None, textColour: Color.Black, lineThroughText: true);

				case PlatformType.iOS:
					return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 14, FontAttributes.Bold, textColour: Color.Black, lineThroughText: true);
			}

			// Reached only when PlatformType is neither Android nor iOS; the caller gets null
			// rather than a fallback style.
			return null;
		}

		/// <summary>
		/// Renders as a bare text link: zero padding, zero border and corner radius, a white
		/// background, and text aligned to the end in the default tint colour. The two nulls are
		/// positional arguments, so check the ButtonControlStyle constructor before reordering
		/// anything here.
		/// </summary>
		protected virtual ButtonControlStyle GetProductPriceHistoryButtonStyle() =>
			new ButtonControlStyle(FontProvider.GetFont(FontWeight.Medium),
								   14,
								   FontAttributes.None,
								   ColourProvider.DefaultTintColor,
								   TextAlignment.End,
								   null,
								   null,
								   TextCaseRequest.Indifferent,
								   new Thickness(0, 0, 0, 0),
								   buttonBackgroundColour: Color.White,
								   cornerRadius: 0,
								   borderWidth: 0);

		/// <summary>
		/// Only the border is set, so everything else falls to the constructor defaults. The 1-unit
		/// grey (140, 140, 140) border with radius 5 matches the size drop-down, so the two
		/// controls look alike.
		/// </summary>
		protected virtual ButtonControlStyle GetProductSizeGuideButtonStyle() =>
			new ButtonControlStyle(borderColour: Color.FromRgb(140, 140, 140), borderWidth: 1, cornerRadius: 5);

		/// <summary>
		/// Identical to the price history button except for a transparent background instead of
		/// white, so it shows whatever sits behind it.
		/// </summary>
		protected virtual ButtonControlStyle GetProductSizingGuideTextButtonStyle() =>
			new ButtonControlStyle(FontProvider.GetFont(FontWeight.Medium),
								   14,
								   FontAttributes.None,
								   ColourProvider.DefaultTintColor,
								   TextAlignment.End,
								   null,
								   null,
								   TextCaseRequest.Indifferent,
								   new Thickness(0, 0, 0, 0),
								   buttonBackgroundColour: Color.Transparent,
								   cornerRadius: 0,
								   borderWidth: 0);

		/// <summary>
		/// The Android and iOS branches return identical values here; keeping them separate lets
		/// one platform change without affecting the other.
		/// </summary>
		protected virtual LabelControlStyle GetProductSpecialEventTitleLabelStyle()
		{
			switch (PlatformType)
			{
				case PlatformType.Android:
					return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 15, textColour: ColourProvider.SpecialEventColor);

				case PlatformType.iOS:
					return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 15, textColour: ColourProvider.SpecialEventColor);
			}

			return null;
		}

		protected virtual LabelControlStyle GetProductSpecialEventLabelStyle()
		{
			switch (PlatformType)
			{
				case PlatformType.Android:
					return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 15, textColour: ColourProvider.SpecialEventColor);

				case PlatformType.iOS:
					return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 15, textColour: ColourProvider.SpecialEventColor);
			}

			return null;
		}

		protected virtual LabelControlStyle GetPlpSpecialEventPriceLabelStyle()
		{
			switch (PlatformType)
			{
				case PlatformType.Android:
					return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 14, FontAttributes.None, textColour: ColourProvider.SpecialEventColor);

				case PlatformType.iOS:
					return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 14, FontAttributes.None, textColour: ColourProvider.SpecialEventColor);
			}

			return null;
		}

		/// <summary>
		/// Unlike the PLP special-event price above, which uses size 14 on both platforms, this one
		/// uses 15 on iOS and 14 on Android.
		/// </summary>
		protected virtual LabelControlStyle GetProductSpecialEventPriceLabelStyle()
		{
			switch (PlatformType)
			{
				case PlatformType.Android:
					return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 14, FontAttributes.None, textColour: ColourProvider.SpecialEventColor);

				case PlatformType.iOS:
					return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 15, FontAttributes.None, textColour: ColourProvider.SpecialEventColor);
			}

			return null;
		}

		/// <summary>
		/// The sale price uses SalePriceTextColor rather than the special-event colour, at size 15
		/// on both platforms.
		/// </summary>
		protected virtual LabelControlStyle GetProductDiscountedPriceLabelStyle()
		{
			switch (PlatformType)
			{
				case PlatformType.Android:
					return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 15, FontAttributes.None, textColour: ColourProvider.SalePriceTextColor);

				case PlatformType.iOS:
					return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 15, FontAttributes.None, textColour: ColourProvider.SalePriceTextColor);
			}

			return null;

		}

		#endregion

		#region Buttons

		/// <summary>
		/// The details, share and reviews buttons share the same font, size 14 and black text, but
		/// each builds its own style, so changing one leaves the others as they are.
		/// </summary>
		protected virtual ButtonControlStyle GetProductDetailsButtonStyle() =>
			new ButtonControlStyle(fontFamily: FontProvider.GetFont(FontWeight.Medium),
								   textSize: 14,
								   textColour: Color.Black);

		protected virtual ButtonControlStyle GetProductShareButtonStyle() =>
			new ButtonControlStyle(fontFamily: FontProvider.GetFont(FontWeight.Medium),
								   textSize: 14,
								   textColour: Color.Black);

		protected virtual ButtonControlStyle GetProductReviewsButtonStyle() =>
			new ButtonControlStyle(fontFamily: FontProvider.GetFont(FontWeight.Medium),
								   textSize: 14,
								   textColour: Color.Black);

		#endregion

		#region Views

		/// <summary>
		/// The null and the four 15s are positional constructor arguments; check ViewControlStyle
		/// to see which slot each fills before editing them.
		/// </summary>
		protected virtual ViewControlStyle GetProductDescriptionWebViewStyle() =>
			new ViewControlStyle(null, 15, 15, 15, 15);

		protected virtual ViewControlStyle GetProductSizeDropDownStyle() =>
			new ViewControlStyle(borderWidth: new Thickness(1, 1, 1, 1),
								 cornerRadius: new CornerRadius(5),
								 borderColour: Color.FromRgb(140, 140, 140));

		/// <summary>
		/// Normal and disabled chip text use Regular weight. Selected text switches to Medium but
		/// keeps the normal text colour, so selection shows through weight and the cell style
		/// rather than through text colour.
		/// </summary>
		protected virtual LabelControlStyle GetProductChipTextNormalLabelStyle() =>
			new LabelControlStyle(fontFamily: FontProvider.GetFont(FontWeight.Regular),
								  textSize: 14,
								  textColour: ColourProvider.ProductChipTextNormalColour,
								  horizontalTextAlignment: TextAlignment.Center);

		protected virtual LabelControlStyle GetProductChipTextSelectedLabelStyle() =>
			new LabelControlStyle(fontFamily: FontProvider.GetFont(FontWeight.Medium),
								  textSize: 14,
								  textColour: ColourProvider.ProductChipTextNormalColour,
								  horizontalTextAlignment: TextAlignment.Center);

		protected virtual LabelControlStyle GetProductChipTextDisabledLabelStyle() =>
			new LabelControlStyle(fontFamily: FontProvider.GetFont(FontWeight.Regular),
								  textSize: 14,
								  textColour: ColourProvider.ProductChipTextDisabledColour,
								  horizontalTextAlignment: TextAlignment.Center);

		protected virtual ViewControlStyle GetProductChipTextCellNormalStyle() =>
			new ViewControlStyle(backgroundColour: Color.White,
								 borderWidth: new Thickness(1, 1, 1, 1),
								 cornerRadius: new CornerRadius(4),
								 borderColour: ColourProvider.ProductChipBorderNormalColour);

		/// <summary>
		/// A selected cell doubles the border width from 1 to 2 and changes both the background and
		/// border colours. Its corner radius of 4 matches the normal cell, so the chip keeps its
		/// shape when selected.
		/// </summary>
		protected virtual ViewControlStyle GetProductChipTextCellSelectedStyle() =>
			new ViewControlStyle(backgroundColour: ColourProvider.ProductChipBackgroundSelectedColour,
								 borderWidth: new Thickness(2, 2, 2, 2),
								 cornerRadius: new CornerRadius(4),
								 borderColour: ColourProvider.ProductChipBorderSelectedColour);

		/// <summary>
		/// Image chips use a transparent background instead of the white used by text chips, so the
		/// image shows through. They keep the same 1-unit border and radius of 4.
		/// </summary>
		protected virtual ViewControlStyle GetProductChipImageCellNormalStyle() =>
			new ViewControlStyle(backgroundColour: Color.Transparent,
								 borderWidth: new Thickness(1, 1, 1, 1),
								 cornerRadius: new CornerRadius(4),
								 borderColour: ColourProvider.ProductChipBorderNormalColour);

		#endregion

		#endregion
	}
}
