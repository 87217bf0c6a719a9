/*
 * Describes a request to open a product, built in one of three ways. The first takes a page
 * reference with optional product, set, clearance, favourite and image data. The second takes the
 * source context of a list or the bag, with an item number or clearance entry. The third takes a
 * storefront link URL. Each constructor fills only its own subset of the read-only properties and
 * leaves the rest null, false or default, so receivers must check which fields are present. Sender
 * is a new object for each message, so every instance has its own identity.
 */
using System.Collections.Generic;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Messages;

public class ProductSelectedMessage : ITinyMessage
{
    /// <summary>
    /// Source defaults to UnknownSource and SearchType to Category when not given.
    /// ShowingProductDetails keeps its initializer value of true.
    /// </summary>
    public ProductSelectedMessage(
        string pageReference,
        string itemNumber = null,
        List<SetItem> setItems = null,
        ClearanceItemInfoItem clearanceItemInfoItem = null,
        Favourite favouriteDetails = null,
        string spreadUrl = null,
        Content shotContent = null,
        string selectedColour = null,
        SourceContextType source = SourceContextType.UnknownSource,
        SearchType searchType = SearchType.Category,
        bool isBrandedMarkdownItem = false,
        bool isPersonalised = false,
        bool isFreeGift = false,
        string imageUrl = null,
        TransitionImageData imageViewMetaData = null)
    {
        PageReference = pageReference;
        ItemNumber = itemNumber;
        ClearanceItemInfoItem = clearanceItemInfoItem;
        SetItems = setItems;
        FavouriteDetails = favouriteDetails;
        SpreadUrl = spreadUrl;
        ShotContent = shotContent;
        SelectedColour = selectedColour;
        Source = source;
        SearchType = searchType;
        IsBrandedMarkdownItem = isBrandedMarkdownItem;
        IsPersonalised = isPersonalised;
        IsFreeGift = isFreeGift;
        ImageUrl = imageUrl;
        ImageViewMetaData = imageViewMetaData;
    }
    
    /// <summary>
    /// Named form for lists and the bag: where the product was picked, and its item number or
    /// clearance entry. showingProductDetails false asks for the product without its details
    /// screen being kept open.
    /// </summary>
    public ProductSelectedMessage(
        SourceContextType sourceContext,
        string itemNumber = null,
        ClearanceItemInfoItem clearanceItem = null,
        SearchType searchType = SearchType.Category,
        bool isSpecialEventItem = false,
        bool showingProductDetails = true,
        string image = null,
        string categoryName = null)
    {
        Source = sourceContext;
        ItemNumber = itemNumber;
        ClearanceItemInfoItem = clearanceItem;
        SearchType = searchType;
        IsSpecialEventItem = isSpecialEventItem;
        ShowingProductDetails = showingProductDetails;
        ImageUrl = image;
        CategoryName = categoryName;
    }

    /// <summary>
    /// Only the link URL and source are set. PageReference and ItemNumber stay null, and
    /// ShowingProductDetails stays true.
    /// </summary>
    public ProductSelectedMessage(string storeFrontLinkUrl, SourceContextType source = SourceContextType.UnknownSource)
    {
        StoreFrontLinkUrl = storeFrontLinkUrl;
        Source = source;
    }

    // Generally we only want to update the wishlist/shopping list items when
    // the last update was a different screen so we offer the sender
    // so the consumer can decide if that's the case
    public object Sender { get;  } = new object();
    /// <summary>
    /// No constructor sets the placeholder title, number or price; a publisher assigns them after
    /// construction.
    /// </summary>
    public string PlaceholderItemTitle { get; set; }
    public string PlaceholderItemNumber { get; set; }
    public string PlaceholderItemPrice { get; set; }
    public TransitionImageData ImageViewMetaData { get; set; }
    public string PageReference { get; }
    public string ItemNumber { get; }
    public SourceContextType Source { get; }
    public string SelectedColour { get; }
    public List<SetItem> SetItems { get; }
    public ClearanceItemInfoItem ClearanceItemInfoItem { get; }
    public bool IsBrandedMarkdownItem { get; }
    public string SpreadUrl { get; }
    public Content ShotContent { get; }
    public Favourite FavouriteDetails { get; }
    public string StoreFrontLinkUrl { get; }
    /// <summary>
    /// False unless a publisher sets it after construction.
    /// </summary>
    public bool IsAutoRedirect { get; set; }
    public SearchType SearchType { get; }
    public bool IsPersonalised { get; }
    public bool IsFreeGift { get; }
    public string ImageUrl { get; }
    public bool IsSpecialEventItem { get; }
    /// <summary>
    /// Initialized to true, so constructors that do not take showingProductDetails still report
    /// true.
    /// </summary>
    public bool ShowingProductDetails { get; } = true;
    public string CategoryName { get; }
    /// <summary>
    /// Not set by any constructor; it stays null unless assigned after construction.
    /// </summary>
    public Content PreFetchedContent { get; set; }
}
