using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.SizeSelector;

namespace AlmeTix.Shared.ViewModels
{
    /// <summary>
    /// The details part of a product page: the product's lead style, the chosen fit, colour and
    /// size, the sizes of each colour and the notify-me state. The size selector, favourites and
    /// the platform product page read and set it.
    /// </summary>
    public class ProductPageDetailsViewModel : BaseViewModel
    {
        private readonly IFeatureService _featureService;
        private ItemInfoOption _activeOption;
        private CustomColor _activeCustomColor;
        private SubStyle _activeSubStyle;
        private NotifyMeUI _notifyMeUIStatus;

        /// <summary>
        /// Sizes of the colour shown; a field, so the page can fill it straight from ItemSizes
        /// (TryGetValue(..., out ActiveOptions)).
        /// </summary>
        public List<ItemInfoOption> ActiveOptions;

        public ProductPageDetailsViewModel(IFeatureService featureService)
        {
            _featureService = featureService;
        }

        public string ItemNumber { get; set; }

        public string DynamicTitle { get; set; }

        public string SpreadImageUrl { get; set; }

        public Content Content { get; set; }

        public Department Department { get; set; }

        public ProductStyle LeadStyle { get; set; }

        public ClearanceItemInfoItem ClearanceItemInfoItem { get; set; }

        public GiftCardRecipientDetails GiftCardRecipientDetails { get; set; }

        public bool HasSizeGuide { get; set; }

        /// <summary>
        /// Sizes of each colour, keyed by the colour's raw item number.
        /// </summary>
        public Dictionary<string, List<ItemInfoOption>> ItemSizes { get; } = new Dictionary<string, List<ItemInfoOption>>();

        public SubStyle ActiveSubStyle
        {
            get => _activeSubStyle;
            set => SetProperty(ref _activeSubStyle, value);
        }

        public CustomColor ActiveCustomColor
        {
            get => _activeCustomColor;
            set => SetProperty(ref _activeCustomColor, value);
        }

        public ItemInfoOption ActiveOption
        {
            get => _activeOption;
            set => SetProperty(ref _activeOption, value);
        }

        public string NotifyMeEmailAddress { get; set; }

        public NotifyMeUI NotifyMeUIStatus
        {
            get => _notifyMeUIStatus;
            set => SetProperty(ref _notifyMeUIStatus, value);
        }

        /// <summary>
        /// Whether the item is a customised one being edited (and how); None otherwise.
        /// </summary>
        public CustomisedItemEditType CustomisedItemEditType { get; set; }

        /// <summary>
        /// The page's side add-to-bag button is for products with a style and sizes, not gift cards.
        /// </summary>
        public bool IsSideAddToBagEligible => LeadStyle != null && GiftCardRecipientDetails == null;

        public Task<bool> IsSideAddToBagAnimationEnabledAsync() => Task.FromResult(_featureService.IsFeatureActive("CustomAnimations"));

        /// <summary>
        /// The product-viewed event data sent to the social SDK for this product.
        /// </summary>
        public IReadOnlyDictionary<string, object> GetFacebookPdpEventData() => new Dictionary<string, object>
        {
            { "page_type", "Product_Page" },
            { "fb_content_type", "product_group" },
            { "fb_content_id", (ActiveCustomColor?.ItemNumber ?? ItemNumber).NormalizeItemNumber() },
            { "fb_currency", Ioc.Default.GetService<IClientSession>()?.ContentConfig?.Currency?.Code ?? string.Empty },
        };

        /// <summary>
        /// ShowNone when the product has no guide or neither sizing guide feature is on.
        /// </summary>
        public SizingGuideVisibility ShouldShowSizingGuideElement() => SizeSelectorViewModel.SizingGuideVisibilityFor(_featureService, HasSizeGuide);
    }
}
