/*
 * Backs the shopping bag screen. It holds the current session bag and turns its lines into item
 * view models and a flat, typed list of table cells. It also runs add, update, remove and
 * saved-for-later operations through the order and tracking services. Add requests arrive as hub
 * messages and are sent to a dedicated add method for each kind of item. Most mutations set the
 * session-wide BagUpdateInProgress flag, check bag validity from the application cookies, call the
 * service and then assign the SessionBag setter, which rebuilds items, counts and cells and starts
 * a recommendation reload. In sale event mode, BagItems and the SessionBag getter read from a
 * separate sale-event view model and bag. A shared lock serialises list rebuilds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using BranchXamarinSDK;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TelmeZo.Enumerations;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Services;
using TelmeZo.Services.Interfaces;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.CollectInStore;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.ImageManagement;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.CollectInStore;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.SaleEvent;
using AlmeTix.Shared.SaleEvent.Admin;
using AlmeTix.Shared.SaleEvent.Order;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.Services.Syte;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.Interfaces;
using Xamarin.Essentials;

namespace TelmeZo.ViewModels
{
	/// <summary>
	/// The constructor attaches a handler to the client session's PropertyChanged event and
	/// subscribes to hub messages. That event keeps a reference to this instance until
	/// UnsubscribeFromMessages or Dispose(true) detaches it.
	/// </summary>
	public class ShoppingBagViewModel : BaseViewModel, IShoppingBagViewModel
	{
		public delegate void UpdateFailiure();

		/// <summary>
		/// Hub subscription tokens. UnsubscribeFromMessages disposes each token and nulls it, and
		/// SubscribeToMessages uses a null token to decide whether to subscribe again.
		/// </summary>
		private TinyMessageSubscriptionToken _addItemToBagMessageToken;

		private TinyMessageSubscriptionToken _addedItemToBagMessageToken;

		private TinyMessageSubscriptionToken _monetateBannerReloadMessageToken;

		private TinyMessageSubscriptionToken _saleEventStatusChangedMessageToken;

		private TinyMessageSubscriptionToken _addItemFromUrlToBagMessageToken;

		/// <summary>
		/// Guards the swap of _bagItems, assignment of SavedItems and both cell-list rebuilds.
		/// Monitor locks are reentrant, so BuildBagCellItems can run nested work such as
		/// SanitiseBagItems while holding it.
		/// </summary>
		private readonly object _lock = new object();

		/// <summary>
		/// Set after the constructor's first subscription. It gates the AddToBag, AddedToBag and
		/// AddItemFromUrl subscriptions and the session PropertyChanged handler so they are not
		/// attached twice.
		/// </summary>
		private bool _isSubscribed;

		private bool _isBagFull;

		private List<BagCellItem> _bagTableViewItems;

		private int _itemCount;

		private int _itemQtyCount;

		private bool _hasMultibuyDiscount;

		private Navigation _navigation;

		private List<AppSavedItem> _savedItems;

		private List<MonetateRecommendationList> _recommendationLists;

		/// <summary>
		/// Item view models for the regular session bag. UpdateBagItems replaces the list as a
		/// whole and never leaves it null.
		/// </summary>
		private List<IShoppingBagItemViewModel> _bagItems = new List<IShoppingBagItemViewModel>();

		private MonetateBannerContentData _bannerContent;

		private AddItemFromUrlToBagMessage _itemFromUrl;

		private readonly IAnalyticsService _analyticsService;

		private readonly IClientSession _clientSession;

		private readonly IFirebaseStrings _firebaseStrings;

		private readonly IBannerService _bannerService;

		private readonly IStringProvider _stringProvider;

		private readonly IAppValueProvider _valueProvider;

		private readonly IEssentials _essentials;

		private readonly IFacebookService _facebookService;

		private readonly IFeatureService _featureService;

		private readonly IExponeaTrackingService _exponeaTrackingService;

		private readonly ICatalogueService _catalogueService;

		private readonly IInternationalService _internationalService;

		private readonly ITrackingService _trackingService;

		private readonly IOrderService _orderService;

		private readonly ILoggingProvider _loggingProvider;

		private readonly ITranslationProvider _translationProvider;

		private readonly IMonetateService _monetateService;

		private readonly ITinyMessengerHub _messengerHub;

		private readonly IItemCodeFormatProvider _itemCodeFormatProvider;

		private readonly ITimeElapsedService _timeElapsedService;

		private readonly SaleEventShoppingBagViewModel _saleEventShoppingBagViewModel;

		private readonly IProductTitleService _productTitleService;

		private readonly IAkamaiImageryHelper _akamaiImageryHelper;

		private readonly IPriceFormatProvider _priceFormatProvider;

		private readonly IAdminService _adminService;

		private readonly ISyteEventTracking _syteEventTracking;

		/// <summary>
		/// When true, BagItems and the SessionBag getter read from the sale-event sources, and
		/// several cells (banner, ads, recommendations, saved items) are left out of
		/// BuildBagCellItems.
		/// </summary>
		public bool IsSaleEventMode { get; set; }

		/// <summary>
		/// Set from the cookies' RebuildShoppingBag flag by CheckBagValidityAsync, or forced to
		/// true by a failed cookie fetch, a failed removal, a failed save-for-later or a line-count
		/// mismatch in RefreshSessionBag. Only the SessionBag setter clears it, and it then raises
		/// "RebuildBag" instead of "SessionBag".
		/// </summary>
		public bool InvalidBag { get; private set; }

		/// <summary>
		/// Discrepancy flags, set outside this class and cleared by ResetBagReconciledFlags at the
		/// start of each mutation. While one is set, every call to BuildBagCellItems adds a
		/// notification cell and sends an app_error event.
		/// </summary>
		public bool IsStaffDescrepancy { get; set; }

		public bool IsRegularDescrepancy { get; set; }

		public bool IsFromBranchLink { get; set; }

		/// <summary>
		/// Derived from ItemCount, so the ItemCount setter raises this name as well.
		/// </summary>
		public bool IsBagEmpty => ItemCount == 0;

		public bool IsBagFull
		{
			get
			{
				return _isBagFull;
			}
			set
			{
				RaiseAndUpdate(ref _isBagFull, value, "IsBagFull");
			}
		}

		public UpdateFailiure UpdateFailiureCallback { get; set; }

		/// <summary>
		/// One-shot flag. RefreshSessionBag sets it from its argument, and
		/// SendMonetateAnalyticsEvent consumes it and resets it to false after sending.
		/// </summary>
		public bool ShouldSendMonetateAnalyticsEvent { get; set; }

		/// <summary>
		/// Flat ordered cell list produced by BuildBagCellItems. It is always replaced as a whole,
		/// never edited in place.
		/// </summary>
		public List<BagCellItem> BagTableViewItems
		{
			get
			{
				return _bagTableViewItems;
			}
			set
			{
				RaiseAndUpdate(ref _bagTableViewItems, value, "BagTableViewItems");
			}
		}

		public List<SavedForLaterCellItem> SavedItemsTableViewItems { get; private set; }

		public int AnalyticsSizesUpdatedCount { get; set; }

		public int AnalyticsQuantityUpdatedCount { get; set; }

		public int AnalyticsRemovedCount { get; set; }

		public int AnalyticsStatus { get; set; }

		public bool GoogleAdLoaded { get; set; }

		/// <summary>
		/// A new two-entry list is built on every read.
		/// </summary>
		public override List<string> SupportedAdPositions => new List<string> { "top", "bottom" };

		/// <summary>
		/// Each command wraps a private async method and takes the bag line's ItemID as its
		/// parameter.
		/// </summary>
		public IAsyncRelayCommand<int> AddGiftCommand { get; }

		public IAsyncRelayCommand<int> RemoveGiftCommand { get; }

		public IAsyncRelayCommand<int> RemoveItemCommand { get; }

		public IAsyncRelayCommand<int> RemoveCustomItemCommand { get; }

		/// <summary>
		/// Number of bag lines, not units: two lines of quantity 3 give 2. ItemQtyCount counts
		/// units.
		/// </summary>
		public int ItemCount
		{
			get
			{
				return _itemCount;
			}
			set
			{
				RaiseAndUpdate(ref _itemCount, value, "ItemCount");
				Raise("IsBagEmpty");
			}
		}

		/// <summary>
		/// Sum of quantities over lines whose StockStatus, lower-cased, is not "soldout". For
		/// example, lines with quantity 2 (in stock), 1 ("SoldOut") and 3 give 5.
		/// </summary>
		public int ItemQtyCount
		{
			get
			{
				return _itemQtyCount;
			}
			private set
			{
				RaiseAndUpdate(ref _itemQtyCount, value, "ItemQtyCount");
			}
		}

		public bool HasMultibuyDiscount
		{
			get
			{
				return _hasMultibuyDiscount;
			}
			private set
			{
				RaiseAndUpdate(ref _hasMultibuyDiscount, value, "HasMultibuyDiscount");
			}
		}

		public Navigation Navigation
		{
			get
			{
				return _navigation;
			}
			private set
			{
				RaiseAndUpdate(ref _navigation, value, "Navigation");
			}
		}

		/// <summary>
		/// Mode-dependent view of the bag lines. Other members such as TotalBagItemsPrice,
		/// SanitiseBagItems and SanitiseFlowersAsync read _bagItems directly and so always see the
		/// regular bag.
		/// </summary>
		public IReadOnlyList<IShoppingBagItemViewModel> BagItems
		{
			get
			{
				if (IsSaleEventMode)
				{
					return _saleEventShoppingBagViewModel.SaleEventBagItems;
				}
				return _bagItems;
			}
		}

		/// <summary>
		/// Materialises the projected view models once, so the lazy Select in the SessionBag setter
		/// does not run again. It then overwrites each line's Image with a 132-wide resized URL. A
		/// null input becomes an empty list.
		/// </summary>
		private void UpdateBagItems(IEnumerable<IShoppingBagItemViewModel> bagItems)
		{
			lock (_lock)
			{
				_bagItems = bagItems?.ToList() ?? new List<IShoppingBagItemViewModel>();
				foreach (IShoppingBagItemViewModel bagItem in _bagItems)
				{
					string url = UrlHelper.GetBagItemImageUrl(_valueProvider, bagItem.BagItem);
					bagItem.BagItem.Image = _akamaiImageryHelper.Resize(url, 132);
				}
				Raise("BagItems");
			}
		}

		/// <summary>
		/// Test-only entry point that goes through the same lock and image rewrite as the
		/// SessionBag setter.
		/// </summary>
		[Obsolete("Only to be used from unit tests until they are improved.")]
		public void UpdateBagItemsFromTest(IEnumerable<IShoppingBagItemViewModel> bagItems)
		{
			UpdateBagItems(bagItems);
		}

		/// <summary>
		/// Sums Price × SelectedQuantity over the regular bag.
		/// </summary>
		public double TotalBagItemsPrice
		{
			get
			{
				double result = 0.0;
				if (_bagItems == null)
				{
					return result;
				}
				foreach (IShoppingBagItemViewModel bagItem in _bagItems)
				{
					// Parsed with the invariant culture and NumberStyles.Any, so "1,200.50" reads
					// as 1200.5. A null or unparsable price leaves result2 at 0, so that line adds
					// nothing.
					double.TryParse(bagItem.BagItem?.Price, NumberStyles.Any, CultureInfo.InvariantCulture, out var result2);
					// For example, a price of "12.50" with quantity 2 adds 25. The equal-to-one
					// branch only skips the multiplication.
					double num = ((bagItem.SelectedQuantity == 1) ? result2 : (result2 * (double)bagItem.SelectedQuantity));
					result += num;
				}
				return result;
			}
		}

		/// <summary>
		/// Same calculation as TotalBagItemsPrice, but over OriginalPrice.
		/// </summary>
		public double TotalBagItemsOriginalPrice
		{
			get
			{
				double result = 0.0;
				if (_bagItems == null)
				{
					return result;
				}
				foreach (IShoppingBagItemViewModel bagItem in _bagItems)
				{
					double.TryParse(bagItem.BagItem?.OriginalPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out var result2);
					double num = ((bagItem.SelectedQuantity == 1) ? result2 : (result2 * (double)bagItem.SelectedQuantity));
					result += num;
				}
				return result;
			}
		}

		/// <summary>
		/// For example, original totals of 30 against current totals of 25 give true. Equal totals
		/// give false.
		/// </summary>
		public bool IsMarkdownItem => TotalBagItemsOriginalPrice > TotalBagItemsPrice;

		public List<AppSavedItem> SavedItems
		{
			get
			{
				return _savedItems;
			}
			set
			{
				// Assignment is taken under the shared lock so a concurrent BuildBagCellItems does
				// not read a half-replaced saved list.
				lock (_lock)
				{
					RaiseAndUpdate(ref _savedItems, value, "SavedItems");
				}
			}
		}

		public MobileShoppingBagItem ScrollItem { get; set; }

		/// <summary>
		/// Ignores an assignment unless both the reference and the contents differ, comparing
		/// contents with MonetateRecommendationList.EqualityComparer.
		/// </summary>
		public List<MonetateRecommendationList> RecommendationLists
		{
			get
			{
				return _recommendationLists;
			}
			set
			{
				// When the stored value is null, any new reference passes. When both are null, the
				// reference check stops it. A null value against a non-null list compares the old
				// list with an empty sequence.
				if (_recommendationLists != value && (_recommendationLists == null || !_recommendationLists.SequenceEqual(value ?? Enumerable.Empty<MonetateRecommendationList>(), MonetateRecommendationList.EqualityComparer)))
				{
					_recommendationLists = value;
					// The field is written first so the rebuild sees the new lists. Only iOS
					// rebuilds here, because BuildBagCellItems adds recommendation cells only on
					// iOS.
					if (_essentials.GetPlatform() == DevicePlatform.iOS)
					{
						BuildBagCellItems();
					}
					RaiseAndUpdate(ref _recommendationLists, value, "RecommendationLists");
				}
			}
		}

		public MonetateBannerContentData BannerContent
		{
			get
			{
				return _bannerContent;
			}
			private set
			{
				_bannerContent = value;
				RaiseAndUpdate(ref _bannerContent, value, "BannerContent");
			}
		}

		/// <summary>
		/// The getter follows the mode. The setter is the one path that applies a bag: it replaces
		/// items, counts, flags and cells, then raises a change and reloads recommendation content.
		/// </summary>
		public SessionBag SessionBag
		{
			get
			{
				if (!IsSaleEventMode)
				{
					return _clientSession?.CurrentSession?.Bag;
				}
				return _clientSession?.CurrentSession?.SaleEventSessionBag;
			}
			set
			{
				try
				{
					// A null bag is ignored entirely, with no property change and no content
					// reload. Callers pass new SessionBag() when they want an empty bag applied.
					if (value == null)
					{
						return;
					}
					// Writes to the regular Bag on the session even in sale event mode. The getter
					// still returns SaleEventSessionBag in that mode.
					if (_clientSession.CurrentSession != null)
					{
						_clientSession.CurrentSession.Bag = value;
					}
					// One new item view model for each line. AvailableQuantities runs from 1 to
					// MaxQuantity, so a MaxQuantity of 3 gives [1, 2, 3], and 0 or null gives an
					// empty array. The projection is lazy and runs once inside UpdateBagItems.
					IEnumerable<IShoppingBagItemViewModel> bagItemViewModels = value?.Items?.Select((MobileShoppingBagItem i) => new ShoppingBagItemViewModel(_clientSession, _catalogueService, _itemCodeFormatProvider, _firebaseStrings, _analyticsService)
					{
						BagItem = i,
						Editing = false,
						SelectedOptionNumber = i?.OptionNo,
						SelectedQuantity = (i?.Quantity ?? 0),
						AvailableQuantities = Enumerable.Range(1, i?.MaxQuantity ?? 0).ToArray(),
						AvailableOptions = null,
						Currency = _clientSession.ContentConfig?.Currency?.Symbol
					});
					// Null only when the bag has no Items collection. Items, counts and cells then
					// keep their old values, but the change is still raised and content reloaded.
					if (bagItemViewModels != null)
					{
						UpdateBagItems(bagItemViewModels);
						HasMultibuyDiscount = value.MultiBuyDiscount > 0.0;
						// The quantity sum is nullable because Items may be null. Null becomes a
						// count of 0 on the next line.
						int? num = value.Items?.Where((MobileShoppingBagItem bi) => bi.StockStatus?.ToLower() != "soldout").Sum((MobileShoppingBagItem bi) => bi.Quantity);
						ItemQtyCount = num ?? 0;
						ItemCount = value.Items?.Count ?? 0;
						IsBagFull = value.IsShoppingBagFull;
						// Runs after the items and counts are set so the cells reflect the new
						// bag.
						BuildBagCellItems();
					}
					// A pending invalid-bag state is consumed here. The view is told to rebuild
					// rather than receive a plain bag change.
					if (InvalidBag)
					{
						InvalidBag = false;
						Raise("RebuildBag");
					}
					else
					{
						Raise("SessionBag");
					}
					// Runs without being awaited, so the setter returns before recommendations and
					// banner are updated.
					LoadMonetateContent().FireAndForget();
				}
				catch (NullReferenceException ex)
				{
					// Frame 1 is the caller of the setter. Its type and method name go into the
					// log event before the exception is rethrown unchanged.
					MethodBase method = new StackTrace()?.GetFrame(1)?.GetMethod();
					string typeName = method?.ReflectedType?.Name;
					_loggingProvider.TrackEvent("ShoppingBagViewModel", ex.Message, null, typeName + ": " + method?.Name);
					throw;
				}
			}
		}

		/// <summary>
		/// Only non-international sessions can have a branded markdown item. A null saved item
		/// gives false.
		/// </summary>
		public static bool IsBrandedMarkdownItem(AppSavedItem savedItem, bool isInternational)
		{
			if (!isInternational)
			{
				return savedItem?.IsDiscount ?? false;
			}
			return false;
		}

		[SuppressMessage("ReSharper", "AsyncVoidMethod")]
		public async Task LoadMonetateContent()
		{
			MonetateDecisionResponse decisionResponse = await _monetateService.GetDecisionResponse(MonetatePageType.ShoppingBag);
			MonetatePageContent result = _monetateService.FilterPageContent(decisionResponse);
			// With an empty bag, RecommendationLists keeps its previous value.
			if (SessionBag?.Items?.Any() ?? false)
			{
				// Finds the first list whose title component is "legacy_recs". Its title text is
				// replaced by IntelRecsHeaderTextForShoppingBag when that string is non-empty and
				// otherwise keeps its own text.
				if (result?.RecommendationLists != null && result.RecommendationLists.Any((MonetateRecommendationList x) => x.Title?.component?.Equals("legacy_recs") ?? false) && result.RecommendationLists.Count > 0)
				{
					result.RecommendationLists.First((MonetateRecommendationList r) => r.Title?.component?.Equals("legacy_recs") ?? false).Title.text = (string.IsNullOrEmpty(_stringProvider.IntelRecsHeaderTextForShoppingBag) ? result.RecommendationLists.First((MonetateRecommendationList x) => x.Title?.component?.Equals("legacy_recs") ?? false).Title.text : _stringProvider.IntelRecsHeaderTextForShoppingBag);
				}
				RecommendationLists = result?.RecommendationLists;
			}
			// Checked after assignment, so the feature switch wins even over freshly loaded lists.
			if (!_featureService.IsFeatureActive("IntelRecsRibbons"))
			{
				RecommendationLists = null;
			}
			if (!string.IsNullOrEmpty(result?.BannerContent?.ImageURL))
			{
				BannerContent = result.BannerContent;
			}
			SendMonetateAnalyticsEvent(result);
		}

		/// <summary>
		/// Runs only while ShouldSendMonetateAnalyticsEvent is set. It sends one view_item_list
		/// event and one Branch VIEW_ITEM tag per recommendation list, then a single
		/// product_recommendation summary.
		/// </summary>
		public void SendMonetateAnalyticsEvent(MonetatePageContent result)
		{
			if (!ShouldSendMonetateAnalyticsEvent)
			{
				return;
			}
			string campaignProperties;
			// Null content or no lists produce the "Empty" summary instead.
			if (result != null && result.RecommendationLists?.Any() == true)
			{
				string recs = string.Join(", ", result.RecommendationLists.Select((MonetateRecommendationList m) => m.Title.text));
				// For example, lists titled "A" and "B" give "Loaded | shoppingBag | A, B | None".
				campaignProperties = "Loaded | shoppingBag | " + recs + " | None";
				foreach (MonetateRecommendationList recommendation in result.RecommendationLists)
				{
					Dictionary<object, object> analyticsData = new Dictionary<object, object>
					{
						{
							_firebaseStrings.ListName,
							recommendation.Title?.text ?? string.Empty
						}
					};
					_analyticsService.SendEventToFirebase(_firebaseStrings.ViewItemList, recommendation.Items.ToList<IRecommendedItem>(), analyticsData);
					_analyticsService.TagEvent(BranchEventType.VIEW_ITEM);
				}
			}
			else
			{
				campaignProperties = "Empty | shoppingBag | None | None";
			}
			_analyticsService.SendEventToFirebase("product_recommendation", "product_recommendation", campaignProperties);
			// Cleared so later loads, such as banner reloads, do not resend until
			// RefreshSessionBag is called with true.
			ShouldSendMonetateAnalyticsEvent = false;
		}

		/// <summary>
		/// Stored on the current session rather than in this object, so other readers of the
		/// session see the same flag. RefreshSessionBag skips its work while it is true.
		/// </summary>
		public bool BagUpdateInProgress
		{
			get
			{
				return _clientSession.CurrentSession?.BagUpdateInProgress ?? false;
			}
			set
			{
				// The lifted comparison is null only when there is no current session. In that
				// case the write and the change notification are both skipped.
				if (_clientSession.CurrentSession?.BagUpdateInProgress != null)
				{
					_clientSession.CurrentSession.BagUpdateInProgress = value;
					Raise("BagUpdateInProgress");
				}
			}
		}

		/// <summary>
		/// A non-blank value makes BuildBagCellItems add an image banner cell outside sale event
		/// mode.
		/// </summary>
		public string BannerUri => _bannerService.ShoppingBagPageBannerUri;

		/// <summary>
		/// Holds the last AddItemFromUrlToBagMessage received. Its change notification lets the
		/// view react.
		/// </summary>
		public AddItemFromUrlToBagMessage ItemFromUrl
		{
			get
			{
				return _itemFromUrl;
			}
			private set
			{
				RaiseAndUpdate(ref _itemFromUrl, value, "ItemFromUrl");
			}
		}

		/// <summary>
		/// Stores the services and creates the sale-event bag view model, which shares the same
		/// hub, session and translations. It then builds the commands and subscribes.
		/// </summary>
		public ShoppingBagViewModel(IAnalyticsService analyticsService, IClientSession clientSession, IFirebaseStrings firebaseStrings, IBannerService bannerService, IStringProvider stringProvider, IAppValueProvider valueProvider, IEssentials essentials, IFacebookService facebookService, IFeatureService featureService, IExponeaTrackingService exponeaTrackingService, ICatalogueService catalogueService, IInternationalService internationalService, ITrackingService trackingService, IOrderService orderService, ILoggingProvider loggingProvider, ITranslationProvider translationProvider, IMonetateService monetateService, ITinyMessengerHub messengerHub, IItemCodeFormatProvider itemCodeFormatProvider, ITimeElapsedService timeElapsedService, ISaleEventOrderService saleEventOrderService, IProductTitleService productTitleService, IKeyValueStorageService keyValueStorageService, IAkamaiImageryHelper akamaiImageryHelper, IServiceProvider serviceProvider, IPriceFormatProvider priceFormatProvider, IAdminService adminService, ISyteEventTracking syteEventTracking)
		{
			_clientSession = clientSession;
			_analyticsService = analyticsService;
			_firebaseStrings = firebaseStrings;
			_bannerService = bannerService;
			_stringProvider = stringProvider;
			_valueProvider = valueProvider;
			_essentials = essentials;
			_facebookService = facebookService;
			_featureService = featureService;
			_exponeaTrackingService = exponeaTrackingService;
			_catalogueService = catalogueService;
			_internationalService = internationalService;
			_trackingService = trackingService;
			_orderService = orderService;
			_loggingProvider = loggingProvider;
			_translationProvider = translationProvider;
			_monetateService = monetateService;
			_messengerHub = messengerHub;
			_itemCodeFormatProvider = itemCodeFormatProvider;
			_timeElapsedService = timeElapsedService;
			_productTitleService = productTitleService;
			_akamaiImageryHelper = akamaiImageryHelper;
			_priceFormatProvider = priceFormatProvider;
			_adminService = adminService;
			_syteEventTracking = syteEventTracking;
			// The sale-event view model is owned here and supplies BagItems in sale event mode.
			_saleEventShoppingBagViewModel = new SaleEventShoppingBagViewModel(saleEventOrderService, messengerHub, _translationProvider, _clientSession, keyValueStorageService, serviceProvider);
			ScreenName = "ShoppingBag";
			AddGiftCommand = new AsyncRelayCommand<int>(AddGiftToBagAsync);
			RemoveGiftCommand = new AsyncRelayCommand<int>(RemoveGiftFromBagAsync);
			RemoveItemCommand = new AsyncRelayCommand<int>(RemoveItemFromBagAsync);
			RemoveCustomItemCommand = new AsyncRelayCommand<int>(RemoveCustomItemFromBagAsync);
			// _isSubscribed is still false during this call, so the guarded subscriptions are
			// made. It is then set so a later call does not duplicate them.
			SubscribeToMessages();
			_isSubscribed = true;
		}

		/// <summary>
		/// Can be called more than once. The add-related subscriptions and the session handler
		/// depend on _isSubscribed, while the banner-reload and sale-event-status subscriptions
		/// depend only on their tokens being null.
		/// </summary>
		public void SubscribeToMessages()
		{
			if (!_isSubscribed)
			{
				_addItemToBagMessageToken = _messengerHub.Subscribe<AddToBagMessage>(AddItemToBagMessageReceived);
				_addedItemToBagMessageToken = _messengerHub.Subscribe<AddedToBagMessage>(AddedItemToBagMessageReceived);
				_addItemFromUrlToBagMessageToken = _messengerHub.Subscribe<AddItemFromUrlToBagMessage>(AddItemFromUrlToBagMessageReceived);
				_clientSession.PropertyChanged += CurrentSession_PropertyChanged;
			}
			if (_monetateBannerReloadMessageToken == null)
			{
				_monetateBannerReloadMessageToken = _messengerHub.Subscribe<ReloadBannerMessage>(ReloadBannerMessageReceived);
			}
			if (_saleEventStatusChangedMessageToken == null)
			{
				_saleEventStatusChangedMessageToken = _messengerHub.Subscribe<SaleEventStatusChangedMessage>(SaleEventStatusChangedMessage);
			}
		}

		/// <summary>
		/// Disposes every live token and nulls it.
		/// </summary>
		public void UnsubscribeFromMessages()
		{
			// The session handler is detached and _isSubscribed cleared only when the AddToBag
			// token is present, matching the group SubscribeToMessages attaches together.
			if (_addItemToBagMessageToken != null)
			{
				_isSubscribed = false;
				_addItemToBagMessageToken?.Dispose();
				_addItemToBagMessageToken = null;
				_clientSession.PropertyChanged -= CurrentSession_PropertyChanged;
			}
			if (_addedItemToBagMessageToken != null)
			{
				_addedItemToBagMessageToken?.Dispose();
				_addedItemToBagMessageToken = null;
			}
			if (_monetateBannerReloadMessageToken != null)
			{
				_monetateBannerReloadMessageToken?.Dispose();
				_monetateBannerReloadMessageToken = null;
			}
			if (_saleEventStatusChangedMessageToken != null)
			{
				_saleEventStatusChangedMessageToken?.Dispose();
				_saleEventStatusChangedMessageToken = null;
			}
			if (_addItemFromUrlToBagMessageToken != null)
			{
				_addItemFromUrlToBagMessageToken?.Dispose();
				_addItemFromUrlToBagMessageToken = null;
			}
		}

		public void SubcribeToAddToBag()
		{
			SubscribeToMessages();
		}

		/// <summary>
		/// Only the managed path does work: it detaches every subscription.
		/// </summary>
		public void Dispose(bool disposing)
		{
			if (disposing)
			{
				UnsubscribeFromMessages();
			}
		}

		[SuppressMessage("ReSharper", "AsyncVoidMethod")]
		public async void CurrentSession_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Either condition is enough. A cookie change without the rebuild flag, or without an
			// RPId, is ignored unless InvalidBag is already true.
			if (!((e.PropertyName == "AppCookies" && _clientSession.AppCookies != null && _clientSession.AppCookies.RebuildShoppingBag && !string.IsNullOrEmpty(_clientSession.AppCookies.RPId)) || InvalidBag))
			{
				return;
			}
			// Set for the whole rebuild so RefreshSessionBag calls made meanwhile return without
			// doing anything.
			BagUpdateInProgress = true;
			List<AppSavedItem> savedItemsResult = await _trackingService.GetSavedItems();
			// The merge uses the previous bag id from the cookies when one is known; otherwise the
			// bag is reloaded. The rebuild flag is reset before the results are applied to the
			// view model.
			string previousBagId = _clientSession.AppCookies?.PreviousShoppingBagId;
			SessionBag mergedSessionBagResult = string.IsNullOrEmpty(previousBagId) ? await _orderService.GetBagAsync() : await _orderService.MergeBagAsync(previousBagId);
			await _trackingService?.ResetRebuildFlag();
			// Saved items are assigned before the bag so the cell rebuild in the SessionBag setter
			// includes the new saved list.
			SavedItems = savedItemsResult;
			SessionBag = mergedSessionBagResult;
			BagUpdateInProgress = false;
		}

		/// <summary>
		/// In consumer mode it loads primary navigation under a busy indicator. With the
		/// AndroidTabBar feature it also starts a bag refresh without awaiting it.
		/// </summary>
		public override async Task InitAsync()
		{
			if (DeviceDetail.Current.Client.AppMode == AppMode.Consumer)
			{
				using (new Busy(this))
				{
					Task<Navigation> task = _catalogueService.GetPrimaryNavigationAsync();
					// The task is awaited through TaskRunner.RunSafe and its state is checked
					// afterwards. A faulted or cancelled load leaves Navigation unchanged.
					await TaskRunner.RunSafe(task);
					if (task.IsCompleted && !task.IsFaulted && !task.IsCanceled)
					{
						Navigation = task.Result;
					}
				}
			}
			if (_featureService.IsFeatureActive("AndroidTabBar"))
			{
				RefreshSessionBag().FireAndForget();
			}
		}

		/// <summary>
		/// Reserves the first requested item in the given store with quantity 1. Any other items in
		/// the sequence are ignored.
		/// </summary>
		private async Task AddCollectInStoreItemToBagAsync(IEnumerable<BagItem> bagItems, string branchId, Action onComplete = null)
		{
			// Starts as an empty object so the finally block can test sessionBag.Bag even if the
			// service call throws before assignment.
			SessionBagCollectInStore sessionBag = new SessionBagCollectInStore();
			BagItem item = bagItems.FirstOrDefault();
			if (item == null)
			{
				return;
			}
			// Cleared before the call so discrepancy notices from an earlier bag state are not
			// shown after this change.
			ResetBagReconciledFlags();
			using (new Busy(this))
			{
				try
				{
					BagUpdateInProgress = true;
					await CheckBagValidityAsync();
					sessionBag = await _orderService.AddCollectInStoreItemToBagAsync(new CollectInStoreTodayItem
					{
						Id = item.ItemNumber,
						Option = item.OptionNumber,
						CistStoreId = branchId,
						Chain = null,
						Quantity = 1
					});
					// No bag in the response reports failure to listeners and returns. The finally
					// block still clears the progress flag.
					if (sessionBag?.Bag == null)
					{
						CollectInStoreItemAddFailureProcess("no response was received");
						return;
					}
					// A non-empty status message means the server refused the reservation. The
					// current bag is marked as failed and the message is passed on to listeners.
					if (!string.IsNullOrEmpty(sessionBag.Bag.BagUpdateStatusMessage))
					{
						SessionBag.SetFailedRequest();
						CollectInStoreItemAddFailureProcess(sessionBag.Bag.BagUpdateStatusMessage);
						return;
					}
					SessionBag = sessionBag.Bag;
					CollectInStoreItemAddSuccessProcess();
				}
				finally
				{
					// Cleared before refreshing because RefreshSessionBag does nothing while the
					// flag is set. onComplete and the refresh run only for a successful response.
					BagUpdateInProgress = false;
					if (sessionBag?.Bag != null && string.IsNullOrEmpty(sessionBag.Bag.BagUpdateStatusMessage))
					{
						onComplete?.Invoke();
						await RefreshSessionBag();
					}
				}
			}
		}

		/// <summary>
		/// Applies a bag that the sender has already built, so there is no service call or validity
		/// check. Empty or null bags are ignored.
		/// </summary>
		private void AddPersonalisedItemToBag(SessionBag sessionBag, string department, string collection, SourceContextType source = SourceContextType.Product, IDictionary<string, string> analyticsAttributes = null, Action onComplete = null)
		{
			if (sessionBag?.Items?.Any() != true)
			{
				return;
			}
			using (new Busy(this))
			{
				BagUpdateInProgress = true;
				SessionBag = sessionBag;
				// The last line of the applied bag is taken as the item just added, and it
				// supplies the analytics and the Bloomreach pixel.
				MobileShoppingBagItem mobileShoppingBagItem = SessionBag?.Items?.LastOrDefault();
				// Runs before tracking, so the added-to-bag and open-bag messages are published
				// first.
				onComplete?.Invoke();
				foreach (MobileShoppingBagItem item in sessionBag.Items)
				{
					if (analyticsAttributes == null)
					{
						analyticsAttributes = new Dictionary<string, string>();
					}
					analyticsAttributes.Add("Product ID", mobileShoppingBagItem?.ItemNumber.RemoveDashesInItemCode());
					analyticsAttributes.Add("Quantity", mobileShoppingBagItem?.Quantity.ToString());
					analyticsAttributes.Add("Source", mobileShoppingBagItem?.ToString());
					analyticsAttributes.Add("BrandName", mobileShoppingBagItem?.ItemBrand ?? "");
					analyticsAttributes.Add("Category", mobileShoppingBagItem?.ItemCategory ?? "");
					analyticsAttributes.Add("SubCategory", "");
					ExponeaProduct exponeaProduct = new ExponeaProduct(mobileShoppingBagItem, BagItems.Select((IShoppingBagItemViewModel x) => x.BagItem).ToList())
					{
						ProductDescription = _productTitleService.GetBagItemTitle(mobileShoppingBagItem)
					};
					_exponeaTrackingService.TrackCartUpdateEvent("add_to_cart", exponeaProduct);
					analyticsAttributes.Clear();
					_analyticsService.TagEvent(BranchEventType.ADD_TO_CART);
				}
				TrackBloomreachCartEvent(mobileShoppingBagItem);
				BagUpdateInProgress = false;
			}
		}

		/// <summary>
		/// Re-accepts a free gift. It acts only when a matching line is a free gift currently
		/// marked rejected.
		/// </summary>
		private async Task AddGiftToBagAsync(int lineItemId)
		{
			// The match is on ItemID, which is the command parameter. A line that is not a
			// rejected gift is left alone.
			if (BagItems.FirstOrDefault((IShoppingBagItemViewModel x) => x.BagItem.ItemID == lineItemId && x.BagItem.IsFreeGiftItem && x.BagItem.Rejected) == null)
			{
				return;
			}
			ResetBagReconciledFlags();
			using (new Busy(this))
			{
				try
				{
					BagUpdateInProgress = true;
					await CheckBagValidityAsync();
					await _orderService.AddGiftToBagAsync(lineItemId);
				}
				finally
				{
					// Runs on success and failure alike. The progress flag is cleared first so the
					// refresh is not skipped.
					BagUpdateInProgress = false;
					await RefreshSessionBag();
				}
			}
		}

		/// <summary>
		/// Reverse of AddGiftToBagAsync: it acts only on a free gift line that is not rejected.
		/// </summary>
		private async Task RemoveGiftFromBagAsync(int lineItemId)
		{
			if (BagItems.FirstOrDefault((IShoppingBagItemViewModel x) => x.BagItem.ItemID == lineItemId && x.BagItem.IsFreeGiftItem && !x.BagItem.Rejected) == null)
			{
				return;
			}
			ResetBagReconciledFlags();
			using (new Busy(this))
			{
				try
				{
					BagUpdateInProgress = true;
					await CheckBagValidityAsync();
					await _orderService.RemoveGiftFromBagAsync(lineItemId);
				}
				finally
				{
					BagUpdateInProgress = false;
					await RefreshSessionBag();
				}
			}
		}

		/// <summary>
		/// Command overload: a removal started by the user, not by the flowers expiry.
		/// </summary>
		public async Task RemoveCustomItemFromBagAsync(int mainframeId)
		{
			await RemoveCustomItemFromBagAsync(mainframeId, isDueToTimeout: false);
		}

		/// <summary>
		/// Removes a custom line by ItemID. It sends a flowers_removal analytics event only for
		/// fulfilment type "F" when the service reports no failure. The bag is always refreshed
		/// afterwards.
		/// </summary>
		public async Task RemoveCustomItemFromBagAsync(int mainframeId, bool isDueToTimeout)
		{
			using (new Busy(this))
			{
				try
				{
					StartTimerAction();
					BagUpdateInProgress = true;
					await CheckBagValidityAsync();
					// Captured before the removal so the analytics can still describe the line
					// once it is gone.
					IShoppingBagItemViewModel itemToDelete = BagItems.FirstOrDefault((IShoppingBagItemViewModel bi) => bi.BagItem.ItemID == mainframeId);
					SessionBag sessionBag = await _orderService.RemoveCustomItemFromBagAsync(mainframeId);
					// A null response, or one with BagUpdateFailed true, skips the analytics. The
					// finally refresh still runs.
					if (itemToDelete?.BagItem?.FulfilmentType == "F" && sessionBag?.BagUpdateFailed == false)
					{
						bool isAddOn = itemToDelete.BagItem.CustomItemType.Equals("Addon", StringComparison.OrdinalIgnoreCase);
						string allConnectedItemIds = string.Empty;
						if (!isAddOn)
						{
							// For a main item, lists the numbers of other lines that share its
							// CustomItemReference, prefixed with a space. Add-ons never list
							// connected lines.
							allConnectedItemIds = " " + string.Join(", ", from b in BagItems
								where b.BagItem.CustomItemReference == itemToDelete.BagItem.CustomItemReference && b != itemToDelete
								select b.BagItem.ItemNumber);
						}
						// A non-blank list means the removed line had companions.
						bool isMultiItemFlowers = !string.IsNullOrEmpty(allConnectedItemIds.Trim());
						// Precedence: Timeout, then Add-on, then Multi, then Main Item. For
						// example, removing main item 999 with companions 111 and 222 sends "Multi
						// | 999, 111, 222".
						string result = (isDueToTimeout ? "Timeout" : (isAddOn ? "Add-on" : (isMultiItemFlowers ? "Multi" : "Main Item")));
						bool isMarkdownItem = false;
						// These parses use the current culture, unlike the invariant-culture
						// totals. If either value does not parse, the item is not counted as
						// markdown.
						if (double.TryParse(itemToDelete.BagItem.Price, out var price) && double.TryParse(itemToDelete.BagItem.OriginalPrice, out var originalPrice))
						{
							isMarkdownItem = originalPrice > price;
						}
						_analyticsService.SendEventToFirebase(_firebaseStrings.RemoveFromCart, "Remove From Cart", itemToDelete, new Dictionary<object, object>
						{
							{
								"flowers_removal",
								result + " | " + itemToDelete.BagItem.ItemNumber + (isMultiItemFlowers ? "," : "") + allConnectedItemIds
							},
							{
								_firebaseStrings.OriginalPrice,
								itemToDelete.BagItem.OriginalPrice
							},
							{
								_firebaseStrings.MarkdownItem,
								isMarkdownItem
							}
						});
						// The timer stops only on the analytics path. Otherwise it runs until the
						// next stop, such as an AddedToBag message.
						StopTimerAction();
					}
				}
				finally
				{
					// Cleared before refreshing so RefreshSessionBag is not skipped.
					BagUpdateInProgress = false;
					await RefreshSessionBag();
				}
			}
		}

		[SuppressMessage("ReSharper", "AsyncVoidMethod")]
		public async Task AddItemsToBagAsync(IEnumerable<BagItem> bagItems, string department = null, string collection = null, SourceContextType source = SourceContextType.Product, IDictionary<string, string> analyticsAttributes = null, Action onComplete = null)
		{
			if (bagItems == null || !bagItems.Any())
			{
				return;
			}
			// Cleared before the call so discrepancy notices from an earlier bag state are not
			// shown after this change.
			ResetBagReconciledFlags();
			using (new Busy(this))
			{
				try
				{
					BagUpdateInProgress = true;
					await CheckBagValidityAsync();
					SessionBag sessionBag = await _orderService.AddItemsToBagAsync(bagItems.ToList());
					// Listeners are told about the failure at once. The cookies update follows in
					// the else branch.
					if (sessionBag?.BagUpdateFailed == true)
					{
						_messengerHub.PublishAsync(new AddedToBagMessage(hasAddedToBag: false, Array.Empty<BagItem>()));
					}
					// An invalid bag takes priority: the cookies are updated and the returned bag
					// is not applied.
					if (!InvalidBag)
					{
						if (sessionBag?.BagUpdateFailed != true)
						{
							SessionBag = sessionBag;
							// Finds the first bag line whose number matches any requested item,
							// compared with ItemCodeComparer.Default rather than plain string
							// equality.
							MobileShoppingBagItem mobileShoppingBagItem = SessionBag?.Items?.FirstOrDefault((MobileShoppingBagItem sbi) => bagItems.Any((BagItem x) => AlmeTix.Shared.Helpers.ItemCodeComparer.Default.Equals(x.ItemNumber, sbi.ItemNumber)));
							// Without a matched line that has a description, the per-item tracking
							// is skipped but onComplete still runs.
							if (mobileShoppingBagItem?.Description != null)
							{
								foreach (BagItem item in bagItems)
								{
									if (analyticsAttributes == null)
									{
										analyticsAttributes = new Dictionary<string, string>();
									}
									// The Bloomreach cart pixel is sent for every source except
									// Clearance, and it always describes the matched line.
									if (source != SourceContextType.Clearance)
									{
										TrackBloomreachCartEvent(mobileShoppingBagItem);
									}
									analyticsAttributes.Add("Product ID", item.ItemNumber.RemoveDashesInItemCode());
									analyticsAttributes.Add("Quantity", item.Quantity.ToString());
									analyticsAttributes.Add("BrandName", mobileShoppingBagItem?.ItemBrand ?? "");
									analyticsAttributes.Add("Category", mobileShoppingBagItem?.ItemCategory ?? "");
									analyticsAttributes.Add("SubCategory", "");
									analyticsAttributes.Add("Value", mobileShoppingBagItem.Price);
									analyticsAttributes.Add("Source", source.ToString());
									analyticsAttributes.Clear();
								}
							}
							onComplete?.Invoke();
						}
						else
						{
							// The add failed and the bag was valid: only the cookies are updated,
							// and onComplete is not called.
							await _clientSession.UpdateApplicationCookies();
						}
					}
					else
					{
						await _clientSession.UpdateApplicationCookies();
					}
				}
				finally
				{
					BagUpdateInProgress = false;
					// Only an invalid bag is refreshed here. A successful add has already applied
					// the returned bag.
					if (InvalidBag)
					{
						await RefreshSessionBag();
					}
				}
			}
		}

		/// <summary>
		/// Adds a custom item such as flowers. After the add it re-fetches the whole bag, and the
		/// re-fetched bag decides between applying it with onComplete and updating the cookies.
		/// </summary>
		private async Task AddCustomItemToBagAsync(CustomItemModel customItemModel, string department, string collection, SourceContextType source = SourceContextType.Product, IDictionary<string, string> analyticsAttributes = null, Action onComplete = null)
		{
			if (customItemModel == null)
			{
				return;
			}
			using (new Busy(this))
			{
				BagUpdateInProgress = true;
				await CheckBagValidityAsync();
				// For flowers, Option arrives as a size code and is mapped to an option number
				// before the add.
				if (customItemModel.ItemType == "Flowers")
				{
					ICollection<FlowerItemData> flowerItems = await _catalogueService.GetOptionNumberAndSizeCodeBasedOnItemNumber(customItemModel.ItemId);
					// The size code is matched first, then the single option if only one exists,
					// else "01". For example, sizes {S→01, L→02}: "L" gives "02" and "M" gives
					// "01".
					customItemModel.Option = flowerItems.FirstOrDefault((FlowerItemData o) => o.SizeCode == customItemModel.Option)?.OptionNumber ?? ((flowerItems.Count == 1) ? flowerItems.First().OptionNumber : "01");
				}
				SessionBag sessionBag = await _orderService.AddCustomItemToBagAsync(customItemModel);
				// Listeners hear of the failure right away. The re-fetch below still decides what
				// is applied.
				if (sessionBag?.BagUpdateFailed ?? false)
				{
					_messengerHub.PublishAsync(new AddedToBagMessage(hasAddedToBag: false, Array.Empty<BagItem>()));
				}
				// The add response is replaced by a fresh bag, so the applied bag is what the
				// server holds rather than what the add call returned.
				sessionBag = await _orderService.GetBagAsync();
				// The == false test requires a non-null bag, so a null re-fetch goes to the
				// cookies branch.
				if (!InvalidBag && sessionBag?.BagUpdateFailed == false)
				{
					if ("Flowers".Equals(customItemModel.ItemType, StringComparison.InvariantCultureIgnoreCase))
					{
						// Records a timestamp keyed by PrintJobRef before the add_to_cart event
						// for flowers.
						await _timeElapsedService.SetTimestampAsync(customItemModel.PrintJobRef);
						_analyticsService.SendEventToFirebase(_firebaseStrings.AddToCart, "Flowers and Add_Ons", customItemModel, new Dictionary<object, object>
						{
							{
								_firebaseStrings.Value,
								customItemModel.Price
							},
							{
								_firebaseStrings.Price,
								customItemModel.Price
							},
							{
								_firebaseStrings.OriginalPrice,
								customItemModel.OriginalPrice
							},
							{
								_firebaseStrings.MarkdownItem,
								customItemModel.IsMarkdownItem
							},
							{
								_firebaseStrings.Currency,
								Ioc.Default.GetRequiredService<IClientSession>().AppConfig?.CurrencyCode ?? ""
							}
						});
					}
					SessionBag = sessionBag;
					onComplete?.Invoke();
				}
				else
				{
					await _clientSession.UpdateApplicationCookies();
				}
				BagUpdateInProgress = false;
			}
		}

		/// <summary>
		/// Adds a gift card, then re-fetches the bag exactly as AddCustomItemToBagAsync does. On
		/// success it sends an Exponea add_to_cart for a synthetic "Giftcard" item.
		/// </summary>
		private async Task AddGiftCardItemToBagAsync(CustomItemModel customItemModel, SourceContextType source = SourceContextType.Product, IDictionary<string, string> analyticsAttributes = null, Action onComplete = null)
		{
			if (customItemModel == null)
			{
				return;
			}
			using (new Busy(this))
			{
				BagUpdateInProgress = true;
				await CheckBagValidityAsync();
				SessionBag sessionBag = await _orderService.AddGiftCardToBagAsync(customItemModel);
				if (sessionBag?.BagUpdateFailed == true)
				{
					_messengerHub.PublishAsync(new AddedToBagMessage(hasAddedToBag: false, Array.Empty<BagItem>()));
				}
				// The add response is only used for the early failure message. The re-fetched bag
				// is what gets applied.
				sessionBag = await _orderService.GetBagAsync();
				if (!InvalidBag && sessionBag?.BagUpdateFailed == false)
				{
					SessionBag = sessionBag;
					// The Exponea product is built from the card model, not from the bag line,
					// with the dash-stripped item id and the requested quantity and price.
					BagItem bagItem = new BagItem
					{
						ItemNumber = _itemCodeFormatProvider.RemoveDashesInItemCode(customItemModel.ItemId),
						ItemName = "Giftcard",
						OptionNumber = customItemModel.Option,
						Price = (double)customItemModel.Price,
						Quantity = customItemModel.Qty
					};
					_exponeaTrackingService.TrackCartUpdateEvent("add_to_cart", new ExponeaProduct(bagItem, BagItems.Select((IShoppingBagItemViewModel x) => x.BagItem).ToList()));
					onComplete?.Invoke();
				}
				else
				{
					await _clientSession.UpdateApplicationCookies();
				}
				BagUpdateInProgress = false;
			}
		}

		/// <summary>
		/// Adds an e-voucher and applies the add response directly, without a re-fetch.
		/// </summary>
		public async Task AddEvoucherToBagAsync(EvoucherBagItem evoucherBagItem, SourceContextType source = SourceContextType.Product, IDictionary<string, string> analyticsAttributes = null, Action onComplete = null)
		{
			// Reset before the null check, so even a null e-voucher clears the discrepancy flags.
			ResetBagReconciledFlags();
			if (evoucherBagItem == null)
			{
				return;
			}
			using (new Busy(this))
			{
				BagUpdateInProgress = true;
				await CheckBagValidityAsync();
				SessionBag sessionBag = await _orderService.AddEvoucherToBagAsync(evoucherBagItem);
				if (sessionBag?.BagUpdateFailed == true)
				{
					_messengerHub.PublishAsync(new AddedToBagMessage(hasAddedToBag: false, Array.Empty<BagItem>()));
				}
				// The != true test lets a null response through. The SessionBag setter then
				// ignores the null, but tracking and onComplete still run.
				if (!InvalidBag && sessionBag?.BagUpdateFailed != true)
				{
					SessionBag = sessionBag;
					BagItem bagItem = new BagItem
					{
						ItemNumber = _itemCodeFormatProvider.RemoveDashesInItemCode(evoucherBagItem?.Id),
						ItemName = "Evoucher",
						OptionNumber = evoucherBagItem.OptionNumber
					};
					_exponeaTrackingService.TrackCartUpdateEvent("add_to_cart", new ExponeaProduct(bagItem, BagItems.Select((IShoppingBagItemViewModel x) => x.BagItem).ToList()));
					onComplete?.Invoke();
				}
				else
				{
					await _clientSession.UpdateApplicationCookies();
				}
				BagUpdateInProgress = false;
			}
		}

		/// <summary>
		/// Changes a line's size and/or quantity. A null quantity is passed on as-is.
		/// </summary>
		public async Task UpdateItem(MobileShoppingBagItem bagItem, string option, int? quantity)
		{
			if (bagItem == null)
			{
				return;
			}
			// Sale event mode hands the change to the sale-event view model as strings, where a
			// null quantity becomes an empty string. It then refreshes the bag.
			if (IsSaleEventMode)
			{
				using (new Busy(this))
				{
					StartTimerAction();
					BagUpdateInProgress = true;
					await _saleEventShoppingBagViewModel.UpdateItemSizeOrQuantityAsync(bagItem.ItemID.ToString(), option, bagItem.ItemNumber, quantity.ToString());
					BagUpdateInProgress = false;
					await RefreshSessionBag();
					StopTimerAction();
				}
				return;
			}
			// Regular path: on success it applies the returned bag and sends edit events. It then
			// copies the server's values back into the caller's bagItem. On failure it refreshes.
			StartTimerAction();
			ResetBagReconciledFlags();
			using (new Busy(this))
			{
				BagUpdateInProgress = true;
				await CheckBagValidityAsync();
				SessionBag sessionBag = await _orderService.UpdateBagItemAsync(bagItem.ItemID, quantity, option);
				// A null response counts as failure here and takes the refresh branch.
				if (sessionBag?.BagUpdateFailed == false)
				{
					SendFirebaseEditItemEvents(bagItem, quantity, option);
					SessionBag = sessionBag;
					// bagItem still holds its pre-update values, so this compares the old quantity
					// with the requested one. For example, 1 → 3 sends quantity_update with
					// quantity 3.
					if (bagItem.Quantity != quantity)
					{
						ExponeaProduct exponeaProduct = new ExponeaProduct(bagItem, BagItems.Select((IShoppingBagItemViewModel x) => x.BagItem).ToList())
						{
							ProductQuantity = quantity.GetValueOrDefault(),
							ProductDescription = _productTitleService.GetBagItemTitle(bagItem)
						};
						_exponeaTrackingService.TrackCartUpdateEvent("quantity_update", exponeaProduct);
						Dictionary<object, object> analyticsData = new Dictionary<object, object>
						{
							{ "item_quantity_edit", quantity },
							{ "item_SKU", bagItem.ItemNumber },
							{ "item_name", bagItem.Description }
						};
						_analyticsService.SendEventToFirebase("shoppingbag", analyticsData);
					}
					// Compares the old option with the requested one. The copy-back below happens
					// after both checks.
					if (bagItem.OptionNo != option)
					{
						ExponeaProduct exponeaProduct2 = new ExponeaProduct(bagItem, BagItems.Select((IShoppingBagItemViewModel x) => x.BagItem).ToList())
						{
							ProductDescription = _productTitleService.GetBagItemTitle(bagItem)
						};
						_exponeaTrackingService.TrackCartUpdateEvent("size_update", exponeaProduct2);
					}
					// Writes the server's quantity, price, size and option into the object the
					// caller passed in, so a view bound to it shows the applied values.
					MobileShoppingBagItem mobileShoppingBagItem = sessionBag.Items.FirstOrDefault((MobileShoppingBagItem item) => item.ItemID == bagItem.ItemID);
					if (mobileShoppingBagItem != null)
					{
						bagItem.Quantity = mobileShoppingBagItem.Quantity;
						bagItem.Price = mobileShoppingBagItem.Price;
						bagItem.SizeDescription = mobileShoppingBagItem.SizeDescription;
						bagItem.OptionNo = mobileShoppingBagItem.OptionNo;
					}
					StopTimerAction();
				}
				else
				{
					// Cleared before refreshing because RefreshSessionBag does nothing while the
					// flag is set.
					BagUpdateInProgress = false;
					await RefreshSessionBag();
				}
				BagUpdateInProgress = false;
			}
		}

		/// <summary>
		/// Sends a "Complete" edit event with SKU and name. A null quantity sends nothing.
		/// </summary>
		public void SendFirebaseEditItemEvents(MobileShoppingBagItem bagItem, int? quantity, string option)
		{
			if (!quantity.HasValue)
			{
				return;
			}
			Dictionary<object, object> analyticsData = new Dictionary<object, object>
			{
				{ "item_edit_done", "Complete" },
				{ "item_SKU", bagItem.ItemNumber },
				{
					_firebaseStrings.ItemName,
					bagItem.Description
				}
			};
			_analyticsService.SendEventToFirebase("shoppingbag", analyticsData);
		}

		/// <summary>
		/// Command overload: the removal is attributed to the shopping bag.
		/// </summary>
		public async Task RemoveItemFromBagAsync(int lineItemId)
		{
			await RemoveItemFromBagAsync(lineItemId, SourceContextType.ShoppingBag);
		}

		/// <summary>
		/// Removes a line by ItemID. Regular mode applies the returned bag, tracks the removal,
		/// publishes a notification and refreshes saved items. Sale event mode delegates to the
		/// sale-event view model.
		/// </summary>
		public async Task RemoveItemFromBagAsync(int lineItemId, SourceContextType source = SourceContextType.Product)
		{
			if (IsSaleEventMode)
			{
				using (new Busy(this))
				{
					StartTimerAction();
					BagUpdateInProgress = true;
					await _saleEventShoppingBagViewModel.RemoveSaleItemFromBag(lineItemId.ToString());
					BagUpdateInProgress = false;
					// Sent after the sale-event removal, looking the line up in BagItems as they
					// stand at that moment.
					SendFirebaseEvent(lineItemId);
					await RefreshSessionBag();
					StopTimerAction();
				}
				return;
			}
			StartTimerAction();
			ResetBagReconciledFlags();
			using (new Busy(this))
			{
				BagUpdateInProgress = true;
				await CheckBagValidityAsync();
				// Saved items are reloaded before the removal so the cells rebuilt by the
				// SessionBag setter include them.
				SavedItems = await _trackingService.GetSavedItems();
				// Captured before the service call so the tracking below can describe the removed
				// line.
				IShoppingBagItemViewModel itemToDelete = BagItems.FirstOrDefault((IShoppingBagItemViewModel bi) => bi.BagItem.ItemID == lineItemId);
				SessionBag sessionBag = await _orderService.RemoveItemFromBagAsync(lineItemId);
				if (sessionBag?.BagUpdateFailed == false)
				{
					SessionBag = sessionBag;
					ExponeaProduct exponeaProduct;
					Dictionary<object, object> analyticsData;
					// Removals that did not come from save-for-later go to Exponea. Save-for-later
					// removals instead send a Firebase event carrying the original price and a
					// markdown flag.
					if (source != SourceContextType.SaveForLater)
					{
						exponeaProduct = new ExponeaProduct(itemToDelete?.BagItem, BagItems.Select((IShoppingBagItemViewModel x) => x.BagItem).ToList())
						{
							ProductDescription = _productTitleService.GetBagItemTitle(itemToDelete.BagItem)
						};
						_exponeaTrackingService.TrackCartUpdateEvent("remove_from_cart", exponeaProduct);
					}
					else
					{
						// The original price and markdown flag are added only when OriginalPrice
						// parses.
						analyticsData = new Dictionary<object, object>();
						if (double.TryParse(itemToDelete.BagItem.OriginalPrice, out var result))
						{
							analyticsData.Add(_firebaseStrings.OriginalPrice, result);
							analyticsData.Add(_firebaseStrings.MarkdownItem, result > double.Parse(itemToDelete.BagItem.Price));
						}
						_analyticsService.SendEventToFirebase(_firebaseStrings.RemoveFromCart, "Remove From Cart", itemToDelete, analyticsData);
					}
					BagUpdateInProgress = false;
					MobileShoppingBagItem bagItem = itemToDelete?.BagItem;
					string brand = bagItem?.ItemBrand;
					bool isMarkdownItem = false;
					// A line is markdown only when both prices parse and the original exceeds the
					// current price. For example, 20 against 15 gives true.
					if (double.TryParse(bagItem?.Price, out var price) && double.TryParse(bagItem?.OriginalPrice, out var originalPrice))
					{
						isMarkdownItem = originalPrice > price;
					}
					// Copies the markdown type of the option that matches the line's OptionNo onto
					// the line before it is reported.
					if (itemToDelete.AvailableOptions != null)
					{
						foreach (ItemInfoOption option in itemToDelete.AvailableOptions)
						{
							if (option.OptionNumber == bagItem?.OptionNo)
							{
								bagItem.MarkdownType = option.MarkdownType;
							}
						}
					}
					analyticsData = new Dictionary<object, object>
					{
						{
							_firebaseStrings.Value,
							bagItem?.Price
						},
						{
							_firebaseStrings.OriginalPrice,
							bagItem?.OriginalPrice
						},
						{
							_firebaseStrings.MarkdownItem,
							isMarkdownItem
						},
						{
							_firebaseStrings.Currency,
							_clientSession.ContentConfig?.Currency?.Code ?? ""
						},
						{
							_firebaseStrings.ItemBrand,
							bagItem?.ItemBrand ?? ""
						},
						{
							_firebaseStrings.ItemId,
							bagItem?.ItemNumber ?? ""
						},
						{
							_firebaseStrings.ItemName,
							bagItem?.Description ?? ""
						},
						{
							_firebaseStrings.Quantity,
							bagItem?.Quantity
						},
						{
							_firebaseStrings.ItemCategory,
							bagItem?.ItemCategory
						},
						{
							_firebaseStrings.ItemVariant,
							bagItem?.OptionNo ?? ""
						},
						{
							"item_sale_event",
							_adminService.SaleEventBrandingName
						},
						{
							_firebaseStrings.MarkdownType,
							bagItem?.MarkdownType ?? MarkdownType.None
						}
					};
					// Collect-in-store lines are reported under a "Stock Reserve" label. All
					// others use "Remove From Cart".
					if (bagItem.IsCistItem)
					{
						_analyticsService.SendEventToFirebase(_firebaseStrings.RemoveFromCart, "Stock Reserve", itemToDelete, analyticsData);
					}
					else
					{
						_analyticsService.SendEventToFirebase(_firebaseStrings.RemoveFromCart, "Remove From Cart", itemToDelete, analyticsData);
					}
					string text = _productTitleService.GetBagItemTitle(bagItem);
					// The brand is prefixed when configured and not already at the start of the
					// title. For example, brand "Acme" with title "Blue Shirt" gives "Acme Blue
					// Shirt", and "Acme Blue Shirt" is left unchanged.
					if (_valueProvider.ShowBrandOnNotificationAlertBoxText && !string.IsNullOrEmpty(brand) && !text.StartsWith(brand))
					{
						text = brand + " " + text;
					}
					_messengerHub.PublishAsync(new NotificationAlertBoxMessage(NotificationMessagePosition.Position_Top, text, NotificationMessageAction.RemovedFromBag));
					StopTimerAction();
				}
				else
				{
					// Failure marks the bag invalid, so the next session change or SessionBag
					// assignment triggers a rebuild. The cookies are updated.
					InvalidBag = true;
					await _clientSession.UpdateApplicationCookies();
				}
			}
		}

		/// <summary>
		/// Saves a bag line for later and reloads the saved list. It counts as success only when
		/// the reloaded list contains an entry not already in SavedItems.
		/// </summary>
		public async Task AddToSavedForLater(MobileShoppingBagItem item)
		{
			ResetBagReconciledFlags();
			await CheckBagValidityAsync();
			// The saved entry is built from the bag line and the session.
			AppSavedItem appSavedItem = new AppSavedItem(item, _clientSession);
			await _trackingService.UpsertItemEntry(appSavedItem);
			List<AppSavedItem> list = await _trackingService.GetSavedItems();
			// Each reloaded entry gets a 132-wide resized thumbnail built from its dash-stripped
			// item number.
			list?.ForEach(delegate(AppSavedItem savedItem)
			{
				savedItem.ImageUrl = _akamaiImageryHelper.Resize(SaveForLaterBaseImageUrl(_itemCodeFormatProvider.RemoveDashesInItemCode(savedItem.ItemNumber)), 132);
			});
			// Entries are compared by ItemNumber and OptionCode. For example, current [(A,01)] and
			// reloaded [(A,01),(B,02)] succeed. Saving an already-saved item finds nothing new and
			// takes the failure branch.
			if (list?.Where((AppSavedItem sir) => !SavedItems.Any((AppSavedItem si) => sir.ItemNumber == si.ItemNumber && sir.OptionCode == si.OptionCode)).Any() ?? false)
			{
				SavedItems = list;
				// Assigning the bag to itself re-runs the setter, which has no equality check.
				// Items, counts and cells are rebuilt with the new saved list, and content is
				// reloaded. A null bag makes this a no-op.
				SessionBag = SessionBag;
				Dictionary<string, string> analyticsAttributes = new Dictionary<string, string>
				{
					{
						"Item ID",
						item.ItemID.ToString()
					},
					{ "Option No", item.OptionNo }
				};
				string itemText = _productTitleService.GetBagItemTitle(item);
				string brand = item.ItemBrand;
				// Same brand-prefix rule as the removal notification.
				if (_valueProvider.ShowBrandOnNotificationAlertBoxText && !string.IsNullOrEmpty(brand) && !itemText.StartsWith(brand))
				{
					itemText = brand + " " + itemText;
				}
				_messengerHub.PublishAsync(new NotificationAlertBoxMessage(NotificationMessagePosition.Position_Top, itemText, NotificationMessageAction.AddToSaveForLater));
				ExponeaProduct exponeaProduct = new ExponeaProduct(item, BagItems.Select((IShoppingBagItemViewModel x) => x.BagItem).ToList())
				{
					ProductDescription = itemText
				};
				_exponeaTrackingService.TrackCartUpdateEvent("add_to_save_for_later", exponeaProduct);
			}
			else
			{
				// No new saved entry is treated as an invalid bag. The cookies are updated.
				InvalidBag = true;
				await _clientSession.UpdateApplicationCookies();
			}
		}

		/// <summary>
		/// Removes a saved entry by its ItemId, publishes a notification, reloads the saved list
		/// and sends an Exponea event when the entry carries a bag item.
		/// </summary>
		public async Task RemoveFromSavedForLater(AppSavedItem appSavedItem, NotificationMessageAction actionType = NotificationMessageAction.RemovedWithUndoButton)
		{
			ResetBagReconciledFlags();
			await CheckBagValidityAsync();
			// Runs only when the validity check finds the bag valid. Otherwise it updates the
			// cookies and leaves the saved list untouched.
			if (!InvalidBag)
			{
				int[] itemIds = new int[1] { appSavedItem.ItemId };
				await _trackingService.RemoveItemEntry(itemIds);
				string itemText = _productTitleService.GetAppSavedItemTitle(appSavedItem);
				string brand = appSavedItem.Brand;
				if (_valueProvider.ShowBrandOnNotificationAlertBoxText && !string.IsNullOrEmpty(brand) && !itemText.StartsWith(brand))
				{
					itemText = brand + " " + itemText;
				}
				_messengerHub.PublishAsync(new NotificationAlertBoxMessage(NotificationMessagePosition.Position_Top, itemText, actionType));
				SavedItems = await _trackingService.GetSavedItems();
				if (appSavedItem.BagItem != null || appSavedItem.BagItem != null)
				{
					ExponeaProduct exponeaProduct = new ExponeaProduct(appSavedItem.BagItem ?? appSavedItem.BagItem, BagItems.Select((IShoppingBagItemViewModel x) => x.BagItem).ToList())
					{
						ProductDescription = itemText
					};
					_exponeaTrackingService.TrackCartUpdateEvent("remove_from_save_for_later", exponeaProduct);
				}
				return;
			}
			await _clientSession.UpdateApplicationCookies();
		}

		/// <summary>
		/// Does not add the item itself. It refreshes the entry's thumbnail and publishes an
		/// add-to-bag request.
		/// </summary>
		public void MoveSavedItemToBag(AppSavedItem appSavedItem)
		{
			ResetBagReconciledFlags();
			appSavedItem.ImageUrl = _akamaiImageryHelper.Resize(SaveForLaterBaseImageUrl(_itemCodeFormatProvider.RemoveDashesInItemCode(appSavedItem.ItemNumber)), 132);
			// The request uses source SaveForLater, quantity 1 and no bag opening. While
			// subscribed, AddItemToBagMessageReceived handles it like any other add.
			_messengerHub.PublishAsync(new AddToBagMessage(appSavedItem.ItemNumber, appSavedItem.OptionCode, openShoppingBag: false, 1, appSavedItem.LinkedItemNo, appSavedItem.LinkedOptionNo, SourceContextType.SaveForLater, null, appSavedItem.ItemUrl));
		}

		/// <summary>
		/// Sets InvalidBag from the application cookies before a mutation. Callers then read
		/// InvalidBag to choose between applying the result and updating the cookies.
		/// </summary>
		private async Task CheckBagValidityAsync()
		{
			Task<ApplicationCookies> checkValidityTask = _trackingService.GetApplicationsCookies();
			await TaskRunner.RunSafe(checkValidityTask);
			if (checkValidityTask.IsCompleted && !checkValidityTask.IsFaulted && !checkValidityTask.IsCanceled)
			{
				// Missing cookies count as valid. Only an explicit rebuild flag marks the bag
				// invalid.
				InvalidBag = checkValidityTask.Result?.RebuildShoppingBag ?? false;
			}
			else
			{
				// A failed or cancelled cookie fetch is treated as an invalid bag.
				InvalidBag = true;
			}
		}

		/// <summary>
		/// Publishes a category selection for the department at the given position of the loaded
		/// navigation.
		/// </summary>
		public void NavigateToDepartmentLandingPage(int itemPosition)
		{
			string navigationUrlAt = GetNavigationUrlAt(itemPosition);
			_messengerHub.PublishAsync(new CategorySelectedMessage(navigationUrlAt, SearchType.Category));
		}

		/// <summary>
		/// Joins the catalogue base path and the department URL, for example "/api/" and "shop/men"
		/// give "/api/shop/men". Navigation must be loaded and itemPosition must be a valid index
		/// into Departments.
		/// </summary>
		public string GetNavigationUrlAt(int itemPosition)
		{
			string absolutePath = _catalogueService.BaseAddress.AbsolutePath;
			string url = Navigation.Departments[itemPosition]?.Url;
			string path = absolutePath + url;
			return path;
		}

		/// <summary>
		/// The position indexes BagTableViewItems, which also holds banners and headers. Cells
		/// without an item view model give null, and nothing happens.
		/// </summary>
		public void NavigateToProductPage(int itemPosition)
		{
			// ElementAtOrDefault makes out-of-range positions a no-op.
			MobileShoppingBagItem bagItem = BagTableViewItems?.ElementAtOrDefault(itemPosition)?.BagItemViewModel?.BagItem;
			if (bagItem != null)
			{
				NavigateToProductPage(bagItem);
			}
		}

		/// <summary>
		/// Saved items with a configurable product page open by their URL. Others open by item
		/// number.
		/// </summary>
		public void NavigateToProductPage(AppSavedItem savedItem)
		{
			if (string.IsNullOrEmpty(savedItem?.ItemNumber))
			{
				return;
			}
			// IsConfigurablePDP decides from the item's URL alone.
			if (_clientSession.AppConfig.IsConfigurablePDP(savedItem.ItemUrl))
			{
				_messengerHub.PublishAsync(new ProductSelectedMessage(storeFrontLinkUrl: savedItem.ItemUrl));
				return;
			}
			ProductSelectedMessage message = new ProductSelectedMessage(null, savedItem.ItemNumber);
			_messengerHub.PublishAsync(message);
		}

		/// <summary>
		/// Opens the product page for a bag line. The route is by URL for configurable pages,
		/// otherwise by number, with a branded-markdown flag when one applies.
		/// </summary>
		public void NavigateToProductPage(MobileShoppingBagItem bagItem)
		{
			if (bagItem == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(bagItem?.ItemNumber))
			{
				return;
			}
			// Taken from the first BagItems line with the same item number. No match means not
			// branded.
			bool isBrandedMarkdownItem = BagItems.FirstOrDefault((IShoppingBagItemViewModel item) => item.BagItem.ItemNumber.Equals(bagItem.ItemNumber))?.IsBrandedMarkdownItem ?? false;
			if (_clientSession.AppConfig.IsConfigurablePDP(bagItem.Url))
			{
				_messengerHub.PublishAsync(new ProductSelectedMessage(storeFrontLinkUrl: bagItem.Url));
			}
			else if (isBrandedMarkdownItem)
			{
				ProductSelectedMessage message = new ProductSelectedMessage(null, bagItem.ItemNumber, null, null, null, null, null, null, SourceContextType.ShoppingBag, SearchType.Category, isBrandedMarkdownItem: true, imageUrl: bagItem.Image);
				_messengerHub.PublishAsync(message);
			}
			else
			{
				// In sale event mode the image URL has "ShoppingBag" replaced by "IphoneZoom".
				// Otherwise the line's image is passed unchanged.
				ProductSelectedMessage message2 = new ProductSelectedMessage(null, bagItem.ItemNumber, null, null, null, null, null, null, SourceContextType.ShoppingBag, SearchType.Category, isBrandedMarkdownItem: false, imageUrl: _clientSession.IsSaleEventMode ? bagItem.Image.Replace("ShoppingBag", "IphoneZoom") : bagItem.Image);
				_messengerHub.PublishAsync(message2);
			}
		}

		/// <summary>
		/// The bounds check uses BagItems, but the line comes from SessionBag.Items.
		/// ElementAtOrDefault still returns null if those two differ in length.
		/// </summary>
		public MobileShoppingBagItem GetBagItemAtPosition(int position)
		{
			// Positions below 0 or at or beyond the count, including when BagItems is null, return
			// null.
			if (position >= 0 && position < (BagItems?.Count).GetValueOrDefault())
			{
				return SessionBag?.Items?.ElementAtOrDefault(position);
			}
			return null;
		}

		[SuppressMessage("ReSharper", "AsyncVoidMethod")]
		public async Task<bool> RefreshSessionBag(bool shouldSendMonetateAnalyticsEvents = false)
		{
			// Sale event mode with the SaleEventService feature first reloads the sale-event bag.
			// The rest of the method still runs.
			if (_featureService.IsFeatureActive("SaleEventService") && IsSaleEventMode)
			{
				await _saleEventShoppingBagViewModel.GetShoppingBagAsync();
			}
			// Set even when the refresh is skipped, so the next content load uses this value.
			ShouldSendMonetateAnalyticsEvent = shouldSendMonetateAnalyticsEvents;
			// Line count before the reload. For example, 3 cached lines against 2 from the server
			// mark the bag invalid below, and the setter then raises "RebuildBag".
			int cachedLineCount = SessionBag?.Items?.Count ?? 0;
			bool refreshed;
			// The flag doubles as a re-entrancy guard: a refresh started while another operation
			// holds it returns false.
			if (!BagUpdateInProgress && _clientSession.CurrentSession != null)
			{
				BagUpdateInProgress = true;
				List<AppSavedItem> sessionSavedItems = await _trackingService.GetSavedItems();
				ApplicationCookies cookies = await _trackingService.GetApplicationsCookies();
				// Rebuild with a known previous bag id merges that bag into the current one.
				// SavedItems is not reloaded in this branch.
				if (cookies?.RebuildShoppingBag == true && !string.IsNullOrEmpty(_clientSession.AppCookies?.PreviousShoppingBagId))
				{
					SessionBag mergedBag = await _orderService.MergeBagAsync(_clientSession.AppCookies.PreviousShoppingBagId);
					// A null result becomes an empty bag so the setter still runs and clears the
					// lines.
					SessionBag = mergedBag ?? new SessionBag();
				}
				else if (cookies?.RebuildShoppingBag == true)
				{
					SessionBag bag = await _orderService.GetBagAsync();
					SavedItems = sessionSavedItems ?? new List<AppSavedItem>();
					SessionBag = bag ?? new SessionBag();
				}
				else
				{
					SessionBag serverBag = await _orderService.GetBagAsync();
					int serverLineCount = serverBag?.Items?.Count ?? 0;
					// A mismatch outside sale event mode marks the bag invalid, so the setter
					// raises "RebuildBag" instead of "SessionBag".
					if (cachedLineCount != serverLineCount && !IsSaleEventMode)
					{
						InvalidBag = true;
					}
					SavedItems = sessionSavedItems ?? new List<AppSavedItem>();
					// SavedItems is assigned before the bag, so the cell rebuild in the setter
					// includes it.
					SessionBag = serverBag ?? new SessionBag();
				}
				refreshed = true;
			}
			else
			{
				refreshed = false;
			}
			BagUpdateInProgress = false;
			return refreshed;
		}

		/// <summary>
		/// Sends add-to-cart analytics for each item of an add request to Firebase, Branch and
		/// Exponea. Facebook and Syte are also sent when their features are on. It runs before the
		/// add is attempted.
		/// </summary>
		private void SendAdditionalBagItemsToFirebase(AddToBagMessage message)
		{
			if (message.BagItems == null)
			{
				return;
			}
			foreach (BagItem bagItem in message.BagItems)
			{
				if (bagItem == null)
				{
					continue;
				}
				Dictionary<object, object> analyticsData = new Dictionary<object, object>
				{
					{
						_firebaseStrings.Value,
						bagItem.Price
					},
					{
						_firebaseStrings.Currency,
						Ioc.Default.GetRequiredService<IClientSession>().AppConfig?.CurrencyCode ?? ""
					},
					{
						_firebaseStrings.ItemBrand,
						bagItem.Brand ?? ""
					},
					{
						_firebaseStrings.ItemId,
						bagItem.ItemNumber ?? ""
					},
					{
						_firebaseStrings.ItemName,
						bagItem.ItemName ?? ""
					},
					{
						_firebaseStrings.Origin,
						message.Source
					},
					{
						_firebaseStrings.OriginalPrice,
						bagItem.OriginalPrice
					},
					{
						_firebaseStrings.MarkdownItem,
						bagItem.IsMarkdownItem
					},
					{
						_firebaseStrings.Quantity,
						bagItem.Quantity
					},
					{
						_firebaseStrings.ItemCategory,
						bagItem.ItemCategory
					},
					{
						_firebaseStrings.ItemVariant,
						bagItem.OptionNumber ?? ""
					},
					{
						_firebaseStrings.MarkdownType,
						bagItem.MarkdownType
					},
					{
						"title_type",
						_featureService.IsFeatureActive("PdpDetailedSearchDescription") ? "styled" : "standard"
					}
				};
				// Attributes from the message override built-in keys of the same name.
				if (message.AnalyticsAttributes != null)
				{
					foreach (KeyValuePair<string, string> analyticsAttribute in message.AnalyticsAttributes)
					{
						analyticsData[analyticsAttribute.Key] = analyticsAttribute.Value;
					}
				}
				// Premium-brand items carry an extra "client" entry.
				if (bagItem.IsPremiumBrand)
				{
					analyticsData.Add("client", "seasons");
				}
				// Favourites gives "Add To Cart_Favourites", StockChecker gives "Stock Checker",
				// and every other source gives "Add To Cart". Only StockChecker adds campaign
				// data.
				string text = ((message.Source == SourceContextType.Favourites) ? "Add To Cart_Favourites" : ((message.Source != SourceContextType.StockChecker) ? "Add To Cart" : "Stock Checker"));
				string campaignData = ((message.Source == SourceContextType.StockChecker) ? "stock_checker" : string.Empty);
				_analyticsService.SendEventToFirebase(_firebaseStrings.AddToCart, text, message.BagItems.ToList(), analyticsData, campaignData);
				_analyticsService.TagEvent(BranchEventType.ADD_TO_CART);
				ExponeaProduct exponeaProduct = new ExponeaProduct(bagItem, BagItems.Select((IShoppingBagItemViewModel x) => x.BagItem).ToList());
				// The "NOT_IN_USE" department is reported as "unavailable".
				if (exponeaProduct.ProductDepartment == "NOT_IN_USE")
				{
					exponeaProduct.ProductDepartment = "unavailable";
				}
				_exponeaTrackingService.TrackCartUpdateEvent("add_to_cart", exponeaProduct);
				// Facebook is sent only when its service is initialised and the EnhancedPdp
				// feature is on.
				if (_facebookService.IsInitialized && _featureService.IsFeatureActive("EnhancedPdp"))
				{
					IReadOnlyDictionary<string, object> facebookAddToCartEventData = GetFacebookAddToCartEventData(bagItem);
					_facebookService.SendEvent("fb_mobile_add_to_cart", facebookAddToCartEventData);
				}
				// Maps the message source to a Syte label, with "other" for any source not listed.
				if (_featureService.IsFeatureActive("SyteEventTracking"))
				{
					string syteSource = string.Empty;
					switch (message.Source)
					{
					case SourceContextType.ProductDetails:
						syteSource = "pdp";
						break;
					case SourceContextType.HoldAndAdd:
						syteSource = "plp_press_and_hold";
						break;
					case SourceContextType.ShoppingBag:
						syteSource = "bag";
						break;
					case SourceContextType.SaveForLater:
						syteSource = "save_for_later";
						break;
					case SourceContextType.Favourites:
						syteSource = "favourites";
						break;
					case SourceContextType.SaleEvent:
					case SourceContextType.Clearance:
						syteSource = "sale_or_clearance";
						break;
					default:
						syteSource = "other";
						break;
					}
					_syteEventTracking.TrackSyteAddedToCartAsync(syteSource, message.BagItems.ToList());
				}
			}
		}

		/// <summary>
		/// Handles an add request: it starts the timer, clears discrepancy flags and sends
		/// analytics, then publishes whether the bag is full. If it is not full, the request goes
		/// to one add path, in order: collect-in-store, personalised, e-voucher, gift card, custom
		/// item, sale event, regular.
		/// </summary>
		private void AddItemToBagMessageReceived(AddToBagMessage message)
		{
			StartTimerAction();
			ResetBagReconciledFlags();
			// Analytics go out before the full-bag check, so they are sent even when the add is
			// refused.
			SendAdditionalBagItemsToFirebase(message);
			// Publishes the full-bag state as known now. The flag was set by the last applied bag.
			_messengerHub.PublishAsync(new ShoppingBagFullMessage(IsBagFull));
			if (IsBagFull)
			{
				return;
			}
			// Each onComplete below publishes a successful AddedToBag message and, when requested,
			// asks for the bag to open. Failure paths publish their own messages.
			if (message.IsCollectInStoreItem)
			{
				AddCollectInStoreItemToBagAsync(message.BagItems, message.CollectInStoreBranchId, delegate
				{
					_messengerHub.PublishAsync(new AddedToBagMessage(hasAddedToBag: true, message.BagItems, message.Source));
					if (message.OpenShoppingBag)
					{
						_messengerHub.PublishAsync(new ShoppingBagMessage(message.BagItems));
					}
				}).FireAndForget();
			}
			else if (message.IsPersonalisedItem)
			{
				AddPersonalisedItemToBag(message.SessionBag, message.Department, message.Collection, message.Source, message.AnalyticsAttributes, delegate
				{
					_messengerHub.PublishAsync(new AddedToBagMessage(hasAddedToBag: true, message.BagItems, message.Source));
					if (message.OpenShoppingBag)
					{
						_messengerHub.PublishAsync(new ShoppingBagMessage(message.BagItems));
					}
				});
			}
			else if (message.IsEvoucher)
			{
				AddEvoucherToBagAsync(message.EvoucherBagItem, message.Source, message.AnalyticsAttributes, delegate
				{
					_messengerHub.PublishAsync(new AddedToBagMessage(hasAddedToBag: true, message.BagItems, message.Source));
					if (message.OpenShoppingBag)
					{
						_messengerHub.PublishAsync(new ShoppingBagMessage(message.BagItems));
					}
				}).FireAndForget();
			}
			else if (message.IsGiftCard)
			{
				AddGiftCardItemToBagAsync(message.CustomItemModel, message.Source, message.AnalyticsAttributes, delegate
				{
					_messengerHub.PublishAsync(new AddedToBagMessage(hasAddedToBag: true, message.BagItems, message.Source));
					if (message.OpenShoppingBag)
					{
						_messengerHub.PublishAsync(new ShoppingBagMessage(message.BagItems));
					}
				}).FireAndForget();
			}
			else if (message.CustomItemModel != null)
			{
				AddCustomItemToBagAsync(message.CustomItemModel, message.Department, message.Collection, message.Source, message.AnalyticsAttributes, delegate
				{
					_messengerHub.PublishAsync(new AddedToBagMessage(hasAddedToBag: true, message.BagItems, message.Source));
					if (message.OpenShoppingBag)
					{
						_messengerHub.PublishAsync(new ShoppingBagMessage(message.BagItems));
					}
				}).FireAndForget();
			}
			else if (message.Source == SourceContextType.SaleEvent)
			{
				// The sale event path adds only the first item. It clears the progress flag
				// through the callback and publishes no AddedToBag message here.
				BagItem bagItem = message.BagItems.FirstOrDefault();
				BagUpdateInProgress = true;
				_saleEventShoppingBagViewModel.AddSaleItemToBagAsync(bagItem.ItemNumber, bagItem.OptionNumber, delegate
				{
					BagUpdateInProgress = false;
				}).FireAndForget();
			}
			else
			{
				// Fallback path for regular catalogue items.
				AddItemsToBagAsync(message.BagItems, message.Department, message.Collection, message.Source, message.AnalyticsAttributes, delegate
				{
					_messengerHub.PublishAsync(new AddedToBagMessage(hasAddedToBag: true, message.BagItems, message.Source));
					if (message.OpenShoppingBag)
					{
						_messengerHub.PublishAsync(new ShoppingBagMessage(message.BagItems));
					}
				}).FireAndForget();
			}
		}

		[SuppressMessage("ReSharper", "AsyncVoidMethod")]
		private async void ReloadBannerMessageReceived(ReloadBannerMessage message)
		{
			await LoadMonetateContent();
		}

		private void SaleEventStatusChangedMessage(SaleEventStatusChangedMessage message)
		{
			_orderService.GetBagAsync().FireAndForget();
		}

		/// <summary>
		/// Rebuilds the whole cell list in a fixed order. The order is: banner, personalised
		/// notices, gift card notice, discrepancy notices, Apple Pay header, skinny ad, bag lines
		/// with gift banners, collect-in-store groups, promo code and Google ad. On iOS it adds an
		/// advert banner, recommendations, the saved-for-later section and a footer.
		/// </summary>
		public void BuildBagCellItems()
		{
			lock (_lock)
			{
				List<BagCellItem> list = new List<BagCellItem>();
				// The banner appears only when a banner URI is set and sale event mode is off.
				if (!string.IsNullOrWhiteSpace(BannerUri) && !IsSaleEventMode)
				{
					list.Add(new BagCellItem(_translationProvider, BagCellType.ImageBanner));
				}
				IReadOnlyList<IShoppingBagItemViewModel> bagItems = BagItems;
				// Personalised lines ("Y") can add two notices: one if any is flowers, one if any
				// is neither flowers nor an add-on. Both can appear.
				if (bagItems != null && bagItems.Any((IShoppingBagItemViewModel bi) => bi?.BagItem?.Personalisation == "Y"))
				{
					IEnumerable<IShoppingBagItemViewModel> source = from bi in BagItems
						where bi?.BagItem?.Personalisation == "Y"
						select bi;
					if (source.Any((IShoppingBagItemViewModel pbi) => pbi.BagItem?.CustomItemType == "Flowers"))
					{
						BagCellItem item = new BagCellItem(_translationProvider, BagCellType.BagNotification, BagNotificationType.PersonalisedFlowers);
						list.Add(item);
					}
					if (source.Any((IShoppingBagItemViewModel pbi) => !"Flowers".Equals(pbi.BagItem?.CustomItemType, StringComparison.CurrentCultureIgnoreCase) && !"AddOn".Equals(pbi.BagItem?.CustomItemType, StringComparison.CurrentCultureIgnoreCase)))
					{
						BagCellItem item2 = new BagCellItem(_translationProvider, BagCellType.BagNotification, BagNotificationType.PersonalisedGift);
						list.Add(item2);
					}
					// Runs only when a personalised line exists. It strips image fields and starts
					// the flowers expiry check, which is not awaited.
					SanitiseBagItems();
				}
				if (BagItems?.Any((IShoppingBagItemViewModel bi) => bi?.BagItem?.IsGiftCard == true) == true)
				{
					BagCellItem item3 = new BagCellItem(_translationProvider, BagCellType.BagNotification, BagNotificationType.GiftCard);
					list.Add(item3);
				}
				// The notice and its app_error event are repeated on every rebuild while the flag
				// stays set.
				if (IsStaffDescrepancy)
				{
					BagCellItem item4 = new BagCellItem(_translationProvider, BagCellType.BagNotification, BagNotificationType.StaffDescrepancy);
					_analyticsService.SendEventToFirebase("app_error", "error_type", "app_staff_bag_discrepancy");
					list.Add(item4);
				}
				if (IsRegularDescrepancy)
				{
					BagCellItem item5 = new BagCellItem(_translationProvider, BagCellType.BagNotification, BagNotificationType.Descrepancy);
					_analyticsService.SendEventToFirebase("app_error", "error_type", "app_bag_discrepancy");
					list.Add(item5);
				}
				// The Apple Pay express header appears only for a non-empty bag when the user is
				// neither logged in nor soft-logged in.
				if (_featureService.IsFeatureActive("applepayexpress") && BagItems.Count > 0 && !_clientSession.IsLoggedIn && !_clientSession.IsSoftLoggedIn)
				{
					list.Add(new BagCellItem(_translationProvider, BagCellType.ApplePayExpressHeader));
				}
				if (_featureService.IsFeatureActive("NextAds") && !IsSaleEventMode && !string.IsNullOrEmpty(_valueProvider.NextAdsPageId?.SkinnyAdsBagOsa) && BagItems.Count > 0)
				{
					list.Add(new BagCellItem(_translationProvider, BagCellType.NextAdSkinnyBanner));
				}
				// Regular lines go first, then collect-in-store lines grouped by store. Each
				// helper skips the other's lines.
				AddShoppingBagItemsToBagCellItems(list, BagItems);
				AddCollectInStoreItemsToBagCellItems(list, BagItems);
				if (_featureService.IsFeatureActive("PromotionalCode") && BagItems?.Count > 0)
				{
					list.Add(new BagCellItem(_translationProvider, BagCellType.PromoCode));
				}
				if (_featureService.IsFeatureActive("OnScreenAdvertising") && GoogleAdLoaded && !IsSaleEventMode)
				{
					list.Add(new BagCellItem(_translationProvider, BagCellType.GoogleAd));
				}
				// The following cells exist only on iOS.
				if (_essentials.GetPlatform() == DevicePlatform.iOS)
				{
					// The footer is planned when a promo code cell exists. Recommendation cells,
					// or a non-empty saved list, cancel it.
					bool flag = _featureService.IsFeatureActive("PromotionalCode") && BagItems?.Count > 0;
					if (_featureService.IsFeatureActive("NextAds") && !IsSaleEventMode && !string.IsNullOrEmpty(_valueProvider.NextAdsPageId?.ShoppingBagOsa) && BagItems.Count > 0)
					{
						list.Add(new BagCellItem(_translationProvider, BagCellType.NextAdAdvertBanner));
					}
					if (_featureService.IsFeatureActive("IntelRecsRibbons") && _recommendationLists?.Count > 0 && !IsSaleEventMode)
					{
						list.AddRange(RecommendationLists?.Select((MonetateRecommendationList rf) => new BagCellItem(_translationProvider, BagCellType.Recommendations)
						{
							RecommendationFeed = rf
						}));
						// Recommendation cells take the footer's place. For example, promo code
						// plus two recommendation lists gives no footer.
						flag = false;
					}
					if (_featureService.IsFeatureActive("SavedForLater") && !IsSaleEventMode)
					{
						list.Add(new BagCellItem(_translationProvider, BagCellType.SaveForLaterHeader));
						SavedItems?.ForEach(delegate(AppSavedItem savedItem)
						{
							savedItem.ImageUrl = _akamaiImageryHelper.Resize(SaveForLaterBaseImageUrl(_itemCodeFormatProvider.RemoveDashesInItemCode(savedItem.ItemNumber)), 132);
						});
						list.AddRange(SavedItems?.Select((AppSavedItem si) => new BagCellItem(_translationProvider, BagCellType.SavedItem)
						{
							SavedDataItem = si
						}) ?? new List<BagCellItem>());
						list.Add(new BagCellItem(_translationProvider, BagCellType.SaveForLaterFooter));
						// An empty saved list still shows the header and footer cells and keeps
						// the footer plan.
						if (SavedItems?.Count > 0)
						{
							flag = false;
						}
					}
					if (flag)
					{
						list.Add(new BagCellItem(_translationProvider, BagCellType.Footer));
					}
				}
				BagTableViewItems = list;
			}
		}

		/// <summary>
		/// Adds one cell per regular line, skipping collect-in-store lines, in reverse of bag
		/// order. When the line is part of a potential free-gift promotion, a gift banner follows
		/// it.
		/// </summary>
		private void AddShoppingBagItemsToBagCellItems(List<BagCellItem> tableViewItems, IEnumerable<IShoppingBagItemViewModel> bagItems)
		{
			if (bagItems == null)
			{
				return;
			}
			// An absent promotion list becomes empty, so no banners are added.
			IReadOnlyList<Promotion> potentialGiftPromotions = SessionBag?.PotentialFreeGiftPromotions ?? Array.Empty<Promotion>();
			foreach (IShoppingBagItemViewModel item in bagItems.Reverse())
			{
				BagCellItem bagCellItem = null;
				if (item.BagItem.IsCistItem)
				{
					continue;
				}
				// Later checks overwrite earlier ones, so the precedence is e-voucher, gift card,
				// flowers/add-on, free gift, then plain item. For example, a free gift that is
				// also an add-on becomes a flower cell.
				if (item.BagItem.IsFreeGiftItem)
				{
					bagCellItem = ((!item.BagItem.Rejected) ? new BagCellItem(_translationProvider, BagCellType.GiftItem)
					{
						BagItemViewModel = (ShoppingBagItemViewModel)item
					} : new BagCellItem(_translationProvider, BagCellType.RejectedFreeGiftItem)
					{
						BagItemViewModel = (ShoppingBagItemViewModel)item
					});
				}
				// Matches "Addon" or "Flowers" ignoring case. A null CustomItemType matches
				// neither.
				if ((item.BagItem.CustomItemType?.Equals("Addon", StringComparison.OrdinalIgnoreCase) ?? false) || (item.BagItem.CustomItemType?.Equals("Flowers", StringComparison.OrdinalIgnoreCase) ?? false))
				{
					bagCellItem = new BagCellItem(_translationProvider, BagCellType.FlowerItem)
					{
						BagItemViewModel = (ShoppingBagItemViewModel)item
					};
				}
				if (item.BagItem.IsGiftCard)
				{
					bagCellItem = new BagCellItem(_translationProvider, BagCellType.GiftCardItem)
					{
						BagItemViewModel = (ShoppingBagItemViewModel)item
					};
				}
				// A line whose publication code is in the configured e-voucher codes becomes an
				// e-voucher cell.
				if (_valueProvider.EvoucherPublicationCodes?.Contains(item.BagItem?.PublicationCode) ?? false)
				{
					bagCellItem = new BagCellItem(_translationProvider, BagCellType.EvoucherItem)
					{
						BagItemViewModel = (ShoppingBagItemViewModel)item
					};
				}
				if (bagCellItem == null)
				{
					bagCellItem = new BagCellItem(_translationProvider, BagCellType.BagItem)
					{
						BagItemViewModel = (ShoppingBagItemViewModel)item
					};
				}
				tableViewItems.Add(bagCellItem);
				// Promotions are matched by item number followed by option, for example "12345"
				// and "02" as "1234502". Only the first match gives a banner.
				List<Promotion> list = (from x in potentialGiftPromotions
					where x.ItemsNumberOption.Contains(item.BagItem.ItemNumber + item.BagItem.OptionNo)
					select x).ToList();
				if (list.Count >= 1)
				{
					Promotion promotion = list[0];
					// The banner's action opens the promotion's offers through ViewOffers.
					GiftBannerCellItem giftBannerCellItem = new GiftBannerCellItem(_translationProvider, promotion.DisplayMessage, "SHOP NOW", new RelayCommand<object>(delegate
					{
						ViewOffers(promotion.PromotionUrl);
					}));
					tableViewItems.Add(giftBannerCellItem);
				}
			}
		}

		/// <summary>
		/// Groups collect-in-store lines by store id, in order of first appearance. Each group gets
		/// a header cell built from its first line, followed by one cell per line.
		/// </summary>
		private void AddCollectInStoreItemsToBagCellItems(List<BagCellItem> tableViewItems, IEnumerable<IShoppingBagItemViewModel> bagItems)
		{
			if (bagItems == null)
			{
				return;
			}
			foreach (IGrouping<string, IShoppingBagItemViewModel> item in from item in bagItems.ToList().Where((IShoppingBagItemViewModel item) => item.BagItem.IsCistItem).ToList()
				group item by item.BagItem.CistStoreId)
			{
				// Lines that are not ShoppingBagItemViewModel instances are skipped, and a group
				// whose first line is not one gets no cells.
				ShoppingBagItemViewModel shoppingBagItemViewModel = item.FirstOrDefault() as ShoppingBagItemViewModel;
				if (shoppingBagItemViewModel != null)
				{
					tableViewItems.Add(new BagCellItem(_translationProvider, BagCellType.CollectInStoreHeader)
					{
						BagItemViewModel = shoppingBagItemViewModel
					});
					foreach (IShoppingBagItemViewModel item2 in item)
					{
						ShoppingBagItemViewModel shoppingBagItemViewModel2 = item2 as ShoppingBagItemViewModel;
						if (shoppingBagItemViewModel2 != null)
						{
							BagCellItem item3 = new BagCellItem(_translationProvider, BagCellType.CollectInStoreItem)
							{
								BagItemViewModel = shoppingBagItemViewModel2
							};
							tableViewItems.Add(item3);
						}
					}
				}
			}
		}

		private void ViewOffers(string url)
		{
			_messengerHub.PublishAsync(new CategorySelectedMessage(_catalogueService.GetApiUrlFromPromotionUrl(url), SearchType.Promotion));
		}

		/// <summary>
		/// Builds the separate saved-for-later cell list: header, one cell per saved item, footer.
		/// With the SavedForLater feature off, the list is empty.
		/// </summary>
		public void BuildSavedForLaterTableViewItems()
		{
			lock (_lock)
			{
				List<SavedForLaterCellItem> list = new List<SavedForLaterCellItem>();
				if (_featureService.IsFeatureActive("SavedForLater"))
				{
					list.Add(new SavedForLaterCellItem(SavedForLaterCellType.SaveForLaterHeader));
					list.AddRange(SavedItems?.Select((AppSavedItem si) => new SavedForLaterCellItem(SavedForLaterCellType.SavedItem)
					{
						SavedDataItem = si
					}) ?? new List<SavedForLaterCellItem>());
					list.Add(new SavedForLaterCellItem(SavedForLaterCellType.SaveForLaterFooter));
				}
				SavedItemsTableViewItems = list;
			}
		}

		/// <summary>
		/// Called at the start of each mutation so discrepancy notices from an earlier state are
		/// not shown after a change.
		/// </summary>
		public void ResetBagReconciledFlags()
		{
			IsStaffDescrepancy = false;
			IsRegularDescrepancy = false;
		}

		/// <summary>
		/// Removes flowers lines whose timestamp, keyed by CustomItemReference, is older than
		/// FlowersExpiryTimeSpan. Each is removed as a timeout and its timestamp reset.
		/// </summary>
		public async Task SanitiseFlowersAsync()
		{
			// A snapshot is taken because each removal refreshes the bag and replaces _bagItems.
			List<IShoppingBagItemViewModel> list = _bagItems.Where((IShoppingBagItemViewModel f) => "Flowers".Equals(f.BagItem?.CustomItemType, StringComparison.CurrentCultureIgnoreCase)).ToList();
			foreach (IShoppingBagItemViewModel item in list ?? Enumerable.Empty<IShoppingBagItemViewModel>())
			{
				// Lines are checked and removed one at a time. Each removal awaits its own bag
				// refresh before the next check.
				if (await _timeElapsedService.HasExpiredAsync(item.BagItem.CustomItemReference, GeneralConstants.BagConstants.FlowersExpiryTimeSpan))
				{
					await RemoveCustomItemFromBagAsync(item.BagItem.ItemID, isDueToTimeout: true);
					await _timeElapsedService.ResetTimestampAsync(item.BagItem.CustomItemReference);
				}
			}
		}

		/// <summary>
		/// Drops personalisation fields whose Field contains "image" (case-sensitive) from every
		/// regular line. For example, "text1" and "image_url" leave only "text1". It then starts
		/// the flowers expiry check.
		/// </summary>
		private void SanitiseBagItems()
		{
			foreach (IShoppingBagItemViewModel item in _bagItems.Where((IShoppingBagItemViewModel p) => p.BagItem?.PersonalisationFields?.Count > 0).ToList() ?? Enumerable.Empty<IShoppingBagItemViewModel>())
			{
				MobileShoppingBagItem bagItem = item.BagItem;
				// Builds a filtered copy and assigns it back to the shared line object, so every
				// view holding that line sees the change.
				IReadOnlyList<CustomItemField> personalisationFields = bagItem?.PersonalisationFields.Where((CustomItemField f) => !f.Field.Contains("image")).ToList();
				bagItem.PersonalisationFields = personalisationFields ?? Array.Empty<CustomItemField>();
			}
			// Not awaited, so cell building does not wait on expiry checks or removals.
			SanitiseFlowersAsync().FireAndForget();
		}

		/// <summary>
		/// Thumbnail URL: the configured base followed by the item number and ".jpg".
		/// </summary>
		private string SaveForLaterBaseImageUrl(string itemNumber)
		{
			return _valueProvider.ProductThumbBaseImageUrl + itemNumber + ".jpg";
		}

		/// <summary>
		/// Builds the Facebook add-to-cart payload. Any exception, such as a missing currency,
		/// produces an empty dictionary, which the caller still sends.
		/// </summary>
		private IReadOnlyDictionary<string, object> GetFacebookAddToCartEventData(BagItem item)
		{
			try
			{
				// A single-element array, serialised below as JSON such as
				// [{"id":…,"quantity":2}].
				var enumerable = new[]
				{
					new
					{
						id = item.ItemNumber.NormalizeItemNumber(),
						quantity = item.Quantity
					}
				};
				// The event type depends on whether the session is international.
				string value = ((_clientSession.AppConfig?.IsInternational ?? false) ? "INT_AddToCart" : "UK_AddToCart");
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("page_type", "Product_Page");
				dictionary.Add("fb_content_type", "product_group");
				dictionary.Add("_valueToSum", item.Price);
				dictionary.Add("fb_currency", _clientSession.ContentConfig.Currency.Code);
				dictionary.Add("type", value);
				dictionary.Add("fb_content", JsonConvert.SerializeObject(enumerable));
				return dictionary;
			}
			catch (Exception)
			{
				return new Dictionary<string, object>();
			}
		}

		private void TrackBloomreachCartEvent(MobileShoppingBagItem item)
		{
			// Bloomreach cart pixel. ProductID is the dash-stripped number, and the SKU is that
			// number followed by the option. A null item yields empty or partial values rather
			// than an exception.
			PixelTrackData pixelTrackData = new PixelTrackData(PixelTrackType.PixelTrackCart, direct: false, null, null)
			{
				EventType = "click-add",
				GroupType = "cart",
				ProductID = (_itemCodeFormatProvider.RemoveDashesInItemCode(item?.ItemNumber) ?? string.Empty),
				ProductSKU = _itemCodeFormatProvider.RemoveDashesInItemCode(item?.ItemNumber) + item?.OptionNo,
				ProductName = (item?.Description ?? string.Empty)
			};
			_analyticsService.PixelSearchTrack(pixelTrackData);
		}

		/// <summary>
		/// Starts the bag-change timer. It is stopped by a later successful update or removal, or
		/// when an AddedToBag message arrives.
		/// </summary>
		private void StartTimerAction()
		{
			_loggingProvider.StartTimerAction("Timer.ShoppingBag.BagChanged.FireToMessage");
		}

		private void StopTimerAction()
		{
			_loggingProvider.StopTimerAction("Timer.ShoppingBag.BagChanged.FireToMessage");
		}

		/// <summary>
		/// Every AddedToBag message stops the timer, whether it reports success or failure.
		/// </summary>
		private void AddedItemToBagMessageReceived(AddedToBagMessage message)
		{
			StopTimerAction();
		}

		/// <summary>
		/// Sends a remove-from-cart event for the line with this ItemID, as found in BagItems at
		/// the time of the call. No match sends empty or null values.
		/// </summary>
		private void SendFirebaseEvent(int lineItemId)
		{
			IShoppingBagItemViewModel shoppingBagItemViewModel = BagItems.FirstOrDefault((IShoppingBagItemViewModel bi) => bi.BagItem.ItemID == lineItemId);
			MobileShoppingBagItem mobileShoppingBagItem = shoppingBagItemViewModel?.BagItem;
			bool isMarkdownItem = false;
			if (double.TryParse(mobileShoppingBagItem?.Price, out var price) && double.TryParse(mobileShoppingBagItem?.OriginalPrice, out var originalPrice))
			{
				isMarkdownItem = originalPrice > price;
			}
			Dictionary<object, object> analyticsData = new Dictionary<object, object>
			{
				{
					_firebaseStrings.Value,
					mobileShoppingBagItem?.Price
				},
				{
					_firebaseStrings.OriginalPrice,
					mobileShoppingBagItem?.OriginalPrice
				},
				{
					_firebaseStrings.MarkdownItem,
					isMarkdownItem
				},
				{
					_firebaseStrings.Currency,
					_clientSession.ContentConfig?.Currency?.Code ?? ""
				},
				{
					_firebaseStrings.ItemBrand,
					mobileShoppingBagItem?.ItemBrand ?? ""
				},
				{
					_firebaseStrings.ItemId,
					mobileShoppingBagItem?.ItemNumber ?? ""
				},
				{
					_firebaseStrings.ItemName,
					mobileShoppingBagItem?.Description ?? ""
				},
				{
					_firebaseStrings.Quantity,
					mobileShoppingBagItem?.Quantity
				},
				{
					_firebaseStrings.ItemCategory,
					mobileShoppingBagItem?.ItemCategory
				},
				{
					_firebaseStrings.ItemVariant,
					mobileShoppingBagItem?.OptionNo ?? ""
				},
				{
					"item_sale_event",
					_adminService.SaleEventBrandingName
				},
				{
					_firebaseStrings.MarkdownType,
					mobileShoppingBagItem?.MarkdownType ?? MarkdownType.None
				}
			};
			_analyticsService.SendEventToFirebase(_firebaseStrings.RemoveFromCart, "Remove From Cart", shoppingBagItemViewModel, analyticsData);
		}

		/// <summary>
		/// Stored so the view, through the property's change notification, can act on the link.
		/// </summary>
		private void AddItemFromUrlToBagMessageReceived(AddItemFromUrlToBagMessage message)
		{
			ItemFromUrl = message;
		}

		/// <summary>
		/// Reports a failed reservation to listeners with its reason and no items. The success
		/// report below carries an empty message.
		/// </summary>
		private void CollectInStoreItemAddFailureProcess(string message)
		{
			_messengerHub.PublishAsync(new CollectInStoreItemAddedToBagMessage(false, Array.Empty<BagItem>(), message));
		}

		private void CollectInStoreItemAddSuccessProcess()
		{
			_messengerHub.PublishAsync(new CollectInStoreItemAddedToBagMessage(true, Array.Empty<BagItem>(), ""));
		}
	}
}
