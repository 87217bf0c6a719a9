/*
 * Shows a department's secondary navigation as an expandable list and turns taps on it into
 * category, storefront or personalised-category navigation, each with an analytics event. The view
 * model's SecondaryNavigationItems drives the screen. When those items change, or the device
 * configuration changes, a new adapter is built with a column count taken from screen width, bound
 * to the list, and its groups are expanded or collapsed to match the view model. Group taps go
 * through ListView_OnGroupClick. Child taps go through ListView_OnChildClick in a single-column
 * layout and through the adapter's NavigationDetailsColumnsChildClicked event when there are more
 * columns. Links classed as FlowersExternalLink are fetched over HTTP first, so the final URL can
 * be mapped to a category before dispatch.
 */
using Microsoft.Extensions.DependencyInjection;
using Android.Views;
using TelmeZo.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using TinyMessenger;
using Android.OS;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers.Interfaces;
using TelmeZo.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using Next.Droid.Platform.Controls;
using Android.Widget;
using Android.Content.Res;
using AlmeTix.Shared.Services.NavigationUrlParser;
using System.Threading.Tasks;
using System.Net.Http;
using AlmeTix.Shared.Infrastructure;
using TelmeZo.Models;
using Android.Text;
using Android.Text.Style;
using Next.Droid.Adapters.NewMenuLayout;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments.Common
{
    /// <summary>
    /// Implements IStorefrontListener so that each adapter it creates can hand storefront taps back
    /// through StorefrontTapped.
    /// </summary>
    public class NavigationDetailsFragment : BaseViewModelFragment<NavigationDetailsViewModel>, IStorefrontListener
    {
        private ExpandableListView listView;
        private NavigationDetailsAdapter adapter;
        private readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private IExponeaTrackingService _exponeaTrackingService = Ioc.Default.GetRequiredService<IExponeaTrackingService>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IPixelDipConverterProvider pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        /// <summary>
        /// These three services are resolved in OnCreateView, not at construction, so they are null
        /// until the view exists; every handler that uses them runs after that point.
        /// </summary>
        private ITinyMessengerHub _messageHubPublisherService;
        private INavigationUrlParserService _navigationUrlParserService;
        private ICmsUrlProvider _cmsUrlProvider;
        /// <summary>
        /// Stays null when the SecondaryPersonalisedNavigation feature is off;
        /// SetupPersonalisedCategories checks for this and does nothing.
        /// </summary>
        private Adapters.NewMenuLayout.PersonalisedCategoriesViewHolder _personalisedViewHolder;

        private const int maxColumnWidthPixels = 414;

        public NavigationDetailsFragment()
        {
        }

        protected override int LayoutResource => Resource.Layout.GenericCatalogueList;

        public NextLoadingSpinnerViewGrey NavigationDetailsLoadingSpinnerView
        {
            get; set;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _messageHubPublisherService = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
            _navigationUrlParserService = Ioc.Default.GetRequiredService<INavigationUrlParserService>();
            _cmsUrlProvider = Ioc.Default.GetRequiredService<ICmsUrlProvider>();

            listView = view.FindViewById<ExpandableListView>(Resource.Id.NavigationDetailsContentList);

            // Needs listView to be found first, because it adds the personalised header to that
            // list.
            CreatePersonalisedCategoryView(inflater, container);
            
            listView.SetGroupIndicator(null);
            listView.SetHeaderDividersEnabled(false);

            NavigationDetailsLoadingSpinnerView = view.FindViewById<NextLoadingSpinnerViewGrey>(Resource.Id.NavigationDetailsLoadingSpinnerView);
            NavigationDetailsLoadingSpinnerView.Visibility = ViewStates.Visible;

            // Appends a blank 55 dp footer, so there is that much empty space after the last row.
            AbsListView.LayoutParams footerLayoutParams = new AbsListView.LayoutParams(ViewGroup.LayoutParams.MatchParent, pixelDipConverter.GetPixelFromDips(55));
            RelativeLayout paddingView = new RelativeLayout(Context);
            paddingView.LayoutParameters = footerLayoutParams;
            listView.AddFooterView(paddingView);

            HidePrimaryNavigation = false;

            // Builds the list straight away when items already exist, rather than waiting for a
            // change notification.
            if (ViewModel?.SecondaryNavigationItems != null)
            {
                ViewModel_OnSecondaryNavigationItemsChanged();
            }

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Every subscription made here is undone in OnStop, so a stop and restart does not
            // attach the handlers twice.
            ViewModel.WatchProperty(nameof(ViewModel.SecondaryNavigationItems), ViewModel_OnSecondaryNavigationItemsChanged);

            listView.GroupExpand += ListView_OnGroupExpand;
            listView.GroupCollapse += ListView_OnGroupCollapse;
            listView.GroupClick += ListView_OnGroupClick;
            listView.ChildClick += ListView_OnChildClick;
            listView.Scroll += ListView_OnScroll;

            if (adapter != null)
            {
                // Removing the handler before adding it keeps one subscription, even if
                // CreateNewAdapter already subscribed it for a multi-column layout.
                adapter.NavigationDetailsColumnsChildClicked -= Adapter_OnChildClick;
                adapter.NavigationDetailsColumnsChildClicked += Adapter_OnChildClick;
            }
        }

        public override void OnStop()
        {
            base.OnStop();

            ViewModel.UnwatchProperty(nameof(ViewModel.SecondaryNavigationItems), ViewModel_OnSecondaryNavigationItemsChanged);

            listView.GroupExpand -= ListView_OnGroupExpand;
            listView.GroupCollapse -= ListView_OnGroupCollapse;
            listView.GroupClick -= ListView_OnGroupClick;
            listView.ChildClick -= ListView_OnChildClick;
            listView.Scroll -= ListView_OnScroll;

            if (adapter != null)
            {
                adapter.NavigationDetailsColumnsChildClicked -= Adapter_OnChildClick;
                // Disposes the adapter's accessibility token along with detaching its click event
                // when the fragment stops.
                adapter.AccessibilityToken?.Dispose();
            }
        }

        /// <summary>
        /// Column count and orientation are fixed into the adapter when it is built, which is why a
        /// configuration change needs a new adapter and not just a refresh.
        /// </summary>
        protected void CreateNewAdapter()
        {
            bool isLandscape = IsLandscapeOrientation();
            int numberLists = NumberOfNavigationColumns();

            if (adapter != null)
            {
                // Detaches the old adapter first, so a replaced adapter can no longer raise clicks
                // into this fragment.
                adapter.NavigationDetailsColumnsChildClicked -= Adapter_OnChildClick;
            }

            adapter = new NavigationDetailsAdapter(Activity, ViewModel, numberLists, isLandscape);
            adapter.StorefrontListener = this;

            // Only multi-column layouts take child clicks from the adapter event; a single column
            // relies on ListView_OnChildClick, which checks the same column count.
            if (numberLists > 1)
            {
                adapter.NavigationDetailsColumnsChildClicked += Adapter_OnChildClick;
            }
        }

        /// <summary>
        /// If no adapter exists, nothing is bound and the loading spinner stays visible.
        /// </summary>
        protected void SetUpAdapter()
        {
            if (adapter != null)
            {
                listView?.SetAdapter(adapter);
                adapter?.NotifyDataSetInvalidated();
                // Restores the expanded groups only after the adapter is bound, since expanding
                // and collapsing act on the list's current groups.
                ExpandSecondaryNavigationItems();
                ResetScrollPosition();

                NavigationDetailsLoadingSpinnerView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Refreshes the personalised header after the list is rebuilt, so both show the same
        /// department's data.
        /// </summary>
        protected void ViewModel_OnSecondaryNavigationItemsChanged()
        {
            CreateNewAdapter();
            SetUpAdapter();
            SetupPersonalisedCategories();
        }

        /// <summary>
        /// Picks the action by the runtime type of the tapped item. A New In collection link
        /// publishes its own category message. A storefront text link opens the storefront. A
        /// category link dispatches its API URL. Any other group lets the list expand or collapse
        /// it.
        /// </summary>
        protected void ListView_OnGroupClick(object sender, ExpandableListView.GroupClickEventArgs e)
        {
            SecondaryNavigationItem secondaryNavigationItem = ViewModel.SecondaryNavigationItems.ElementAtOrDefault(e.GroupPosition);

            if (secondaryNavigationItem is SecondaryNavigationCollectionLink navigationCollectionLink)
            {
                if (navigationCollectionLink.IsNewIn)
                {
                    // The API URL is the catalogue service's BaseAddress with NewInLink appended
                    // directly, with no separator added between them.
                    MessageHub.Current.PublishAsync(new CategorySelectedMessage($"{ClientSession.Current.catalogueService.BaseAddress}{ViewModel.Department.NavHeaderInfo.NewInLink}", ViewModel.Department.NavHeaderInfo.NewInLink, ViewModel.Department, SearchType.Category));

                    var navigationResult = new Dictionary<object, object>()
                    {
                        { "nav_cat_open", ViewModel.Department?.Name ?? string.Empty},
                        { "nav_sub_cat_open", secondaryNavigationItem?.Text?.ToLower() ?? string.Empty}
                    };

                    _analytics.SendEventToFirebase("header", navigationResult);
                    
                    // Returns early so the shared analytics event at the end of the method is not
                    // sent a second time.
                    return;
                }

                // A collection link that is neither New In nor a storefront does nothing and
                // reaches the return below without sending any analytics.
                if (secondaryNavigationItem is SecondaryNavigationCollectionTextLink secondaryNavigationItemStorefront && secondaryNavigationItemStorefront.IsStorefront)
                {
                    NavigateIfStorefrontLink(secondaryNavigationItemStorefront.Url);
                    var navAction = string.Empty;

                    // Groups at positions 0 and 1 are reported as "Category Top" and later groups
                    // as "Category Image". The event is lowercased with a prefix, for example
                    // "ebook category top".
                    if (e.GroupPosition <= 1)
                    {
                        navAction = "Category Top";
                    }
                    else
                    {
                        navAction = "Category Image";
                    }

                    var navigationCarousel = new Dictionary<object, object>()
                    {
                        { "nav_cat_open", ViewModel.Department?.Name ?? string.Empty},
                        { "nav_sub_cat_open", "ebook " + (navAction?.ToLower() ?? string.Empty)}
                    };

                    _analytics.SendEventToFirebase("header", navigationCarousel);
                }

                return;
            }

            if (secondaryNavigationItem is SecondaryNavigationCategoryLink secondaryNavigationCategoryLink)
            {
                ViewModel.DispatchCategorySelectedMessage(secondaryNavigationCategoryLink.ApiUrl, secondaryNavigationCategoryLink.Url, ViewModel.Department);
            }
            else if (secondaryNavigationItem is SecondaryNavigationIndependentCategoryLink secondaryNavigationIndependentCategoryLink)
            {
                ViewModel.DispatchCategorySelectedMessage(secondaryNavigationIndependentCategoryLink.ApiUrl, secondaryNavigationIndependentCategoryLink.Url, ViewModel.Department);
            }
            else
            {
                // Records the header text on the adapter and leaves Handled false, so the
                // ExpandableListView does its default expand or collapse for this group.
                adapter.HeaderClickPositionString = adapter.GetGroupString(e.GroupPosition);
                e.Handled = false;
            }            

            // Sent for category links and for plain groups alike; collection links never get this
            // far.
            var navigationResult2 = new Dictionary<object, object>()
            {
                { "nav_cat_open", ViewModel.Department?.Name ?? string.Empty},
                { "nav_sub_cat_open", secondaryNavigationItem?.Text?.ToLower() ?? string.Empty}
            };

            _analytics.SendEventToFirebase("header", navigationResult2);
        }

        protected void ListView_OnChildClick(object sender, ExpandableListView.ChildClickEventArgs e)
        {
            // Multi-column layouts route child taps through Adapter_OnChildClick instead, so
            // acting here as well would dispatch twice.
            if (NumberOfNavigationColumns() <= 1)
            {
                if (ViewModel.SecondaryNavigationItems.ElementAtOrDefault(e.GroupPosition) is SecondaryNavigationCategoryLinkGroup secondaryNavigationCategoryLinkGroup)
                {
                    // ElementAtOrDefault yields null for an index out of range, so urlPath can be
                    // null and is passed on as null.
                    var urlPath = secondaryNavigationCategoryLinkGroup.Links.ElementAtOrDefault(e.ChildPosition)?.Url;
                    // Flowers urls are hosted from another website but we want to keep them seamless for users so nothing "falls out" and serves a price
                    if (_navigationUrlParserService.GetNavigationUrlType(urlPath) == NavigationUrlType.FlowersExternalLink)
                    {
                        // Dispatch waits for the network lookup in a continuation and sends
                        // whatever string it resolves, with a null second argument. The early
                        // return skips the normal dispatch below.
                        ResolveFlowersExternalLinkAsync(urlPath).ContinueWith(res => ViewModel.DispatchCategorySelectedMessage(res.Result, null, ViewModel.Department));
                        return;
                    }

                    ViewModel.DispatchCategorySelectedMessage(secondaryNavigationCategoryLinkGroup.Links.ElementAtOrDefault(e.ChildPosition)?.ApiUrl, urlPath, ViewModel.Department);
                }
            }
        }

        /// <summary>
        /// positions holds the group index first and the child index second. For example, {2, 3}
        /// selects link 3 of group 2. An empty list makes both indices 0 through the OrDefault
        /// calls.
        /// </summary>
        protected void Adapter_OnChildClick(object sender, List<int> positions)
        {
            if (ViewModel.SecondaryNavigationItems == null)
            {
                return;
            }
            else
            {
                SecondaryNavigationCategoryLinkGroup secondaryNavigationCategoryLinkGroup = ViewModel.SecondaryNavigationItems.ElementAtOrDefault(positions.FirstOrDefault()) as SecondaryNavigationCategoryLinkGroup;

                var childItem = string.Empty;
            
                if (secondaryNavigationCategoryLinkGroup != null)
                {
                    var childLink = secondaryNavigationCategoryLinkGroup.Links?.ElementAtOrDefault(positions.ElementAtOrDefault(1));
                    childItem = childLink?.Text ?? string.Empty;

                    // The Url null check guards the resolve call. A null or non-Flowers URL falls
                    // through to a direct dispatch with the link's ApiUrl.
                    if (_navigationUrlParserService.GetNavigationUrlType(childLink?.Url) == NavigationUrlType.FlowersExternalLink && childLink?.Url != null)
                    {
                        ResolveFlowersExternalLinkAsync(childLink.Url).ContinueWith(res => ViewModel.DispatchCategorySelectedMessage(res.Result, null, ViewModel.Department));
                    }
                    else
                    {
                        ViewModel.DispatchCategorySelectedMessage(childLink?.ApiUrl, childLink?.Url, ViewModel.Department);
                    }
                }
                else
                {
                    var groupCollectionTextLinkView = sender as TextViewWithCustomFontChild;
                    // When the item is not a link group, the sender's ChildPosition chooses the
                    // item. If the sender is not a TextViewWithCustomFontChild, index 1 is used.
                    var groupPositonIndex = 1;
                
                    if (groupCollectionTextLinkView != null)
                    {
                        groupPositonIndex = groupCollectionTextLinkView.ChildPosition;
                    }
            
                    var secondaryNavigationItem = ViewModel.SecondaryNavigationItems.ElementAtOrDefault(groupPositonIndex);
                    var childSecondaryNavigationCategoryLink = secondaryNavigationItem as SecondaryNavigationCategoryLink;
                
                    if (childSecondaryNavigationCategoryLink != null)
                    {
                        // Only a SecondaryNavigationCategoryLink is dispatched on this branch, and
                        // only by its ApiUrl.
                        ViewModel.DispatchCategorySelectedMessage(childSecondaryNavigationCategoryLink.ApiUrl, null, ViewModel.Department);
                    }
                }

                // Sent on every path past the null check, even when nothing was dispatched. The
                // group text and child text are empty when the item was not a link group.
                var navigationTextLink = new Dictionary<object, object>()
                {
                    { "nav_cat_open", ViewModel.Department?.Name ?? string.Empty},
                    { "nav_sub_cat_open", secondaryNavigationCategoryLinkGroup?.Text ?? string.Empty},
                    { "nav_product_link", childItem ?? string.Empty}
                };
                
                _analytics.SendEventToFirebase("header", navigationTextLink);
                _exponeaTrackingService.TrackViewCategoryEvent(ViewModel.Department?.Name ?? string.Empty, secondaryNavigationCategoryLinkGroup?.Text ?? string.Empty);
            }
        }

        /// <summary>
        /// The expand, collapse and scroll handlers only report state to the view model.
        /// ExpandSecondaryNavigationItems later reads that view model state back through
        /// GetSecondaryNavigationItemsToExpand.
        /// </summary>
        protected void ListView_OnGroupExpand(object sender, ExpandableListView.GroupExpandEventArgs e)
        {
            ViewModel.SecondaryNavigationItemExpanded(e.GroupPosition);
        }

        protected void ListView_OnGroupCollapse(object sender, ExpandableListView.GroupCollapseEventArgs e)
        {
            ViewModel.SecondaryNavigationItemCollapsed(e.GroupPosition);
        }

        protected void ListView_OnScroll(object sender, AbsListView.ScrollEventArgs e)
        {
            ViewModel.UpdateFirstVisibleMenuItemIndex(e.FirstVisibleItem);
        }

        /// <summary>
        /// Syncs in both directions: listed groups are expanded and all other groups are collapsed.
        /// Groups already in the right state are left alone, so a rebuild does not toggle them
        /// needlessly.
        /// </summary>
        protected void ExpandSecondaryNavigationItems()
        {
            List<int> itemsToBeExpandedIndices = ViewModel.GetSecondaryNavigationItemsToExpand();
            
            for (int i = 0; i < adapter.GroupCount; i++)
            {
                if (itemsToBeExpandedIndices.Contains(i) && !listView.IsGroupExpanded(i))
                {
                    listView.ExpandGroup(i);
                }
                else if (!itemsToBeExpandedIndices.Contains(i) && listView.IsGroupExpanded(i))
                {
                    listView.CollapseGroup(i);
                }
            }
        }

        protected void ResetScrollPosition()
        {
            if (listView != null)
            {
                listView.ScrollTo(0,0);
            }
        }

        protected int NumberOfNavigationColumns()
        {
            // Screen width is converted to dips, so the breakpoints do not depend on pixel
            // density.
            int screenWidthDips = pixelDipConverter.GetDipsFromPixel(Context.Resources.DisplayMetrics.WidthPixels);
            int numberOfColumns = 1;

            // Widths over 360 dp give two columns, and over 480 dp give three. For example, 411 dp
            // gives 2 and 600 dp gives 3. Exactly 360 dp stays at 1, because both tests are
            // strict.
            if (screenWidthDips > 360)
            {
                numberOfColumns = 2;
            }

            if (screenWidthDips > 480)
            {
                numberOfColumns = 3;
            }

            return numberOfColumns;
        }

        protected bool IsLandscapeOrientation()
        {
            // Compares raw pixel width and height, so a square display counts as portrait.
            return Context.Resources.DisplayMetrics.WidthPixels > Context.Resources.DisplayMetrics.HeightPixels;
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // The personalised header is not refreshed here; only the list adapter is rebuilt for
            // the new width and orientation.
            CreateNewAdapter();
            SetUpAdapter();
        }

        /// <summary>
        /// Called by the adapter through StorefrontListener and passed straight to the view model.
        /// </summary>
        public void StorefrontTapped(System.Drawing.Point point, System.Drawing.Rectangle rect)
        {
            ViewModel.StorefrontTapped(point, rect);
        }

        private void NavigateIfStorefrontLink(string url)
        {
            // Only URLs classed as CMSStorefront publish anything; the URL itself becomes the
            // message's PageId.
            if (_navigationUrlParserService.GetNavigationUrlType(url) == NavigationUrlType.CMSStorefront)
            {
                var selectedStorefrontMessage = new CMSStorefrontSelectedMessage { PageId = url };
                _analytics.SendEventToFirebase("menu", "category storefront", url);
                _messageHubPublisherService.PublishMessage(selectedStorefrontMessage);
            }
        }

        private async Task<string> ResolveFlowersExternalLinkAsync(string externalLinkUrl)
        {
            // Any exception from the request stays inside the returned task; callers continue on
            // that task and read its Result.
            var httpResponseMessage = await new HttpClient().GetAsync(externalLinkUrl);
            if ((int)httpResponseMessage.StatusCode == 200)
            {
                // Uses the URI of the request that produced the response, which reflects any
                // redirects the handler followed. Every "/category" is replaced, and the query
                // string is cut off below. For example, "/shop/category/roses?src=menu" becomes
                // "/shop_category/roses".
                var urlStorefront = httpResponseMessage.RequestMessage.RequestUri?.ToString()?.Replace("/category", "_category");
                if (!string.IsNullOrEmpty(urlStorefront) && urlStorefront.Contains("?"))
                {
                    urlStorefront = urlStorefront.Split("?")[0];
                }
                return _cmsUrlProvider.GetCMSCategoryUrl(urlStorefront, SearchType.Category);
            }
            // Any status other than 200 yields an empty string in place of a category URL.
            return string.Empty;
        }

        private void CreatePersonalisedCategoryView(LayoutInflater inflater, ViewGroup container)
        {
            // The header view is added only when the feature is active. Otherwise
            // _personalisedViewHolder stays null and the later personalised setup is skipped.
            if (_featureService.IsFeatureActive("SecondaryPersonalisedNavigation"))
            {
                View view = inflater.Inflate(Resource.Layout.NavigationElementCategories, container, false);
                _personalisedViewHolder = new PersonalisedCategoriesViewHolder(view, Context, PersonalisedCategory_OnClick);
                listView.AddHeaderView(view);
            }
        }

        private void PersonalisedCategory_OnClick(int index)
        {            
            // index points into ViewModel.PersonalisedCategories; that entry's Title is logged
            // before navigation is handed to the view model.
            var navigationResult = new Dictionary<object, object>()
            {
                { "nav_cat_open", ViewModel.Department?.Name ?? string.Empty},
                { "nav_sub_cat_open", "Personalised"},
                { "nav_product_link", ViewModel.PersonalisedCategories[index].Title}
            };

            _analytics.SendEventToFirebase("header", navigationResult);
            ViewModel.NavigateToPersonalisedCategory(index);
        }

        public void SetupPersonalisedCategories()
        {
            if (_personalisedViewHolder == null)
            {
                return;
            }

            // Visibility is switched on the inner PersonalisedNavElements layout, so the header
            // view stays attached to the list even when there are no categories.
            LinearLayout _personalisedInfoLayout = _personalisedViewHolder.ItemView.FindViewById<LinearLayout>(Resource.Id.PersonalisedNavElements);

            if (ViewModel.HasPersonalisedCategories())
            {
                _personalisedViewHolder.Update(ViewModel.PersonalisedCategories);
                _personalisedInfoLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                _personalisedInfoLayout.Visibility = ViewStates.Gone;
            }
        }
    }
}
