/*
 * Models one row of the shopping bag list, tagged with a cell type and an optional notification
 * type, both fixed at construction. The notification type alone drives the row's banner: which
 * translated warning text it shows, how tall the banner is and whether it can be closed. The
 * remaining settable properties carry whichever bag item, saved item or recommendation feed the
 * row displays, plus edit and active flags.
 */
using System;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.ShoppingBag;

public class BagCellItem
{
    protected ITranslationProvider TranslationProvider { get; }

    /// <summary>
    /// Each of these texts calls Translate again on every read, so no translation is cached here.
    /// </summary>
    private string PersonalisedItemWarningText => TranslationProvider.Translate("Please review your custom made item(s) as they cannot be returned unless faulty. If you would like to make any changes you will need to remove the item and reorder it from the product page.");
    private string BagDiscrepancyMessageText => TranslationProvider.Translate("There has been a technical issue. Please review the items in your bag before continuing to checkout.");
    private string StaffBagDiscrepancyMessageText => TranslationProvider.Translate("Your bag has been updated to include your staff discount. If you login before adding items to bag, your staff discount will be applied when you checkout.");
    private string PersonalisedFlowerItemWarningText => TranslationProvider.Translate("Please review your flowers item(s). If you would like to make any changes you will need to remove the item and reorder it from the product page. Please note that removing your flowers will also remove any additional gifts chosen.");
    private string GiftCardItemWarningText => TranslationProvider.Translate("Please review your Gift Card item(s). If you would like to make any changes you will need to remove the item and reorder it from the product page.");
    /// <summary>
    /// Discrepancy banners use the shorter height of 70; every other notification type, including
    /// Unknown, gets 130.
    /// </summary>
    private const int DiscrepancyNotificationHeight = 70;
    private const int DefaultNotificationHeight = 130;
    /// <summary>
    /// notificationType defaults to Unknown, which yields no text, the default height and no close
    /// control.
    /// </summary>
    public BagCellItem(ITranslationProvider translationProvider, BagCellType bagCellType, BagNotificationType notificationType = BagNotificationType.Unknown)
    {
        TranslationProvider = translationProvider;
        Type = bagCellType;
        NotificationType = notificationType;
    }

    public BagCellType Type { get; }

    public bool EditMode { get; set; }

    public AlmeTix.Shared.ViewModels.ShoppingBagItemViewModel BagItemViewModel { get; set; }

    public AppSavedItem SavedDataItem { get; set; }

    public BagNotificationType NotificationType { get; }
    public MonetateRecommendationList RecommendationFeed { get; set; }

    public bool Active { get; set; }

    /// <summary>
    /// Maps the notification type to its warning text; Unknown and any unlisted type give an empty
    /// string.
    /// </summary>
    public string NotificationText()
    {
        return NotificationType switch
        {
            BagNotificationType.PersonalisedGift => PersonalisedItemWarningText,
            BagNotificationType.Descrepancy => BagDiscrepancyMessageText,
            BagNotificationType.StaffDescrepancy => StaffBagDiscrepancyMessageText,
            BagNotificationType.PersonalisedFlowers => PersonalisedFlowerItemWarningText,
            BagNotificationType.GiftCard => GiftCardItemWarningText,
            _ => string.Empty,
        };
    }


    public int NotificationHeight()
    {
        return NotificationType == BagNotificationType.Descrepancy
            ? DiscrepancyNotificationHeight
            : DefaultNotificationHeight;
    }

    /// <summary>
    /// Only the two discrepancy types can be closed; every other type returns false.
    /// </summary>
    public bool NotificationCloseActive()
    {
        switch (NotificationType)
        {
            case BagNotificationType.Descrepancy:
            case BagNotificationType.StaffDescrepancy:
                return true;
        }

        return false;
    }
        
}
