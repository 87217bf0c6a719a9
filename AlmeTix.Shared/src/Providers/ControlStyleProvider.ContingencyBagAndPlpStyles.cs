using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    public partial class ControlStyleProvider : IControlStyleProvider
	{
        #region ContingencyScreen

        /// <summary>
        /// Contingency paragraph 2 label style.
        /// </summary>
        /// <returns>The contingency paragraph 2 label style.</returns>
        protected virtual LabelControlStyle GetContingencyParagraph2LabelStyle()
        {
            // Android and iOS get identical styles, but any other PlatformType value falls to
            // default and returns null, so callers must handle a missing style.
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle(FontProvider.GetFont(FontWeight.Light), (float)14, FontAttributes.None, Color.Black, Xamarin.Forms.TextAlignment.Center);

                case PlatformType.iOS:
                    return new LabelControlStyle(FontProvider.GetFont(FontWeight.Light), (float)14, FontAttributes.None, Color.Black, Xamarin.Forms.TextAlignment.Center);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Contingency footer label style.
        /// </summary>
        /// <returns>The contingency footer label style.</returns>
        protected virtual LabelControlStyle GetContingencyFooterLabelStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle(FontProvider.GetFont(FontWeight.Light), (float)12, FontAttributes.None, Color.Black, Xamarin.Forms.TextAlignment.Center);

                case PlatformType.iOS:
                    return new LabelControlStyle(FontProvider.GetFont(FontWeight.Light), (float)12, FontAttributes.None, Color.Black, Xamarin.Forms.TextAlignment.Center);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Contingency update required header label style.
        /// </summary>
        /// <returns>The contingency update required header label style.</returns>
        protected virtual LabelControlStyle GetContingencyUpdateRequiredHeaderLabelStyle()
        {
            // This always returns null on every platform. An override is the only way to give this
            // header a style.
            return null;
        }

        #endregion

        #region BagListPage

        /// <summary>
        /// Gets the bag edit button style.
        /// </summary>
        /// <returns>The bag edit button style.</returns>
        protected virtual ButtonControlStyle GetBagEditButtonStyle()
		{
			// The two platform branches are currently identical, so a change meant for both must
			// be made in both. Other platforms return null.
			switch (PlatformType)
			{
				case PlatformType.Android:
					// Thickness(8, 5, 8, 5) is left, top, right, bottom, giving 8 horizontal and 5
					// vertical padding.
					return new ButtonControlStyle(
						FontProvider.GetFont(FontWeight.Medium),
						(float)12,
						FontAttributes.None,
						Color.Black,
						Xamarin.Forms.TextAlignment.Center,
						null,
						null,
						TextCaseRequest.ForceCaps,
						new Thickness(8, 5, 8, 5),
						Color.White,
						4,
						1,
						Color.Black);
				
				case PlatformType.iOS:
					return new ButtonControlStyle(
						FontProvider.GetFont(FontWeight.Medium),
						(float)12,
						FontAttributes.None,
						Color.Black,
						Xamarin.Forms.TextAlignment.Center,
						null,
						null,
						TextCaseRequest.ForceCaps,
						new Thickness(8, 5, 8, 5),
						Color.White,
						4,
						1,
						Color.Black);
				
				default:
					return null;
			}
		}

		/// <summary>
		/// Gets the bag done button style.
		/// </summary>
		/// <returns>The bag done button style.</returns>
		protected virtual ButtonControlStyle GetBagDoneButtonStyle()
		{
			// Unlike the edit button, this style has no platform switch. It returns a non-null
			// style on every platform, including ones the other getters map to null.
			return new ButtonControlStyle(
				FontProvider.GetFont(FontWeight.Medium),
				(float)12,
				FontAttributes.Bold,
				this.ColourProvider.PrimaryPushButtonTextColor,
				Xamarin.Forms.TextAlignment.Center,
				0.05f,
				null,
				TextCaseRequest.ForceCaps,
				new Thickness(6, 3, 6, 3),
				this.ColourProvider.PrimaryPushButtonBackgroundColor,
				5);
		}
        
        /// <summary>
        /// This style is for the contingency call-to-action button. It has no text-case forcing, so
        /// button text shows as supplied, while the bag buttons force caps.
        /// </summary>
        protected virtual ButtonControlStyle GetContingencyCTAStyle()
        {
            // Only Android and iOS produce a style; other platform values return null.
            switch (PlatformType)
            {
                case PlatformType.Android:
                    // Thickness(16d) applies 16 on all four sides, whereas the bag buttons use
                    // separate horizontal and vertical values.
                    return new ButtonControlStyle(
                        FontProvider.GetFont(FontWeight.Medium),
                        14,
                        FontAttributes.None,
                        Color.White,
                        Xamarin.Forms.TextAlignment.Center,
                        null,
                        null,
                        TextCaseRequest.Indifferent,
                        new Thickness(16d),
                        Color.Black);

                case PlatformType.iOS:
                    return new ButtonControlStyle(
                        FontProvider.GetFont(FontWeight.Medium),
                        14,
                        FontAttributes.None,
                        Color.White,
                        Xamarin.Forms.TextAlignment.Center,
                        null,
                        null,
                        TextCaseRequest.Indifferent,
                        new Thickness(16d),
                        Color.Black);

                default:
                    return null;
            }
        }

        #endregion

        #region ProductListPage
        /// <summary>
        /// Gets the PLP price label style.
        /// </summary>
        /// <returns>The PLP price label style.</returns>
        protected virtual LabelControlStyle GetPLPPriceLabelStyle()
		{
			// This style has no platform switch, so unlike the switched getters it never returns
			// null.
			return new LabelControlStyle(
				FontProvider.GetFont(FontWeight.Medium),
				textColor: Color.Black,
				fontSize: (float)14);
		}

        /// <summary>
        /// Gets the PLP was price label style.
        /// </summary>
        /// <returns>The PLP was price label style.</returns>
        protected virtual LabelControlStyle GetPLPWasPriceLabelStyle()
        {
            // This matches the PLP price style except for the strikethrough, so size and font
            // changes should be kept in step with that style.
            return new LabelControlStyle(
                FontProvider.GetFont(FontWeight.Medium),
                textColor: Color.Black,
                strikethrough: true,
                fontSize: (float) 14);
        }


        /// <summary>
        /// Gets the PLP discount price label style.
        /// </summary>
        /// <returns>The PLP discount price label style.</returns>
        protected virtual LabelControlStyle GetPLPDiscountPriceLabelStyle()
		{
			// Both branches use the same hex colour literal. Updating one without the other would
			// make the platforms diverge.
			switch (PlatformType)
			{
				case PlatformType.Android:
					return new LabelControlStyle(
                        FontProvider.GetFont(FontWeight.Medium),
						textColor: Color.FromHex("d91440"),
                        fontSize: (float)14);
				
				case PlatformType.iOS:
					return new LabelControlStyle(
						FontProvider.GetFont(FontWeight.Medium),
						textColor: Color.FromHex("d91440"),
						fontSize: (float)14);
				
				default:
					return null;
			}
		}

        /// <summary>
        /// Gets the PLP description label style.
        /// </summary>
        /// <returns>The PLP description label style.</returns>
        protected virtual LabelControlStyle GetPLPDescLabelStyle()
        {
            // These arguments are positional, so their meaning depends on the constructor's
            // parameter order. Inserting or reordering a constructor parameter would silently
            // shift the 38, 2 and true into other settings.
            return new LabelControlStyle(
                FontProvider.GetFont(FontWeight.Regular),
                (float)14,
                FontAttributes.None,
                Color.Black,
                null,
                null,
                null,
                null,
                null,
                TextCaseRequest.Indifferent,
                null,
                null,
                null,
                null,
                (float)38,
                null,
                2,
                true);
        }

		/// <summary>
		/// Gets the PLP list set price label style.
		/// </summary>
		/// <returns>The PLP list set price label style.</returns>
		protected virtual LabelControlStyle GetPLPListSetPriceLabelStyle()
		{
			return new LabelControlStyle(
				FontProvider.GetFont(FontWeight.Regular),
				textColor: Color.Black,
				fontSize: (float)12);
		}

		/// <summary>
		/// Gets the PLP new in label style.
		/// </summary>
		/// <returns>The PLP new in label style.</returns>
		protected virtual LabelControlStyle GetPLPNewInLabelStyle()
		{
			// Other platform values return null, so the new-in badge gets no style there.
			switch (PlatformType)
			{
				case PlatformType.Android:
					// The letter spacing of 0.71 and the black background are duplicated in the
					// iOS branch and must be changed together.
					return new LabelControlStyle(
						FontProvider.GetFont(FontWeight.Medium),
						textColor: Color.White,
						fontSize: (float)10,
						backgroundColor: Color.Black,
						letterSpacing: 0.71f
					);
				
				case PlatformType.iOS:
					return new LabelControlStyle(
						FontProvider.GetFont(FontWeight.Medium),
						textColor: Color.White,
						fontSize: (float)10,
						backgroundColor: Color.Black,
						letterSpacing: 0.71f
					);
				
				default:
					return null;
			}
		}

		/// <summary>
		/// Gets the list header title label style.
		/// </summary>
		/// <returns>The list header title label style.</returns>
		protected virtual LabelControlStyle GetListHeaderTitleLabelStyle()
		{
			// Only Android and iOS get the 24-point white header style; any other platform returns
			// null.
			switch (PlatformType)
			{
				case PlatformType.Android:
					return new LabelControlStyle(
						FontProvider.GetFont(FontWeight.Medium),
						textColor: Color.White,
						fontSize: (float)24);
				
				case PlatformType.iOS:
					return new LabelControlStyle(
						FontProvider.GetFont(FontWeight.Medium),
						textColor: Color.White,
						fontSize: (float)24);
				
				default:
					return null;
			}
		}
		/// <summary>
		/// Gets the list header desc label style.
		/// </summary>
		/// <returns>The list header desc label style.</returns>
		protected virtual LabelControlStyle GetListHeaderDescLabelStyle()
		{
			// The white text assumes a dark header background behind it, as with the list header
			// title.
			return new LabelControlStyle(
				FontProvider.GetFont(FontWeight.Regular),
				textColor: Color.White,
				fontSize: (float) 14);
		}
        
        /// <summary>
        /// Gets the PLP list total item count label style.
        /// </summary>
        /// <returns>The PLP list total item count label style.</returns>
        protected virtual LabelControlStyle GetPLPListTotalItemCountLabelStyle()
        {
            // No text colour is passed here, unlike the other PLP labels, so the colour is
            // whatever LabelControlStyle defaults to. The size is passed as an int and converted
            // implicitly.
            return new LabelControlStyle(
                FontProvider.GetFont(FontWeight.Regular),
                fontSize: 15);
        }

		/// <summary>
		/// Gets the quick filter label style.
		/// </summary>
		/// <returns>The quick filter label style.</returns>
		protected virtual LabelControlStyle GetQuickFilterLabelStyle()
		{
			// The white text needs a dark background behind the quick filter to stay readable.
			return new LabelControlStyle(
				FontProvider.GetFont(FontWeight.Medium),
				textColor: Color.White,
				fontSize: (float) 14);
		}
		#endregion
    }
}
