using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.SizeSelector;
using TinyMessenger;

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
        private ReviewResponse _reviewResponse;

        /// <summary>
        /// Sizes of the colour shown; a field, so the page can fill it straight from ItemSizes
        /// (TryGetValue(..., out ActiveOptions)).
        /// </summary>
        public List<ItemInfoOption> ActiveOptions;

        public ProductPageDetailsViewModel(IFeatureService featureService)
        {
            _featureService = featureService;
            ShowReviewsCommand = new RelayCommand(() => Messenger.Publish(new ReviewMessage(ReviewResponse, ItemNumber, ProductName)));
        }

        private static ITinyMessengerHub Messenger => Ioc.Default.GetRequiredService<ITinyMessengerHub>();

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

        public string LeadProductWithDash { get; set; }

        public string PageReference { get; set; }

        public string SearchTarget { get; set; }

        public string ItemCategory { get; set; }

        public string FirstFitColor { get; set; }

        public string CountdownEndTime { get; set; }

        public string BannerUri { get; set; }

        public List<SetItem> SetItems { get; set; }

        public PersonalisedItem PersonalisedItem { get; set; }

        public bool IsBrandedMarkdownItem { get; set; }

        /// <summary>
        /// True when the product's sizes are not on sale yet: the page offers notify-me instead of add to bag.
        /// </summary>
        public bool IsComingSoon { get; set; }

        /// <summary>
        /// Called once the sizes of the colours are loaded.
        /// </summary>
        public Action UpdateSizes { get; set; }

        /// <summary>
        /// Sizes asked to be notified of, keyed size name + option number + colour.
        /// </summary>
        public HashSet<string> NotifiedOptionNumbers { get; } = new HashSet<string>();

        public ReviewResponse ReviewResponse
        {
            get => _reviewResponse;
            set => SetProperty(ref _reviewResponse, value);
        }

        public ICommand ShowReviewsCommand { get; }

        public string ProductName => LeadStyle?.Name ?? ClearanceItemInfoItem?.Name;

        /// <summary>
        /// The (raw) item number of the colour shown, else the page's own.
        /// </summary>
        private string ActiveItemNumber => ActiveCustomColor?.ItemNumber ?? ItemNumber;

        private string ActiveRawItemNumber => ActiveCustomColor?.RawItemNumber ?? ItemNumber;

        public string FitLabelText => "Fit";

        public string PriceText => ActiveOption?.FormattedPrice ?? ActiveCustomColor?.FormattedCost;

        public string WasPrice => ActiveCustomColor?.WasPrice;

        public bool IsDiscountedOnInternational => ActiveCustomColor?.IsDiscounted == true;

        public bool ShouldShowColourSection => ActiveSubStyle?.Colours?.Count > 1;

        private bool? _showNonLiveSection, _showAddToBag;

        /// <summary>
        /// A non-live personalised item being edited shows its edit section instead of add to bag, until the page sets otherwise.
        /// </summary>
        public bool ShouldShowNonLivePersonalisationSection
        {
            get => _showNonLiveSection ?? (PersonalisedItem != null && CustomisedItemEditType == CustomisedItemEditType.NonLive);
            set => _showNonLiveSection = value;
        }

        public bool ShouldShowAddToBagButton
        {
            get => _showAddToBag ?? !ShouldShowNonLivePersonalisationSection;
            set => _showAddToBag = value;
        }

        public string AddToBagButtonText => Ioc.Default.GetRequiredService<ITranslationProvider>().Translate(IsComingSoon ? "NOTIFY ME" : "ADD TO BAG").ToUpper();

        public bool ShouldShowSizeDropDown() => ActiveOptions?.Count > 0;

        public string GetThumbnailImageUrl() => ActiveCustomColor?.ImageUrl ?? SpreadImageUrl;

        /// <summary>
        /// Sizes of the colour shown, from those loaded for each colour.
        /// </summary>
        public void RefreshActiveOptions()
        {
            if (ItemSizes.TryGetValue(ActiveRawItemNumber ?? string.Empty, out var options))
            {
                ActiveOptions = options;
            }
        }

        /// <summary>
        /// Loads the sizes of each colour of the fit shown (or of the item alone), then calls UpdateSizes.
        /// </summary>
        public async Task LoadSizeData()
        {
            var catalogue = Ioc.Default.GetRequiredService<ITPCatalogueProvider>();
            var itemNumbers = ActiveSubStyle?.Colours?.Select(c => c.RawItemNumber).Where(n => !string.IsNullOrEmpty(n)).ToList();
            if (!(itemNumbers?.Count > 0))
            {
                itemNumbers = new List<string> { ClearanceItemInfoItem?.ItemNumber ?? ItemNumber };
            }

            foreach (var itemNumber in itemNumbers.Where(n => n != null && !ItemSizes.ContainsKey(n)))
            {
                var info = (await catalogue.GetItemOptionsFromItemCodeAsync(itemNumber))?.ItemOptionInfo;
                ItemSizes[itemNumber] = info?.Options ?? new List<ItemInfoOption>();
                IsComingSoon |= info?.IsComingSoon == true && itemNumber == ActiveRawItemNumber;
            }

            RefreshActiveOptions();
            UpdateSizes?.Invoke();
        }

        public async Task GetReview()
        {
            ReviewResponse = await Ioc.Default.GetRequiredService<ITPCatalogueProvider>().GetReview(ActiveRawItemNumber, null);
        }

        public void ShowProductDescription() => Messenger.Publish(new ProductDescriptionMessage(LeadStyle, ActiveSubStyle, ActiveCustomColor));

        public void AddToBag(bool isSideAddToBagClicked)
        {
            if (ActiveOption == null)
            {
                return;
            }

            Messenger.Publish(new AddToBagMessage(new BagItem { ItemNumber = ActiveItemNumber, OptionNumber = ActiveOption.OptionNumber, Quantity = 1 }, false, SourceContextType.Pdp));
        }

        /// <summary>
        /// A non-live personalised item in the bag is no longer being edited.
        /// </summary>
        public void AddedNonLivePersonalisedItemToBag()
        {
            CustomisedItemEditType = CustomisedItemEditType.None;
        }

        public void RequestNotifyMe(string email)
        {
            NotifiedOptionNumbers.Add(ActiveOption?.Name + ActiveOption?.OptionNumber + ActiveCustomColor?.Colour);
            Ioc.Default.GetRequiredService<FavouritesDataContext>().SendNotifyMeNotification(email, ActiveItemNumber, ActiveOption?.OptionNumber);
        }

        public void SendFacebookAddToCartEventIfInitialized()
        {
            var facebookService = Ioc.Default.GetService<IFacebookService>();
            if (facebookService?.IsInitialized == true)
            {
                facebookService.SendEvent("fb_mobile_add_to_cart", GetFacebookPdpEventData());
            }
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
            { "fb_content_id", ActiveItemNumber.NormalizeItemNumber() },
            { "fb_currency", Ioc.Default.GetService<IClientSession>()?.ContentConfig?.Currency?.Code ?? string.Empty },
        };

        /// <summary>
        /// ShowNone when the product has no guide or neither sizing guide feature is on.
        /// </summary>
        public SizingGuideVisibility ShouldShowSizingGuideElement() => SizeSelectorViewModel.SizingGuideVisibilityFor(_featureService, HasSizeGuide);
    }
}
