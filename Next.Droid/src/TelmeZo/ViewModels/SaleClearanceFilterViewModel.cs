using TelmeZo.Infrastructure;
using TelmeZo.Models;
using TelmeZo.Services.Interfaces;
using TelmeZo.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Akavache;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Infrastructure;
using System.Text;

namespace TelmeZo.ViewModels
{
    public class SaleClearanceFilterViewModel : BaseViewModel
    {
        #region Member vars

        private readonly ICatalogueService _catalogueService;

        /// <summary>
        /// The department read from the current API URL.
        /// </summary>
        private string initialDepartment;

        /// <summary>
        /// The category read from the current API URL.
        /// </summary>
        private string initialCategory;

        /// <summary>
        /// The size read from the current API URL.
        /// </summary>
        private string initialSize;

        /// <summary>
        /// The price read from the current API URL.
        /// </summary>
        private string initialPrice;

        private const string allDepartmentsString = "All Departments";
        private const string allCategoriesString = "All Categories";
        private const string allSizesString = "All Sizes";
        private const string allPricesString = "All Prices";

        #endregion Member vars

        #region Public Member vars

        /// <summary>
        /// Flag to show if Store front is loading or not 
        /// </summary>
        public bool StoreFrontLoaded = false;

        /// <summary>
        /// Flag to show if All items should be added to the selectors
        /// </summary>
        public bool AddAllFieldsToSelectors = false;

        /// <summary>
        /// Flag to show if all dept item is added
        /// </summary>
        private bool allDepartmentsAdded = false;

        /// <summary>
        /// Flag to show if all categories item is added
        /// </summary>
        private bool allCategoriesAdded = false;

        /// <summary>
        /// Flag to show if all sizes item is added
        /// </summary>
        private bool allSizesAdded = false;

        /// <summary>
        /// Flag to show if all prices item is added
        /// </summary>
        private bool allPricesAdded = false;

        /// <summary>
        /// The departments for sale or clearance, depending on the SearchType.
        /// </summary>
        private static List<Category> clearanceDepartments;

        /// <summary>
        /// The departments for sale or clearance, depending on the SearchType.
        /// </summary>
        private static List<Category> saleDepartments;

        /// <summary>
        /// The categories pertaining to the department.
        /// </summary>
        private List<SubCategory> categories;

        /// <summary>
        /// The sizes pertaining to the department.
        /// </summary>
        private List<FilterOption> sizes;

        /// <summary>
        /// The price ranges pertaining to the department.
        /// </summary>
        private List<FilterOption> priceRanges;

        /// <summary>
        /// <see cref="Categories"/>bak.
        /// </summary>
        private List<SubCategory> categoriesBak;

        /// <summary>
        /// <see cref="Sizes"/>bak.
        /// </summary>
        private List<FilterOption> sizesBak;

        /// <summary>
        /// <see cref="PriceRanges"/>bak.
        /// </summary>
        private List<FilterOption> priceRangesBak;

        /// <summary>
        /// <see cref="KeywordTerm"/>.
        /// </summary>
        private string keywordTerm;

        /// <summary>
        /// <see cref="SelectedDepartment"/>.
        /// </summary>
        private Category selectedDepartment;

        /// <summary>
        /// <see cref="SelectedCategory"/>.
        /// </summary>
        private SubCategory selectedCategory;

        /// <summary>
        /// <see cref="SelectedSize"/>.
        /// </summary>
        private FilterOption selectedSize;

        /// <summary>
        /// <see cref="SelectedPrice"/>.
        /// </summary>
        private FilterOption selectedPrice;

        /// <summary>
        /// Gets or sets the search summary text.
        /// </summary>
        /// <value>The search summary text.</value>
        private string searchSummaryText;

        /// <summary>
        /// <see cref="KeywordTerm"/> bak.
        /// </summary>
        private string keywordTermBak;

        /// <summary>
        /// <see cref="SelectedDepartment"/> bak.
        /// </summary>
        private Category selectedDepartmentBak;

        /// <summary>
        /// <see cref="SelectedCategory"/>.
        /// </summary>
        private SubCategory selectedCategoryBak;

        /// <summary>
        /// <see cref="SelectedSize"/> bak.
        /// </summary>
        private FilterOption selectedSizeBak;

        /// <summary>
        /// <see cref="SelectedPrice"/> bak.
        /// </summary>
        private FilterOption selectedPriceBak;

        /// <summary>
        /// <see cref="SearchSummaryText"/> bak.
        /// </summary>
        private string searchSummaryTextBak;

        /// <summary>
        /// <see cref="Categories"/> original.
        /// </summary>
        private List<SubCategory> categoriesOriginal;

        /// <summary>
        /// <see cref="Sizes"/> original.
        /// </summary>
        private List<FilterOption> sizesOriginal;

        /// <summary>
        /// <see cref="PriceRanges"/> original.
        /// </summary>
        private List<FilterOption> priceRangesOriginal;

        /// <summary>
        /// <see cref="KeywordTerm"/> original.
        /// </summary>
        private string keywordTermOriginal;

        /// <summary>
        /// <see cref="SelectedDepartment"/> original.
        /// </summary>
        private Category selectedDepartmentOriginal;

        /// <summary>
        /// <see cref="SelectedCategory"/>.
        /// </summary>
        private SubCategory selectedCategoryOriginal;

        /// <summary>
        /// <see cref="SelectedSize"/> original.
        /// </summary>
        private FilterOption selectedSizeOriginal;

        /// <summary>
        /// <see cref="SelectedPrice"/> original.
        /// </summary>
        private FilterOption selectedPriceOriginal;

        /// <summary>
        /// <see cref="SearchSummaryText"/> original.
        /// </summary>
        private string searchSummaryTextOriginal;

        /// <summary>
        /// Gets or sets a value indicating whether the filters have been cleared
        /// </summary>
        /// <value>Whether the filters have been cleared</value>
        private bool filtersCleared;

        private StorefrontContent landscapeStoreFrontContent;

        #endregion Member vars

        #region Public Properties

        public Action<string, bool, SearchType> GetResults
        {
            get; set;
        }

        public Action RedirectToSaleClearanceHome
        {
            get; set;
        }

        public SearchType SearchType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the current API URL.
        /// </summary>
        /// <value>The current Rest API URL.</value>
        public string CurrentApiUrl { get; set; }

        /// <summary>
        /// Gets or sets the search summary text.
        /// </summary>
        /// <value>The search summary text.</value>
        public string SearchSummaryText
        {
            get { return searchSummaryText; }
            set
            {
                RaiseAndUpdate(ref searchSummaryText, value);
            }
        }

        /// <summary>
        /// Flag to determine where we are searching for Sale items or not
        /// </summary>
        public bool NewSale
        {
            get;
            set;
        }

        /// <summary>
        /// The keyword provided by the user.
        /// </summary>
        /// <value>The keyword term.</value>
        public string KeywordTerm
        {
            get { return keywordTerm; }
            set
            {
                RaiseAndUpdate(ref keywordTerm, value);
            }
        }

        /// <summary>
        /// The departments for sale or clearance, depending on the SearchType.
        /// </summary>
        /// <value>The departments.</value>
        public List<Category> Departments
        {
            // Sale and clearance departments are held in static fields, so they are shared across
            // every instance of this view model and persist between screens.
            get => SearchType.IsSale() ? saleDepartments : clearanceDepartments;
            set
            {
                if (SearchType.IsSale())
                {
                    RaiseAndUpdate(ref saleDepartments, value);
                }
                else
                {
                    RaiseAndUpdate(ref clearanceDepartments, value);
                }
            }
        }

        /// <summary>
        /// The categories pertaining to the department.
        /// </summary>
        /// <value>The categories.</value>
        public List<SubCategory> Categories
        {
            get => categories;
            set
            {
                RaiseAndUpdate(ref categories, value);
            }
        }


        /// <summary>
        /// The sizes pertaining to the department.
        /// </summary>
        /// <value>The sizes.</value>
        public List<FilterOption> Sizes
        {
            get => sizes;
            set
            {
                RaiseAndUpdate(ref sizes, value);
            }
        }


        /// <summary>
        /// The price ranges pertaining to the department.
        /// </summary>
        /// <value>The sizes.</value>
        public List<FilterOption> PriceRanges
        {
            get => priceRanges;
            set
            {
                RaiseAndUpdate(ref priceRanges, value);
            }
        }


        /// <summary>
        /// Gets or sets the currently selected department.
        /// </summary>
        /// <value>The selected department.</value>
        public Category SelectedDepartment
        {
            get { return selectedDepartment; }
            set
            {
                RaiseAndUpdate(ref selectedDepartment, value);
            }
        }

        /// <summary>
        /// Gets or sets the currently selected category.
        /// </summary>
        /// <value>The selected category.</value>
        public SubCategory SelectedCategory
        {
            get { return selectedCategory; }
            set
            {
                RaiseAndUpdate(ref selectedCategory, value);
            }
        }

        /// <summary>
        /// Gets or sets the currently selected size.
        /// </summary>
        /// <value>The selected size.</value>
        public FilterOption SelectedSize
        {
            get { return selectedSize; }
            set
            {
                RaiseAndUpdate(ref selectedSize, value);
            }
        }

        /// <summary>
        /// Gets or sets the currently selectedPrice.
        /// </summary>
        /// <value>The selected Price.</value>
        public FilterOption SelectedPrice
        {
            get { return selectedPrice; }
            set
            {
                RaiseAndUpdate(ref selectedPrice, value);
            }
        }

        /// <summary>
        /// The currently selected sort.
        /// </summary>
        /// <value>The selected sort.</value>
        /// <example> { name: 'Sort', value: '' } </example>
        public SearchResultsSortBy SelectedSort
        {
            get;
            set;
        } = new SearchResultsSortBy() { Value = "bst" };

        #endregion Public Properties

        #region Const

        private readonly List<string> phoneSaleClearanceSearchHeadings = new List<string>
        {
            "Department",
            "Category",
            "Size",
            "Price"
        };

        #endregion Const


        #region Init section

        /// <summary>
        /// init
        /// </summary>
        /// <returns>task</returns>
        public override Task InitAsync()
        {
            return base.InitAsync();
        }

        #endregion Init section

        #region Public method

        public bool FiltersCleared
        {
            get => filtersCleared;
            set
            {
                RaiseAndUpdate(ref filtersCleared, value);
            }
        }

        public StorefrontContent LandscapeStoreFrontContent
        {
            get => landscapeStoreFrontContent;
            set
            {
                RaiseAndUpdate(ref landscapeStoreFrontContent, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelmeZo.ViewModels.SaleClearanceFilterViewModel"/> class.
        /// </summary>
        /// <param name="catalogueService">Catalogue service.</param>
        public SaleClearanceFilterViewModel(ICatalogueService catalogueService)
        {
            _catalogueService = catalogueService;
            // This starts from the service base address until LoadData replaces it with the
            // address of an earlier search.
            CurrentApiUrl = catalogueService.BaseAddress.ToString();
        }

        /// <summary>
        /// Gets the number of search headings.
        /// </summary>
        /// <returns>The number of section headings.</returns>
        public int NumberOfSearchHeadings()
        {
            return phoneSaleClearanceSearchHeadings.Count;
        }

        /// <summary>
        /// Gets the search heading at the given index.
        /// </summary>
        /// <returns>The search heading.</returns>
        /// <param name="idx">Index</param>
        public string SearchHeadingAtIndex(int idx)
        {
            return phoneSaleClearanceSearchHeadings.ElementAtOrDefault(idx);
        }

        /// <summary>
        /// Loads the data based on SearchViewModal.
        /// </summary>
        /// <returns>The data.</returns>
        /// <param name="searchViewModal">Search view modal.</param>
        public async Task LoadData(SearchViewModel searchViewModal)
        {
            // A null SearchViewModel clears the address, and the search type falls back to Undefined.
            CurrentApiUrl = searchViewModal?.CurrentApiUrl;
            
            await LoadData(searchViewModal?.SearchType ?? SearchType.Undefined);
        }

        /// <summary>
        /// Clears the initial values.
        /// </summary>
        public void ClearInitialValues()
        {
            initialSize = null;
            initialPrice = null;
            initialCategory = null;
            initialDepartment = null;
        }

        /// <summary>
        /// Load data asynchronously
        /// </summary>
        /// <param name="searchType">The search type.</param>
        /// <returns>Task</returns>
        public async Task LoadData(SearchType searchType)
        {
            this.SearchType = searchType;

            ExtractSearchCriteriaFromApiUrl();

            if (DeviceDetail.Current?.Client?.AppMode == AppMode.Tablet)
            {
                await GetDepartmentsAndSaleFront();
            }
            else
            {
                await GetDepartments();
            }

            if (Departments?.Any() == true && initialDepartment != null)
            {
                // Names are lower-cased before comparing because the values read from the address
                // are all lower-case. A department with no match leaves SelectedDepartment null,
                // and nothing below it is restored.
                SelectedDepartment = Departments?.FirstOrDefault(x => x.Name?.ToLower() == initialDepartment);

                if (SelectedDepartment != null)
                {
                    // Categories, sizes and prices only exist after the department's options are
                    // fetched, so the earlier selections can only be matched after this call.
                    await GetCategoriesAndFilters(SelectedDepartment.ApiUrl);

                    if (Categories?.Any() == true)
                    {
                        if (initialCategory != null)
                        {
                            SelectedCategory = Categories?.FirstOrDefault(x => x.Name?.ToLower() == initialCategory);

                            if (!string.IsNullOrWhiteSpace(SelectedCategory?.ApiUrl))
                            {
                                // The category's own fetch replaces sizes and prices with the
                                // category-level lists, so size and price are matched after it,
                                // not before.
                                await GetCategoriesAndFilters(SelectedCategory.ApiUrl);
                            }
                        }

                        if (initialSize != null)
                        {
                            if (Sizes?.Any() == true)
                            {
                                SelectedSize = Sizes?.FirstOrDefault(x => x.Name?.ToLower() == initialSize);
                            }
                        }

                        if (initialPrice != null)
                        {
                            if (PriceRanges?.Any() == true)
                            {
                                SelectedPrice = PriceRanges?.FirstOrDefault(x => x.Name?.ToLower() == initialPrice);
                            }
                        }
                    }
                }
            }

            SearchSummaryText = BuildSearchSummaryText();

            // This runs after the initial selections are matched so that the inserted "All"
            // entries at index 0 cannot be matched in place of real options.
            AddAllItemsToLists();
        }

        /// <summary>
        /// Adds All item to list
        /// </summary>
        private void AddAllItemsToLists()
        {
            // Each "All" entry is inserted once per instance, guarded by its flag. A list later
            // replaced by a new fetch does not get a new "All" entry because the flag stays set.
            // Departments is a static list shared by all instances.
            if (DeviceDetail.Current.Client.AppMode == AppMode.Tablet && !allDepartmentsAdded && Departments != null)
            {
                Category allDepartments = new Category { Name = allDepartmentsString, DisplayName = allDepartmentsString };
                Departments.Insert(0, allDepartments);
                allDepartmentsAdded = true;
            }

            if (DeviceDetail.Current.Client.AppMode == AppMode.Tablet && !allCategoriesAdded && Categories != null)
            {
                SubCategory allCategories = new SubCategory { ApiUrl = string.Empty, Name = allCategoriesString, DisplayName = allCategoriesString };
                Categories.Insert(0, allCategories);
                allCategoriesAdded = true;
            }

            if (DeviceDetail.Current.Client.AppMode == AppMode.Tablet && !allSizesAdded && Sizes != null)
            {
                FilterOption allSizes = new FilterOption { ApiUrl = string.Empty, Name = allSizesString, Url = string.Empty, Value = string.Empty, Count = string.Empty, Description = allSizesString, Disabled = string.Empty, Selected = string.Empty };
                Sizes.Insert(0, allSizes);
                allSizesAdded = true;
            }

            if (DeviceDetail.Current.Client.AppMode == AppMode.Tablet && !allPricesAdded && PriceRanges != null)
            {
                FilterOption allPrices = new FilterOption { ApiUrl = string.Empty, Name = allPricesString, Url = string.Empty, Value = string.Empty, Count = string.Empty, Description = allPricesString, Disabled = string.Empty, Selected = string.Empty };
                PriceRanges.Insert(0, allPrices);
                allPricesAdded = true;
            }
        }

        /// <summary>
        /// Gets the departments and sale front.
        /// </summary>
        /// <returns>The departments and sale front.</returns>
        public async Task GetDepartmentsAndSaleFront()
        {
            using (new Busy(this))
            {
                if (SearchType.IsSale())
                {
                    var storeFrontTask = _catalogueService.GetSaleStoreFrontSetup();

                    await TaskRunner.RunSafe(storeFrontTask);

                    // Once done, extract Data
                    if (storeFrontTask.IsCompleted && storeFrontTask.IsFaulted == false && storeFrontTask.IsCanceled == false)
                    {
                        // Only the categories of the first department group in the response are
                        // used as the department list.
                        this.Departments = storeFrontTask?.Result?.Departments?.FirstOrDefault()?.Categories;

                        LandscapeStoreFrontContent = storeFrontTask?.Result?.Storefront?.StorefrontContent?.FirstOrDefault();
                    }
                }
                else
                {
                    var storeFrontTask = _catalogueService.GetClearanceStoreFrontSetup();

                    await TaskRunner.RunSafe(storeFrontTask);

                    // Once done, extract Data
                    if (storeFrontTask.IsCompleted && storeFrontTask.IsFaulted == false && storeFrontTask.IsCanceled == false)
                    {
                        Departments = storeFrontTask?.Result?.Departments?.FirstOrDefault()?.Categories;

                        LandscapeStoreFrontContent = storeFrontTask?.Result?.Storefront?.StorefrontContent?.FirstOrDefault();
                    }
                }
            }
        }

        public async Task GetDepartments()
        {
            using (new Busy(this))
            {
                var departmentsTask = SearchType.IsSale()
                    ? _catalogueService.GetSaleSearchSetup()
                    : _catalogueService.GetClearanceSearchSetup();

                await TaskRunner.RunSafe(departmentsTask);

                if (departmentsTask.IsCompleted && departmentsTask.IsFaulted == false && departmentsTask.IsCanceled == false)
                {
                    this.Departments = departmentsTask?.Result?.Departments?.FirstOrDefault()?.Categories;
                }
            }
        }

        /// <summary>
        /// Gets the categories and filters.
        /// </summary>
        /// <returns>The categories and filters.</returns>
        /// <param name="apiUrl"><c>Url</c> returned from API as <c>NavLink</c> property in <c>ValvaVexSearchResultsDTO</c> or Next level <c>NavLink</c> (i.e. Level 2).</param>
        public async Task GetCategoriesAndFilters(string apiUrl)
        {
            using (new Busy(this))
            {
                var navigationTask = SearchType.IsSale() ? _catalogueService.GetSaleSubCategories(apiUrl) : _catalogueService.GetClearanceSubCategories(apiUrl);

                await TaskRunner.RunSafe(navigationTask);

                if (navigationTask.IsCompleted && navigationTask.IsFaulted == false && navigationTask.IsCanceled == false)
                {
                    Category category = navigationTask?.Result?.Departments
                                       ?.FirstOrDefault()?.Categories
                                       ?.FirstOrDefault();

                    // Categories, sizes and prices are only replaced when the response has
                    // entries. An empty or failed response keeps the previous lists.
                    if (category?.SubCategories != null && category?.SubCategories.Count > 0)
                    {
                        this.Categories = category?.SubCategories;
                    }

                    // In the response's search filters, "si" holds the sizes and "pb" holds the
                    // price bands. The same prefixes are used in the search address. A filter with
                    // a null Name throws here.
                    var sizes = category?.SearchFilter?.Where(x => x.Name.ToLower() == "si")?.FirstOrDefault()?.FilterOptions;

                    if (sizes != null && sizes.Count > 0)
                    {
                        this.Sizes = sizes;
                    }

                    var prices = category?.SearchFilter?.Where(x => x.Name.ToLower() == "pb")?.FirstOrDefault()?.FilterOptions;

                    if (prices != null && prices.Count > 0)
                    {
                        this.PriceRanges = category?.SearchFilter?.Where(x => x.Name.ToLower() == "pb")?.FirstOrDefault()?.FilterOptions;
                    }
                }
            }
        }

        /// <summary>
        /// Selects the department.
        /// </summary>
        /// <returns>The department.</returns>
        /// <param name="category">Category.</param>
        public async Task SelectDepartment(Category category)
        {
            SelectedDepartment = category;

            // A new department invalidates the lower-level choices, so they are cleared before the
            // department's own options are fetched.
            SelectedCategory = null;
            SelectedSize = null;
            SelectedPrice = null;

            if (SelectedDepartment != null && !string.IsNullOrEmpty(SelectedDepartment.ApiUrl))
            {
                await GetCategoriesAndFilters(SelectedDepartment.ApiUrl);
            }
        }

        public async Task SelectDepartmentFromApi(string ApiUrl)
        {
            // This keeps the current department but fetches options from the given address.
            // Nothing is fetched when no department is selected.
            SelectedCategory = null;
            SelectedSize = null;
            SelectedPrice = null;

            if (SelectedDepartment != null && !string.IsNullOrEmpty(ApiUrl))
            {
                await GetCategoriesAndFilters(ApiUrl);
            }
        }

        /// <summary>
        /// Selects the department.
        /// </summary>
        /// <returns>The department.</returns>
        /// <param name="index">index.</param>
        public async Task SelectDepartment(int index)
        {
            Category category = Departments?.ElementAtOrDefault(index);

            await SelectDepartment(category);
        }

        /// <summary>
        /// Selects the category.
        /// </summary>
        /// <returns>The category.</returns>
        /// <param name="index">Index.</param>
        public async Task SelectCategory(int index)
        {
            SelectedCategory = Categories?.ElementAtOrDefault(index);
            SelectedSize = null;
            SelectedPrice = null;

            if (SelectedCategory != null && !string.IsNullOrEmpty(SelectedCategory.ApiUrl))
            {
                await GetCategoriesAndFilters(SelectedCategory.ApiUrl);
            }
        }

        /// <summary>
        /// Departments from API list.
        /// </summary>
        /// <returns>The from API list.</returns>
        /// <param name="apiUrl">API URL.</param>
        public Category DepartmentFromApiList(string apiUrl)
        {
            // Departments are matched by the last path segment of their ApiUrl, ignoring a
            // trailing slash. For example, ".../men/" and ".../men" both match on "men". An ApiUrl
            // with no "/" makes index Length - 2 fail.
            var apiUrlParts = apiUrl.Split('/');

            var lastPart = apiUrlParts[apiUrlParts.Length - 1];

            if (lastPart == string.Empty)
            {
                lastPart = apiUrlParts[apiUrlParts.Length - 2];
            }

            foreach (var department in Departments.Where(x => x.ApiUrl != null))
            {
                var depParts = department.ApiUrl.Split('/');

                var lastDepPart = depParts[depParts.Length - 1];

                if (lastDepPart != string.Empty && lastDepPart == lastPart)
                {
                    return department;
                }

                // This branch handles a department ApiUrl that ends in "/", where the last segment
                // is empty.
                if (depParts[depParts.Length - 2] == lastPart)
                {
                    return department;
                }
            }

            return null;
        }

        /// <summary>
        /// Selects the size.
        /// </summary>
        /// <param name="index">Index.</param>
        public void SelectSize(int index)
        {
            SelectedSize = Sizes?.ElementAtOrDefault(index);
            // Changing the size clears the price.
            SelectedPrice = null;
        }

        /// <summary>
        /// Selects the Price.
        /// </summary>
        /// <param name="index">Index.</param>
        public void SelectPrice(int index)
        {
            SelectedPrice = PriceRanges?.ElementAtOrDefault(index);
        }

        /// <summary>
        /// Generates the non department search.
        /// </summary>
        /// <returns>The non department search.</returns>
        private string GenerateNonDepartmentSearch()
        {
            var apiUrl = new StringBuilder(GetBaseApiUrl());

            if (SearchType.IsSale())
            {
                // Calling this also changes SearchType to the matching search kind, based on
                // whether the current type is a sale type.
                SearchType = SearchType.SaleKeyword;
            }
            else
            {
                SearchType = SearchType.ClearanceKeyword;
            }

            apiUrl.Append("/search?Keyword=" + KeywordTerm);

            return apiUrl.ToString();
        }

        /// <summary>
        /// Generates the API URL.
        /// </summary>
        /// <returns>The API URL.</returns>

        public void GenerateAPIURL()
        {
            var apiUrl = new StringBuilder(GetBaseApiUrl());

            if (!string.IsNullOrWhiteSpace(KeywordTerm))
            {
                if (SearchType.IsSale())
                {
                    SearchType = SearchType.SaleKeyword;
                }
                else
                {
                    SearchType = SearchType.ClearanceKeyword;
                }

                apiUrl.Append("/search?Keyword=" + KeywordTerm);

                // SelectedSort is initialised to a non-null value and is never set to null in this
                // class, so "&Filters=" is normally always appended here.
                if ((SelectedDepartment != null || SelectedSort != null))
                {
                    apiUrl.Append("&Filters=");
                }

                if (SelectedDepartment != null)
                {
                    apiUrl.Append("cat-" + SelectedDepartment.Name);
                }

            }
            else //Null search found
            {
                if (SearchType.IsSale())
                {
                    SearchType = SearchType.SaleKeyword;
                }
                else
                {
                    SearchType = SearchType.ClearanceKeyword;
                }

                // An empty keyword is replaced by "*" so the search address always carries a
                // keyword. This also writes "*" back into KeywordTerm, so the summary and any
                // later backups show "*".
                this.KeywordTerm = "*";

                apiUrl.Append("/search?Keyword=" + KeywordTerm);

                if ((SelectedSort != null))
                {
                    apiUrl.Append("&Filters=");
                }
            }

            if (SelectedCategory != null && SelectedCategory.Name != allCategoriesString)
            {
                apiUrl.Append("_sub-" + SelectedCategory.Name);
            }

            if (SelectedSize != null && SelectedSize.Name != allSizesString)
            {
                apiUrl.Append("_si-" + SelectedSize.Name);
            }

            if (SelectedPrice != null && SelectedPrice.Name != allPricesString)
            {
                apiUrl.Append("_pb-" + SelectedPrice.Name);
            }

            if (SelectedSort != null)
            {
                apiUrl.Append("_isort-" + SelectedSort.Value);
            }

            // Category, size, price and sort each append with a leading underscore. When no "cat-"
            // part precedes them, the underscore would follow "=" or "/" directly, so these
            // replacements remove it. For example, "&Filters=_si-10" becomes "&Filters=si-10".
            apiUrl.Replace("/_", "/");
            apiUrl.Replace("=_", "=");

            CurrentApiUrl = apiUrl.ToString();
        }

        /// <summary>
        /// Applies the selection.
        /// </summary>
        public void ApplySelection()
        {
            // Choosing the tablet "All Departments" entry applies nothing, and the backups are
            // left as they are.
            if (selectedDepartment != null && selectedDepartment.DisplayName.Equals(allDepartmentsString, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            var resultsApiUrl = selectedDepartment?.ApiUrl;

            if (!NewSale)
            {
                GenerateAPIURL();
                resultsApiUrl = CurrentApiUrl;
            }
            // Just taken out selected criteria but setup api correctly
            else if (!string.IsNullOrEmpty(keywordTerm))
            {
                if (selectedDepartment != null)
                {
                    // For a new sale search, the "*" placeholder in the department's ApiUrl is
                    // replaced with the keyword. The shared Category object keeps its placeholder.
                    resultsApiUrl = selectedDepartment.ApiUrl.Replace("*", keywordTerm);
                }
            }

            // Applying commits the choices, so the Cancel backup is dropped. ClearFilterState sets
            // FiltersCleared to true, and the next line sets it back to false.
            ClearFilterState();

            SearchSummaryText = BuildSearchSummaryText();

            FiltersCleared = false;

            // Results are only requested when a keyword is set. If there is no department address,
            // a keyword-only search address is built instead.
            if (GetResults != null && !keywordTerm.IsNullOrEmpty())
            {
                if (selectedDepartment == null || selectedDepartment.ApiUrl.IsNullOrEmpty())
                {
                    GetResults(GenerateNonDepartmentSearch(), true, SearchType);

                    return;
                }

                GetResults(resultsApiUrl, true, SearchType);
            }
        }

        public float TableViewEstimatedHeight(int ItemCount)
        {
            // Estimated height of the list, at 45 per row. For example, 4 rows give 180.
            return ItemCount * 45;
        }

        /// <summary>
        /// Clears the filter cache
        /// </summary>
        public void ClearOriginalFilterState()
        {
            categoriesOriginal = null;
            sizesOriginal = null;
            priceRangesOriginal = null;
            keywordTermOriginal = null;
            selectedDepartmentOriginal = null;
            selectedCategoryOriginal = null;
            selectedSizeOriginal = null;
            selectedPriceOriginal = null;
            searchSummaryTextOriginal = null;
        }

        /// <summary>
        /// Backups the original filter state.
        /// </summary>
        public void BackupOriginalFilterState()
        {
            // Only references are kept, not copies. Changes made to the current lists in place,
            // such as inserted "All" entries, also show in this backup.
            categoriesOriginal = categories;
            sizesOriginal = sizes;
            priceRangesOriginal = priceRanges;
            keywordTermOriginal = keywordTerm;
            selectedDepartmentOriginal = selectedDepartment;
            selectedCategoryOriginal = selectedCategory;
            selectedSizeOriginal = selectedSize;
            selectedPriceOriginal = selectedPrice;
            searchSummaryTextOriginal = searchSummaryText;
        }

        /// <summary>
        /// Restores the previous filter state.
        /// </summary>
        public void RestoreOriginalFilterState()
        {
            // The backing fields for the lists are set directly, so no change notice is raised for
            // Categories, Sizes or PriceRanges. The selections and summary do raise one.
            categories = categoriesOriginal;
            sizes = sizesOriginal;
            priceRanges = priceRangesOriginal;
            KeywordTerm = keywordTermOriginal;
            SelectedDepartment = selectedDepartmentOriginal;
            SelectedCategory = selectedCategoryOriginal;
            SelectedSize = selectedSizeOriginal;
            SelectedPrice = selectedPriceOriginal;
            SearchSummaryText = searchSummaryTextOriginal;
        }

        public void ClearFilters()
        {
            Categories = null;
            Sizes = null;
            PriceRanges = null;
            KeywordTerm = null;
            SelectedDepartment = null;
            SelectedCategory = null;
            SelectedSize = null;
            SelectedPrice = null;
        }

        /// <summary>
        /// Backups the filter state.
        /// </summary>
        public void BackupFilterState()
        {
            categoriesBak = categories;
            sizesBak = sizes;
            priceRangesBak = priceRanges;
            keywordTermBak = keywordTerm;
            selectedDepartmentBak = selectedDepartment;
            selectedCategoryBak = selectedCategory;
            selectedSizeBak = selectedSize;
            selectedPriceBak = selectedPrice;
            searchSummaryTextBak = searchSummaryText;
        }

        /// <summary>
        /// Restores the previous filter state.
        /// </summary>
        public void RestoreFilterState()
        {
            // The lists are restored through their fields without a change notice, the same as in
            // RestoreOriginalFilterState.
            categories = categoriesBak;
            sizes = sizesBak;
            priceRanges = priceRangesBak;
            KeywordTerm = keywordTermBak;
            SelectedDepartment = selectedDepartmentBak;
            SelectedCategory = selectedCategoryBak;
            SelectedSize = selectedSizeBak;
            SelectedPrice = selectedPriceBak;
            SearchSummaryText = searchSummaryTextBak;
        }

        /// <summary>
        /// Clears the filter cache
        /// </summary>
        public void ClearFilterState()
        {
            categoriesBak = null;
            sizesBak = null;
            priceRangesBak = null;
            keywordTermBak = null;
            selectedDepartmentBak = null;
            selectedCategoryBak = null;
            selectedSizeBak = null;
            selectedPriceBak = null;
            searchSummaryTextBak = null;

            FiltersCleared = true;
        }

        /// <summary>
        /// Builds the search summary text.
        /// </summary>
        /// <returns>The search summary text.</returns>
        public string BuildSearchSummaryText()
        {
            var builder = new StringBuilder();

            if (!string.IsNullOrEmpty(KeywordTerm))
            {
                builder.Append("\"" + KeywordTerm + "\", ");
            }

            if (!string.IsNullOrEmpty(SelectedDepartment?.DisplayName))
            {
                builder.Append(SelectedDepartment.DisplayName + ", ");
            }

            if (!string.IsNullOrEmpty(SelectedCategory?.DisplayName))
            {
                builder.Append(SelectedCategory.DisplayName + ", ");
            }

            if (!string.IsNullOrEmpty(SelectedSize?.Description))
            {
                builder.Append(SelectedSize.Description + ", ");
            }

            if (!string.IsNullOrEmpty(SelectedPrice?.Description))
            {
                builder.Append(SelectedPrice.Description + ", ");
            }

            // With no keyword and no selections nothing was appended, and the two-character trim
            // below would fail on an empty builder, so an empty summary is returned first.
            if (builder.Length == 0)
            {
                return string.Empty;
            }

            // Every appended part ends in ", ", so cutting the last two characters drops the
            // trailing separator. For example, keyword "red" and department "Men" build "\"red\",
            // Men, ", which becomes "\"red\", Men".
            return builder.ToString().Substring(0, builder.ToString().Length - 2);
        }

        /// <summary>
        /// Extracts the search criteria from API URL.
        /// </summary>
        private void ExtractSearchCriteriaFromApiUrl()
        {
            if (string.IsNullOrWhiteSpace(CurrentApiUrl))
            {
                return;
            }

            // Keyword searches (and an unknown type) carry department and filters as query
            // parameters. Other search types carry them as path segments after "cat-", handled in
            // the else branch.
            if (SearchType.IsKeyword() || SearchType == SearchType.Undefined)
            {
                if (string.IsNullOrEmpty(KeywordTerm))
                {
                    // The keyword is the second piece after splitting on "keyword=" and "&". For
                    // example, ".../search?keyword=red&filters=..." gives "red". It is only read
                    // when no keyword is already set, and it is lower-cased like every value read
                    // from the address.
                    KeywordTerm = CurrentApiUrl?.ToLower().Split(new[] { "keyword=", "&" }, StringSplitOptions.RemoveEmptyEntries)?.ElementAtOrDefault(1);
                }

                Dictionary<string, string> filters = null;

                if (CurrentApiUrl?.ToLower().Contains("filters") == true)
                {
                    // This turns the text after "filters=" into a map of prefix to value. For
                    // example, "filters=cat-men_si-10&x" gives { cat: men, si: 10 }. A duplicate
                    // prefix makes ToDictionary throw. A part without "-" maps to an empty value.
                    filters = CurrentApiUrl
                        .ToLower()
                        .Split(new[] { "filters=", "&" }, StringSplitOptions.RemoveEmptyEntries)
                        ?.ElementAtOrDefault(1)
                        ?.Split('_')?
                        .Select(x => x.Split('-'))?
                        .ToDictionary(x => x.ElementAtOrDefault(0) ?? "", x => x.ElementAtOrDefault(1) ?? "");
                }

                initialDepartment = filters != null && filters.TryGetValue("cat", out var fDepartment) ? fDepartment : null;
                initialCategory = filters != null && filters.TryGetValue("sub", out var fCategory) ? fCategory : null;
                initialSize = filters != null && filters.TryGetValue("si", out var fSize) ? fSize : null;
                initialPrice = filters != null && filters.TryGetValue("pb", out var fPrice) ? fPrice : null;
            }
            else
            {
                // Outside a keyword search the keyword is always cleared, so a keyword from an
                // earlier search does not leak into this one.
                KeywordTerm = null;
                initialDepartment = null;
                string[] filterArray = null;

                Dictionary<string, string> filters = null;

                if (CurrentApiUrl?.ToLower().Contains("cat-") == true)
                {
                    // The department is the path segment right after the first "cat-". For
                    // example, ".../cat-men/sub-shirts_si-10" gives "men", and the next segment is
                    // read below as filters.
                    initialDepartment = CurrentApiUrl?.ToLower().Split(new[] { "cat-" }, StringSplitOptions.RemoveEmptyEntries)?[1]?.Split('/')?[0];
                    filterArray = CurrentApiUrl?.ToLower().Split(new[] { "cat-" }, StringSplitOptions.None)?[1]?.Split('/');

                    if (filterArray?.Length > 1)
                    {
                        var filterUrl = filterArray?.ElementAtOrDefault(1);

                        filters = filterUrl
                            ?.Split('_')
                            ?.Select(x => x.Split('-'))
                            ?.ToDictionary(x => x.ElementAtOrDefault(0) ?? "", x => x.ElementAtOrDefault(1) ?? "");
                    }
                }

                initialCategory = filters != null && filters.TryGetValue("sub", out var fCategory) ? fCategory : null;
                initialSize = filters != null && filters.TryGetValue("si", out var fSize) ? fSize : null;
                initialPrice = filters != null && filters.TryGetValue("pb", out var fPrice) ? fPrice : null;
            }
        }

        #endregion Public method

        #region Private method

        /// <summary>
        /// Gets the base API URL.
        /// </summary>
        /// <returns>The base API URL.</returns>
        private string GetBaseApiUrl()
        {
            var apiUrlAppendage = SearchType.IsSale() ? "sale" : "clearance";

            // BaseAddress is expected to end with "/", since "sale" or "clearance" is appended
            // directly.
            return $"{_catalogueService.BaseAddress}{apiUrlAppendage}";
        }

        #endregion Private method
    }
}
