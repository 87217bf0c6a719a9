/*
 * Loads the store's navigation tree and serves departments from it, caching the result until the
 * next fetch. Each fetch clears every cached field, gets the primary navigation, can regroup its
 * categories under headers, and, during an active sale event, maps the sale-event navigation into
 * an extra department placed in the list. The department lookups read the cached list and fetch
 * only when it is empty, waiting on a fetch already running instead of starting another. Landing
 * pages are fetched lazily and kept on the Department objects. After each load and each
 * personalised lookup, the personalised-content rules are scanned and problems are logged.
 */
using TelmeZo.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.SaleEvent.Admin;
using AlmeTix.Shared.SaleEvent.Navigation;
using Navigation = AlmeTix.Shared.Models.Navigation;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Models
{
    public class AsyncDepartmentDataProvider : IAsyncDepartmentDataProvider
    {
        /// <summary>
        /// Dependencies are held lazily and none is resolved in the constructor, so each service is
        /// created on its first use through Value.
        /// </summary>
        private readonly Lazy<ICatalogueService> _catalogueService;
        private readonly Lazy<IAppValueProvider> _valueProvider;
        private readonly Lazy<INavigationService> _navigationService;
        private readonly Lazy<INavigationMappingService> _navigationMappingService;
        private readonly Lazy<IFeatureService> _featureService;
        private readonly Lazy<ILoggingProvider> _loggingProvider;
        private readonly Lazy<IAdminService> _adminService;
        private readonly Lazy<IClientSession> _clientSession;

        private Navigation _navigation;
        private List<Department> _departments;
        private List<Department> _saleEventDepartments;
        private IReadOnlyDictionary<string, IReadOnlyList<KeyValuePair<string, IEnumerable<PersonalisedContentLink>>>> _personalisedCache;
        /// <summary>
        /// Latest fetch started by GetNavigationAsync, kept so that readers arriving mid-fetch can
        /// await it instead of seeing the cleared lists.
        /// </summary>
        private Task<Navigation> _getNavigationAsyncTask;

        public AsyncDepartmentDataProvider(
            Lazy<ICatalogueService> catalogueService,
            Lazy<IAppValueProvider> valueProvider,
            Lazy<INavigationService> navigationService,
            Lazy<INavigationMappingService> navigationMappingService,
            Lazy<IFeatureService> featureService,
            Lazy<IClientSession> clientSession,
            Lazy<ILoggingProvider> loggingProvider,
            Lazy<IAdminService> adminService)
        {
            _catalogueService = catalogueService;
            _valueProvider = valueProvider;
            _navigationService = navigationService;
            _navigationMappingService = navigationMappingService;
            _featureService = featureService;
            _loggingProvider = loggingProvider;
            _adminService = adminService;
            _clientSession = clientSession;
        }

        /// <summary>
        /// Every call starts a new fetch, even if one is running, and the field always ends up
        /// holding the newest task; the fetch clears the cached lists first, so other readers see
        /// null until it finishes.
        /// </summary>
        public async Task<Navigation> GetNavigationAsync()
        {
            _getNavigationAsyncTask = GetNavigationAsyncInternal();
            return await _getNavigationAsyncTask;
        }

        /// <summary>
        /// Returns the cached list, or the list from a fetch; if the primary navigation comes back
        /// null, _departments stays null and the next call fetches again.
        /// </summary>
        public async Task<IReadOnlyList<Department>> GetDepartmentsAsync()
        {
            // if fetching navigation is in progress, wait for it to complete
            if (_getNavigationAsyncTask != null && !_getNavigationAsyncTask.IsCompleted)
            {
                // Waiting here avoids returning a null or partly built list while the fetch is
                // still running. The awaited fetch's own list is returned (here and below): a fetch
                // started since (a sale event status change refetches) clears the field until it ends.
                return (await _getNavigationAsyncTask)?.Departments;
            }
            else if (_departments == null)
            {
                return (await GetNavigationAsync())?.Departments;
            }

            return _departments;
        }

        /// <summary>
        /// This and GetSeasonsDepartment are synchronous and never fetch: they return null before
        /// the first load or while a refetch has cleared the list.
        /// </summary>
        public Department GetSaleEventDepartment()
        {
            return _departments?.Find(d => d?.IsSaleEventDepartment ?? false);
        }

        /// <summary>
        /// Matches the department whose code is "ss", ignoring case; a department with a null code
        /// never matches.
        /// </summary>
        public Department GetSeasonsDepartment()
        {
            return _departments?.Find(d => d?.DepartmentCode?.Equals("ss", StringComparison.OrdinalIgnoreCase) ?? false);
        }

        /// <summary>
        /// Loads departments when none are cached, which also covers a running fetch because that
        /// fetch has cleared the list; URLs are compared ignoring case.
        /// </summary>
        public async Task<Department> GetDepartmentAsync(string departmentUrl)
        {
            if (_departments == null)
            {
                await GetDepartmentsAsync();
            }

            // In sale-event mode every URL except "/event" is searched only among the sale-event
            // departments, returning null when that list is null; "/event" falls through to the
            // main list.
            if (_clientSession.Value.IsSaleEventMode && !"/event".Equals(departmentUrl, StringComparison.OrdinalIgnoreCase))
            {
                return _saleEventDepartments?.FirstOrDefault(x => x.Url?.Equals(departmentUrl, StringComparison.OrdinalIgnoreCase) ?? false);
            }

            return _departments?.FirstOrDefault(x => x.Url?.Equals(departmentUrl, StringComparison.OrdinalIgnoreCase) ?? false);
        }

        /// <summary>
        /// Called at the start of each fetch; until the fetch stores new values, the lookups in
        /// this class see null.
        /// </summary>
        private void ClearNavigation()
        {
            _departments = null;
            _navigation = null;
            _saleEventDepartments = null;
            _personalisedCache = null;
        }

        private async Task<Navigation> GetNavigationAsyncInternal()
        {
            ClearNavigation();

            var primaryNavResponseTask = _catalogueService.Value.GetPrimaryNavigationAsync();
            // Starts as an already completed task with a null result, so the later await works
            // whether or not a sale-event fetch was started.
            Task<NavigationData> saleEventPrimaryNavResponseTask = Task.FromResult<NavigationData>(null);

            // The primary navigation is awaited before the sale-event status check begins, so the
            // two requests run one after the other.
            var primaryNavResponse = await primaryNavResponseTask;

            if (!_featureService.Value.IsFeatureActive("EpmCatalogueNavigation"))
            {
                // Regroups the categories in place; the returned reference is the same object, so
                // it is not needed.
                RollUpNavigationCategories(primaryNavResponse);
            }

            if (_featureService.Value.IsFeatureActive("SaleEventService"))
            {
                // The status is refreshed on every navigation fetch, before IsSaleEventActive and
                // the slot status are read.
                await _adminService.Value.CheckSaleEventStatusAsync();

                if (_adminService.Value.IsSaleEventActive)
                {
                    if (_featureService.Value.IsFeatureActive("VipPreview"))
                    {
                        // With the preview feature on, sale-event navigation is fetched only
                        // during the preview slot (VIP and PremierYellow customers).
                        if (_adminService.Value.CurrentSaleEventSlotStatus == SaleEventSlotStatus.ActivePreviewSlot)
                        {
                            saleEventPrimaryNavResponseTask = _navigationService.Value.GetNavigationAsync();
                        }
                    }
                    else
                    {
                        saleEventPrimaryNavResponseTask = _navigationService.Value.GetNavigationAsync();
                    }
                }
            }

            var saleEventPrimaryNavResponse = await saleEventPrimaryNavResponseTask;

            // A null primary response leaves every cached field null and the method returns null,
            // even if sale-event navigation was fetched.
            if (primaryNavResponse != null)
            {
                _navigation = primaryNavResponse;

                if (saleEventPrimaryNavResponse?.Menus?.Count > 0)
                {
                    // The mapped result is itself a department to place in the list, and it
                    // carries the sale-event department list that GetDepartmentAsync searches;
                    // that list is stored even when the department is not placed.
                    var saleEventDepartment = _navigationMappingService.Value.MapNavigationResponse(saleEventPrimaryNavResponse);
                    _saleEventDepartments = saleEventDepartment.SaleEventDepartments;

                    // With a list of 5: "2" inserts at index 2, while "9" or "last" appends. "-1"
                    // or other text such as "top" adds nothing, because a failed parse leaves pos
                    // at 0 and 0 is not at least 5. With an empty list any unparsable value
                    // appends, since 0 >= 0.
                    if (int.TryParse(saleEventDepartment.DepartmentPosition, out int pos) && pos < _navigation.Departments.Count && pos >= 0)
                    {
                        _navigation.Departments.Insert(pos, saleEventDepartment);
                    }
                    else if (saleEventDepartment.DepartmentPosition.Equals("last", StringComparison.OrdinalIgnoreCase) || pos >= _navigation.Departments.Count)
                    {
                        _navigation.Departments.Add(saleEventDepartment);
                    }
                }

                // _departments is the same list instance as _navigation.Departments, so a change
                // made through either one shows in both.
                _departments = _navigation.Departments;

                // Runs after the sale-event department has been placed, so its personalised rules
                // are checked too.
                SendTrackContentIssue();

                if (_departments != null && _valueProvider.Value.FormatNavigationImageUrls)
                {
                    foreach (var department in _departments)
                    {
                        if (department != null)
                        {
                            // Collapses a doubled path segment, so ".../nxtcms/nxtcms/a.png"
                            // becomes ".../nxtcms/a.png"; the department objects are changed in
                            // place and null URLs stay null.
                            department.BaseDepartmentImageUrl = department.BaseDepartmentImageUrl?.Replace("nxtcms/nxtcms", "nxtcms");
                            department.CircularIcon           = department.CircularIcon?.Replace("nxtcms/nxtcms", "nxtcms");
                            department.DepartmentImage        = department.DepartmentImage?.Replace("nxtcms/nxtcms", "nxtcms");
                            department.MenuNormalImage        = department.MenuNormalImage?.Replace("nxtcms/nxtcms", "nxtcms");
                            department.MenuSelectedImage      = department.MenuSelectedImage?.Replace("nxtcms/nxtcms", "nxtcms");
                        }
                    }
                }
            }

            return _navigation;
        }

        /// <summary>
        /// Rebuilds each department's categories as a two-level list: each "Header" owns the "Link"
        /// entries after it until the next header. A "Link" before any header is skipped.
        /// </summary>
        private static Navigation RollUpNavigationCategories(Navigation navigation)
        {
            var result = new List<Category>();
            var departments = navigation?.Departments;

            if (departments != null)
            {
                foreach (var department in departments.Where(d => d != null))
                {
                    Category currentHeader = null;
                    // Example: [Header A, Link x, Link y, Header B, Link z,
                    // SecondaryIndependentNavbarLink s] becomes [A{x, y}, B{z}, s]; entries of any
                    // other NavType are dropped.
                    foreach (var category in department.Categories)
                    {
                        if (category.NavType == "Header")
                        {
                            currentHeader = category;
                            // Any children the header already had are replaced by the links that
                            // follow it.
                            currentHeader.Categories = new List<Category>();

                            result.Add(currentHeader);
                        }
                        if (category.NavType == "Link" && currentHeader != null)
                        {
                            currentHeader.Categories.Add(category);
                        }
                        if (category.NavType == "SecondaryIndependentNavbarLink")
                        {
                            result.Add(category);
                        }
                    }

                    // A placeholder entry for the mission blocks, always added after the regrouped
                    // categories.
                    if (department.MissionBlocks?.Count > 0)
                    {
                        result.Add(new Category
                        {
                            NavType = "mission_blocks"
                        });
                    }

                    department.Categories = result;
                    // A fresh list for each department keeps departments from sharing one category
                    // list.
                    result = new List<Category>();
                }
            }

            return navigation;
        }

        /// <summary>
        /// Returns null for an unknown URL. The landing page is fetched once per Department object
        /// and kept in its HomePageData; the request uses the URL passed in, not the department's
        /// own Url.
        /// </summary>
        public async Task<Homepage> GetDepartmentLandingPageAsync(string departmentUrl)
        {
            var department = await GetDepartmentAsync(departmentUrl);
            if (department == null)
            {
                return null;
            }

            if (department.HomePageData == null)
            {
                department.HomePageData = await _catalogueService.Value.GetDepartmentLandingPageForDepartmentAsync(departmentUrl);
            }

            return department.HomePageData;
        }

        /// <summary>
        /// department and masIdElements must not be null. Links are added key by key, in the order
        /// the Keys collection yields them: with keys A, B, C and MAS ids [C, B, X], the result
        /// holds B's links, then C's. Duplicate ids count once, and a department with a null code
        /// yields an empty list.
        /// </summary>
        public IReadOnlyList<PersonalisedContentLink> GetPersonalisedCategories(
            Department department, IReadOnlyList<string> masIdElements)
        {
            var contentLinks = new List<PersonalisedContentLink>();
            var masIdElementsSet = masIdElements.ToHashSet();
            
            if (department.DepartmentCode != null)
            {
                if (department.PersonalisedContent?.MasSegmentPersonailsedContenLinks?.Keys?.Count > 0)
                {
                    foreach (var masId in department.PersonalisedContent.MasSegmentPersonailsedContenLinks.Keys)
                    {
                        if (masIdElementsSet.Contains(masId))
                        {
                            contentLinks.AddRange(department.PersonalisedContent
                                .MasSegmentPersonailsedContenLinks[masId]);
                        }
                    }
                }
            }
            
            // Rescans every department, not just the one passed in, so each call can log the same
            // issues again.
            SendTrackContentIssue();

            return contentLinks;
        }

        /// <summary>
        /// Logs one content issue for each department that has personalised content and at least
        /// one problem: an empty department code, a rule with no MAS id, a rule with null content,
        /// or a child link missing a title or target. Only the department's ApiUrl is sent, not the
        /// counts, and a department without personalised content is never logged, even if its code
        /// is empty.
        /// </summary>
        private void SendTrackContentIssue()
        {
            var departments = _navigation?.Departments;
            foreach (var department in (departments ?? Enumerable.Empty<Department>()).Where(d => d != null))
            {
                var noMasIdCount = 0;
                var noTitleCount = 0;
                var noUrltargetCount = 0;
                var nullContentCount = 0;
                var noDepartmentCodeCount = 0;

                if (string.IsNullOrEmpty(department.DepartmentCode))
                {
                    ++noDepartmentCodeCount;
                }

                if (department.PersonalisedContent != null)
                {
                    foreach (var rule in department.PersonalisedContent.Rules)
                    {
                        if (string.IsNullOrEmpty(rule.MasId))
                        {
                            ++noMasIdCount;
                        }

                        if (rule.Content == null)
                        {
                            ++nullContentCount;
                            // A rule with null content has no children to check.
                            continue;
                        }

                        foreach (var content in rule.Content)
                        {
                            var kids = content.Children;

                            // A null Children collection is treated as empty.
                            foreach (var child in kids ?? Enumerable.Empty<PersonalisedContentLink>())
                            {
                                if (string.IsNullOrEmpty(child.Title))
                                {
                                    ++noTitleCount;
                                }

                                if (string.IsNullOrEmpty(child.UrlTarget))
                                {
                                    ++noUrltargetCount;
                                }
                            }
                        }
                    }

                    if (noMasIdCount != 0 || noTitleCount != 0 || noUrltargetCount != 0 || nullContentCount != 0 || noDepartmentCodeCount != 0)
                    {
                        _loggingProvider.Value.TrackContentIssue(
                            "content",
                            "personalised_content_rules_incomplete",
                            new Dictionary<string, string>
                            {
                                ["url"] = department.ApiUrl
                            });
                    }
                }
            }
        }
    }
}
