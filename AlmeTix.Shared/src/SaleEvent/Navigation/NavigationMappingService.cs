/*
 * Turns a NavigationData payload into one sale-event Department for the app's navigation.
 * MapNavigationResponse builds the top-level department from admin and feature-flag settings, then
 * maps the same menus in two shapes. Categories holds one Header category per menu, with each
 * group as a Link category whose products become SubCategories. SaleEventDepartments holds one
 * Department per menu, whose groups are Header categories with product Link categories underneath.
 * Every product URL is the order-service base URL from the client session's app config, or a fixed
 * fallback, followed by "api" and the product link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.SaleEvent.Admin;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.SaleEvent.Navigation
{
    public class NavigationMappingService : INavigationMappingService
    {
        private readonly IAdminService _adminService;
        private readonly IFeatureService _featureService;
        private readonly IClientSession _clientSession;

        public NavigationMappingService(IAdminService adminService, IFeatureService featureService, IClientSession clientSession)
        {
            _adminService = adminService;
            _featureService = featureService;
            _clientSession = clientSession;
        }

        /// <summary>
        /// Expects a non-null navigationData. DepartmentPosition is "last" when the
        /// SaleEventNavPositionLast feature is on, or when VipPreview is on and the current slot is
        /// ActivePreviewSlot; in every other case it is "0".
        /// </summary>
        public Department MapNavigationResponse(NavigationData navigationData)
        {
            return new Department
            {
                DisplayName = _adminService.SaleEventBrandingName,
                Name = _adminService.SaleEventCodeName,
                DepartmentPosition = _featureService.IsFeatureActive("SaleEventNavPositionLast") ||
                    (_featureService.IsFeatureActive("VipPreview") &&
                    _adminService.CurrentSaleEventSlotStatus == SaleEvent.Admin.SaleEventSlotStatus.ActivePreviewSlot &&
                    _adminService.CurrentSaleEventSlotStatus != SaleEvent.Admin.SaleEventSlotStatus.ActiveShoppingSlot)
                    ? "last" : "0",
                TextColor = "#EBBD74",
                Url = "/event",
                IsSaleEventDepartment = true,
                Categories = MapDepartmentAndCategories(navigationData.Menus)?.ToList() ?? default,
                SaleEventDepartments = MapSaleEventDepartments(navigationData.Menus)
            };
        }

        /// <summary>
        /// Produces one Header category per menu, in menu order, through MapHeaderCategory; a null
        /// menu list gives an empty list.
        /// </summary>
        private IEnumerable<Category> MapDepartmentAndCategories(IReadOnlyList<Menu> menus)
        {
            var categories = new List<Category>();

            if (menus is null)
            {
                return categories;
            }

            foreach (var menu in menus)
            {
                categories.Add(MapHeaderCategory(menu));
            }

            return categories;
        }

        /// <summary>
        /// Builds one Department per menu, in menu order. Each menu's Title is used for its display
        /// name, name and Url, so a null title gives an empty Url. The department image is the icon
        /// of the menu's first group; it becomes an empty string when that icon is null, and null
        /// when the menu has no groups.
        /// </summary>
        private List<Department> MapSaleEventDepartments(IReadOnlyList<Menu> menus)
        {
            var inconsistentSaleEventDepartments = new List<Department>();

            if (menus is null)
            {
                return inconsistentSaleEventDepartments;
            }

            foreach (var menu in menus)
            {
                var headerCategories = new List<Category>();
                foreach (var subMenu in menu.MenuGroups)
                {
                    var headerCategory = new Category
                    {
                        NavType = "Header",
                        Name = subMenu.Title ?? string.Empty,
                        DepartmentImage = subMenu.IconPath ?? string.Empty,
                        Categories = new List<Category>()
                    };
                    headerCategory.Categories.AddRange(subMenu.Products.ToList().ConvertAll(p => new Category
                    {
                        Name = p.Title ?? string.Empty,
                        Url = (_clientSession.AppConfig?.SaleEventOrderServiceBaseUrl ?? "https://sale.retailer.example/") + "api" + (p.Link ?? string.Empty),
                        ApiUrl = p.Link ?? string.Empty,
                        NavType = "Link"
                    }));

                    headerCategories.Add(headerCategory);
                }
                inconsistentSaleEventDepartments.Add(new Department
                {
                    DisplayName = menu.Title ?? string.Empty,
                    Name = menu.Title ?? string.Empty,
                    Url = menu.Title ?? string.Empty,
                    TextColor = "#FFFFFF",
                    IsSaleEventDepartment = true,
                    Categories = headerCategories,
                    DepartmentImage = headerCategories.FirstOrDefault()?.DepartmentImage
                });
            }
            return inconsistentSaleEventDepartments;
        }

        /// <summary>
        /// The image is the IconPath of the first group whose icon is not blank, otherwise null.
        /// Categories is null rather than empty when MenuGroups is null.
        /// </summary>
        public Category MapHeaderCategory(Menu menu)
        {
            return new Category
            {
                NavType = "Header",
                Name = menu.Title ?? string.Empty,
                DepartmentImage = menu.MenuGroups?.FirstOrDefault(mg => !string.IsNullOrWhiteSpace(mg.IconPath))?.IconPath,
                Categories = menu.MenuGroups
                    ?.Select(MapLinkCategory)
                    .WhereNotNull()
                    .ToList()
            };
        }

        /// <summary>
        /// Products go into SubCategories here, whereas MapSaleEventDepartments nests them as Link
        /// Categories.
        /// </summary>
        public Category MapLinkCategory(MenuGroup menuGroup)
        {
            return new Category
            {
                NavType = "Link",
                Name = menuGroup.Title ?? string.Empty,
                DepartmentImage = menuGroup.IconPath ?? string.Empty,
                SubCategories = MapSubcategories(menuGroup.Products).ToList()
            };
        }

        /// <summary>
        /// Turns a SubCategory back into a Link category, replacing null strings with empty ones.
        /// </summary>
        public Category MapCategory(SubCategory subCategory)
        {
            return new Category
            {
                NavType = "Link",
                Name = subCategory.Name ?? string.Empty,
                ApiUrl = subCategory.ApiUrl ?? string.Empty,
                Url = subCategory.Url ?? string.Empty
            };
        }

        /// <summary>
        /// A null product list gives an empty array; otherwise each product maps in order through
        /// MapSubcategory.
        /// </summary>
        public IEnumerable<SubCategory> MapSubcategories(IReadOnlyList<Product> products)
        {
            if (products is null)
            {
                return Array.Empty<SubCategory>();
            }

            return products.Select(MapSubcategory).WhereNotNull().ToList();
        }

        /// <summary>
        /// Builds the URL the same way as MapSaleEventDepartments. A null link counts as empty, so
        /// the Url ends in "api".
        /// </summary>
        private SubCategory MapSubcategory(Product product)
        {
            var productLink = product.Link ?? string.Empty;

            return new SubCategory
            {
                Name = product.Title ?? string.Empty,
                Url = (_clientSession.AppConfig?.SaleEventOrderServiceBaseUrl ?? "https://sale.retailer.example/") + "api" + productLink,
                ApiUrl = productLink
            };
        }

        /// <summary>
        /// Inverse of MapSubcategories, for callers that need categories; a null input gives an
        /// empty array.
        /// </summary>
        public IReadOnlyList<Category> MapSubCategoriesToCategories(IReadOnlyList<SubCategory> subCategories)
        {
            if (subCategories is null)
            {
                return Array.Empty<Category>();
            }

            return subCategories.Select(MapCategory).WhereNotNull().ToList();
        }
    }
}
