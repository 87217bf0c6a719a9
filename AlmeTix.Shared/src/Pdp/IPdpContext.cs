/*
 * Carries what a product page needs: the item's number forms and name, content and department, the
 * styles, sub-styles, colours and options with their active choices, gift card and evoucher
 * details, and layout state. The Select methods are asynchronous, and IPdpViewContext adds the
 * shared services, back command and load state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.CmsBanner;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Models;
using System.ComponentModel;

namespace AlmeTix.Shared.Pdp
{
    public interface IPdpContext : IPdpViewContext, IComponentContext, INotifyPropertyChanged, ICmsBannerContext, IHasTitle
    {
        /// <summary>
        /// ItemNumber, PrimaryItemNumber, RawItemNumber and FormattedItemNumber are separate
        /// read-only forms, so callers take the one they need.
        /// </summary>
        string ItemNumber { get; }
        string PrimaryItemNumber { get; }
        string ItemName { get; }
        string RawItemNumber { get; }
        /// <summary>
        /// PersistedColor is settable, as are the recipient and delivery details, ScrollPosY and
        /// IsLandscape; every other member is read-only.
        /// </summary>
        string PersistedColor { get; set; }
        string FormattedItemNumber { get; }
        bool HasEmbeddedProductInfo { get; }
        string BannerFragmentId { get; }
        bool IsSaleEvent { get; }
        bool IsEvoucher { get; }
        bool IsGiftCard { get; }
        bool IsPersonalised { get; }
        bool IsMadeToMeasure { get; }
        Content Content { get; }
        Department Department { get; }

        IReadOnlyList<ProductStyle> Styles { get; }

        ProductStyle LeadStyle { get; }

        SubStyle ActiveSubStyle { get; }

        CustomColor ActiveColor { get; }

        ItemInfoOption ActiveOption { get; }

        IReadOnlyList<ItemInfoOption> Options { get; }

        EvoucherRecipientDetails EvoucherRecipientDetails { get; set; }
        GiftCardDeliveryDetails GiftCardDeliveryDetails { get; set; }
        GiftCardRecipientDetails GiftCardRecipientDetails { get; set; }

        /// <summary>
        /// This dictionary has the same type that IFavouritesService.AddToFavourites accepts for
        /// its optional analytics attributes.
        /// </summary>
        IDictionary<string, object> AdditionalAnalyticsAttributes { get; }
        double ScrollPosY { get; set; }
        bool IsLandscape { get; set; }

        bool HasSizeGuide { get;  }
        /// <summary>
        /// SelectAllAsync takes a whole PdpSelection, while the other Select methods each take one
        /// style, sub-style, colour or option.
        /// </summary>
        Task SelectAllAsync(PdpSelection pdpSelection);
        Task SelectStyleAsync(ProductStyle style);
        Task SelectSubStyleAsync(SubStyle subStyle);
        Task SelectColorAsync(CustomColor color);
        Task SelectOptionAsync(ItemInfoOption option);

    }
}
