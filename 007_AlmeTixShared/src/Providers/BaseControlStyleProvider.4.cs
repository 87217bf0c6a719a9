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
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 14,
                TextColor = ColorResources.TextPrimaryColor,
            };
        }

        protected virtual LabelControlStyle GetBagNotificationDetailLabelStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Regular),
                FontSize = 14,
                TextColor = ColorResources.TextPrimaryColor,
            };
        }

        protected virtual LabelControlStyle GetBagNotificationPriceLabelStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 16,
                TextColor = ColorResources.TextPrimaryColor,
            };
        }

        protected virtual LabelControlStyle GetBagNotificationTitleLabelStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 16,
                TextColor = ColorResources.TextPrimaryColor,
            };
        }

        //-----------Settings and Biometrics-------------

        protected virtual LabelControlStyle GetSettingsHeaderTitleLabelStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 16,
                TextColor = ColorResources.TextPrimaryColor,
            };
        }

        protected virtual LabelControlStyle GetSettingsBiometricsEnableLabelStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Regular),
                FontSize = 14,
                TextColor = ColorResources.TextPrimaryColor,
            };
        }

        protected virtual LabelControlStyle GetSettingsBiometricsDescriptionLabelStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Regular),
                FontSize = 12,
                TextColor = ColorResources.TextSecondaryColor,
            };
        }

        protected virtual LabelControlStyle GetSettingsBiometricsDescriptionLinkLabelStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Regular),
                FontSize = 12,
                TextColor = ColorResources.PrimaryMainColor,
            };
        }

        protected virtual LabelControlStyle GetBiometricsConfirmationHeadingLabelStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 16,
                TextColor = ColorResources.TextPrimaryColor,
                TextAlignment = TextAlignment.Center,
            };
        }

        protected virtual LabelControlStyle GetBiometricsConfirmationDetailsLabelStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Regular),
                FontSize = 14,
                TextColor = ColorResources.TextPrimaryColor,
                TextAlignment = TextAlignment.Center,
            };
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
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 14,
                TextColor = ColorResources.TextPrimaryColor,
            };
        }

        protected virtual LabelControlStyle GetPLPListTotalItemCountLabelStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Regular),
                FontSize = 12,
                TextColor = ColorResources.TextSecondaryColor,
            };
        }

        protected virtual LabelControlStyle GetNMLTitleLabelControlStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 16,
                TextColor = ColorResources.TextPrimaryColor,
            };
        }

        protected virtual LabelControlStyle GetNMLUpperCaseTitleLabelControlStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 16,
                TextColor = ColorResources.TextPrimaryColor,
                TextCase = TextCaseRequest.ForceCaps,
            };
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
            return new ButtonControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 14,
                TextColor = ColorResources.TextPrimaryColor,
            };
        }

        protected virtual ButtonControlStyle GetStoreLocatorHeaderButtonStyle()
        {
            return new ButtonControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 14,
                TextColor = ColorResources.TextSecondaryColor,
            };
        }

        protected virtual ButtonControlStyle GetStoreLocatorHeaderButtonSelectedStyle()
        {
            return new ButtonControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 14,
                TextColor = ColorResources.TextPrimaryColor,
            };
        }

        protected virtual ButtonControlStyle GetStoreLocatorLocateMeButtonStyle()
        {
            return new ButtonControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 14,
                TextColor = ColorResources.PrimaryMainColor,
            };
        }

        protected virtual LabelControlStyle GetStoreLocatorStoreNameLabelStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 14,
                TextColor = ColorResources.TextPrimaryColor,
            };
        }
    }
}
