/*
 * Declares a fixed set of read-only string properties whose values the implementing type supplies,
 * so code holding the interface reads every analytics name from one place. The members run from
 * action-like names such as AddToCart to field-like names such as Currency and ItemId. The
 * interface has no logic and sets no rule on the values returned.
 */
namespace AlmeTix.Shared.Providers.Interfaces
{
	/// <summary>
	/// Enumerates all allowed Firebase strings.
	/// </summary>
	public interface IFirebaseStrings
	{
		/// <summary>
		/// Members from here through ViewCart read as event names; the implementation decides the
		/// exact string each one returns.
		/// </summary>
		string AddPaymentInfo { get; }
		string AddToCart { get; }
		string AddToWishlist { get; }
		string AppOpen { get; }
		string BeginCheckout { get; }
		string CampaignDetails { get; }
		string Login { get; }
		string RemoveFromCart { get; }
		string Search { get; }
		string SelectContent { get; }
		string Share { get; }
		string SignUp { get; }
		string ViewItem { get; }
		string ViewItemList { get; }
		string ViewSearchResults { get; }
		string AddShippingInfo { get; }
		string Purchase { get; }
		string Refund { get; }
		string SelectItem { get; }
		string SelectPromotion { get; }
		string ViewCart { get; }
		/// <summary>
		/// Members from here on read as names of values attached to events, such as Currency or
		/// ItemId, rather than as events themselves.
		/// </summary>
		string Affiliation { get; }
		string Campaign { get; }
		string Content { get; }
		string ContentType { get; }
		string Coupon { get; }
		string Cp1 { get; }
		string Currency { get; }
		string Index { get; }
		string ItemBrand { get; }
		string ItemCategory { get; }
		string ItemId { get; }
		string ItemName { get; }
		string ItemVariant { get; }
		string Medium { get; }
		string Origin { get; }
		string Price { get; }
		string Quantity { get; }
		string SearchTerm { get; }
		string Shipping { get; }
		string Method { get; }
		string Source { get; }
		string Tax { get; }
		string Term { get; }
		string TransactionId { get; }
		string Value { get; }
		string Success { get; }
		string Discount { get; }
		string ItemCategory2 { get; }
		string ItemCategory3 { get; }
		string ItemCategory4 { get; }
		string ItemCategory5 { get; }
		string ItemListId { get; }
		string ItemListName { get; }
		string Items { get; }
		string PaymentType { get; }
		string ShippingTier { get; }
		string ListName { get; }
		string OriginalPrice { get; }
		string MarkdownItem { get; }
		string MarkdownType { get; }
		string Action { get; }
		string ItemPressHold { get; }
		string StockStatus { get; }
		string ColourOptions { get; }
		string ColourOptionsType { get; }
		/// <summary>
		/// ScreenViewName, ScreenViewClass and ScreenViewEvent share a screen-view prefix; nothing
		/// here links them beyond their names.
		/// </summary>
		string ScreenViewName { get; }
		string ScreenViewClass { get; }
		string ScreenViewEvent { get; }
		string ChromeTabsSupported { get; }
	}
}
