using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Resources;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    public partial class BaseControlStyleProvider: IControlStyleProvider
    {
        //-----------Bag Notification-------------

        protected virtual ViewControlStyle GetBagNotificationViewStyle()
        {
            return new ViewControlStyle()
            {
                BackgroundColor = ColorResources.BackgroundDefaultColor,
            };
        }

        protected virtual ViewControlStyle GetBagNotificationDetailViewStyle()
        {
            return new ViewControlStyle()
            {
                BackgroundColor = ColorResources.BackgroundPaperColor,
            };
        }

        protected virtual ButtonControlStyle GetBagNotificationViewBagButtonStyle()
        {
            return new ButtonControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Bold),
                FontSize = 14,
                BackgroundColor = ColorResources.PrimaryMainColor,
            };
        }

        protected virtual LabelControlStyle GetBagNotificationItemAddedLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Medium, 14, ColorResources.TextPrimaryColor);
        }

        protected virtual LabelControlStyle GetBagNotificationDetailLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Regular, 14, ColorResources.TextPrimaryColor);
        }

        protected virtual LabelControlStyle GetBagNotificationPriceLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Medium, 16, ColorResources.TextPrimaryColor);
        }

        protected virtual LabelControlStyle GetBagNotificationTitleLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Medium, 16, ColorResources.TextPrimaryColor);
        }

        //-----------Settings and Biometrics-------------

        protected virtual LabelControlStyle GetSettingsHeaderTitleLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Medium, 16, ColorResources.TextPrimaryColor);
        }

        protected virtual LabelControlStyle GetSettingsBiometricsEnableLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Regular, 14, ColorResources.TextPrimaryColor);
        }

        protected virtual LabelControlStyle GetSettingsBiometricsDescriptionLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Regular, 12, ColorResources.TextSecondaryColor);
        }

        protected virtual LabelControlStyle GetSettingsBiometricsDescriptionLinkLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Regular, 12, ColorResources.PrimaryMainColor);
        }

        protected virtual LabelControlStyle GetBiometricsConfirmationHeadingLabelStyle()
        {
            var style = GetLabelStyle(ValvaVexFontWeight.Medium, 16, ColorResources.TextPrimaryColor);
            style.TextAlignment = TextAlignment.Center;
            return style;
        }

        protected virtual LabelControlStyle GetBiometricsConfirmationDetailsLabelStyle()
        {
            var style = GetLabelStyle(ValvaVexFontWeight.Regular, 14, ColorResources.TextPrimaryColor);
            style.TextAlignment = TextAlignment.Center;
            return style;
        }

        //-----------Buttons, PLP and NML-------------

        protected virtual ButtonControlStyle GetPrimaryPushButtonControlStyle()
        {
            return new ButtonControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Bold),
                FontSize = 14,
                BackgroundColor = ColorResources.PrimaryMainColor,
            };
        }

        protected virtual LabelControlStyle GetPLPSortFilterLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Medium, 14, ColorResources.TextPrimaryColor);
        }

        protected virtual LabelControlStyle GetPLPListTotalItemCountLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Regular, 12, ColorResources.TextSecondaryColor);
        }

        /// <summary>
        /// The listing's title, at the start of its line.
        /// </summary>
        protected virtual LabelControlStyle GetPLPCategoryLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Medium, 16, ColorResources.TextPrimaryColor);
        }

        /// <summary>
        /// A filter group's name and count in the filters screen: the chosen one in bold.
        /// </summary>
        protected virtual LabelControlStyle GetPLPTabbedFilterResultsSelectedItemLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Bold, 14, ColorResources.TextPrimaryColor);
        }

        protected virtual LabelControlStyle GetPLPTabbedFilterResultsUnselectedItemLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Regular, 14, ColorResources.TextPrimaryColor);
        }

        protected virtual LabelControlStyle GetPLPTabbedFilterResultsUnselectedItemCountLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Regular, 14, ColorResources.TextSecondaryColor);
        }

        /// <summary>
        /// The line under a filter group, inset by its paddings (the filters screen reads both).
        /// </summary>
        protected virtual ViewControlStyle GetPLPTabbedFilterBottomBorderViewStyle()
        {
            return new ViewControlStyle { BackgroundColor = ColorResources.OtherDividerColor, LeftPadding = 16, RightPadding = 16 };
        }

        protected virtual ViewControlStyle GetPriceHistorySeparatorStyle()
        {
            return new ViewControlStyle { BackgroundColor = ColorResources.OtherDividerColor };
        }

        protected virtual LabelControlStyle GetNMLTitleLabelControlStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Medium, 16, ColorResources.TextPrimaryColor);
        }

        protected virtual LabelControlStyle GetNMLUpperCaseTitleLabelControlStyle()
        {
            var style = GetLabelStyle(ValvaVexFontWeight.Medium, 16, ColorResources.TextPrimaryColor);
            style.TextCase = TextCaseRequest.ForceCaps;
            return style;
        }

        //-----------Store Locator and Inbox-------------

        protected virtual ViewControlStyle GetStoreLocatorSearchBarStyle()
        {
            return new ViewControlStyle()
            {
                BackgroundColor = ColorResources.BackgroundDefaultColor,
            };
        }

        protected virtual ViewControlStyle GetInboxCellImageView()
        {
            return new ViewControlStyle()
            {
            };
        }

        protected virtual ButtonControlStyle GetStoreLocatorSortButtonStyle()
        {
            return GetButtonStyle(ValvaVexFontWeight.Medium, 14, ColorResources.TextPrimaryColor);
        }

        protected virtual ButtonControlStyle GetStoreLocatorHeaderButtonStyle()
        {
            return GetButtonStyle(ValvaVexFontWeight.Medium, 14, ColorResources.TextSecondaryColor);
        }

        protected virtual ButtonControlStyle GetStoreLocatorHeaderButtonSelectedStyle()
        {
            return GetButtonStyle(ValvaVexFontWeight.Medium, 14, ColorResources.TextPrimaryColor);
        }

        protected virtual ButtonControlStyle GetStoreLocatorLocateMeButtonStyle()
        {
            return GetButtonStyle(ValvaVexFontWeight.Medium, 14, ColorResources.PrimaryMainColor);
        }

        protected virtual LabelControlStyle GetStoreLocatorStoreNameLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Medium, 14, ColorResources.TextPrimaryColor);
        }

        private LabelControlStyle GetLabelStyle(ValvaVexFontWeight fontWeight, float fontSize, Color textColor)
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(fontWeight),
                FontSize = fontSize,
                TextColor = textColor,
            };
        }

        private ButtonControlStyle GetButtonStyle(ValvaVexFontWeight fontWeight, float fontSize, Color textColor)
        {
            return new ButtonControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(fontWeight),
                FontSize = fontSize,
                TextColor = textColor,
            };
        }
    }
}
