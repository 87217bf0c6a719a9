using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using TelmeZo.Infrastructure;
using TelmeZo.Models;
using TelmeZo.Services.Storefront;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;

namespace TelmeZo.ViewModels
{
    /// <summary>
    /// The secondary navigation of one department: its new-in link, mission blocks and categories
    /// (a category with sub categories is an expandable group, one without is a single link).
    /// </summary>
    public class NavigationDetailsViewModel : BaseViewModel
    {
        readonly IStorefrontService _storefrontService;
        readonly HashSet<int> _expandedItems = new HashSet<int>();

        public NavigationDetailsViewModel(IStorefrontService storefrontService)
        {
            _storefrontService = storefrontService;
        }
        List<SecondaryNavigationItem> _secondaryNavigationItems;

        public Department Department { get; private set; }
        public StorefrontContent StorefrontContent { get; set; }
        public int FirstVisibleMenuItemIndex { get; private set; }

        public List<SecondaryNavigationItem> SecondaryNavigationItems
        {
            get => _secondaryNavigationItems;
            private set { _secondaryNavigationItems = value; OnPropertyChanged(); }
        }

        public IReadOnlyList<PersonalisedContentLink> PersonalisedCategories =>
            Department?.PersonalisedContent?.MasSegmentPersonailsedContenLinks?.Values
                .Select(links => links?.ToList())
                .FirstOrDefault(links => links != null && links.Count > 0)
            ?? new List<PersonalisedContentLink>();

        public Task SetDepartmentAsync(Department department)
        {
            Department = department;
            _expandedItems.Clear();
            FirstVisibleMenuItemIndex = 0;
            SecondaryNavigationItems = BuildItems(department);
            return Task.CompletedTask;
        }

        static List<SecondaryNavigationItem> BuildItems(Department department)
        {
            var items = new List<SecondaryNavigationItem>();
            if (department == null)
                return items;

            if (department.IsNewInEnabled && !string.IsNullOrEmpty(department.NavHeaderInfo?.NewInLink))
                items.Add(new SecondaryNavigationCollectionTextLink { Text = department.NavHeaderInfo.NewInTitle ?? "New In", Url = department.NavHeaderInfo.NewInLink, IsNewIn = true });

            if (department.MissionBlocks?.Count > 0)
                items.Add(new SecondaryNavigationCollectionMissionBlockLink { Text = department.Name, MissionBlocks = department.MissionBlocks });

            foreach (var category in department.Categories ?? new List<Category>())
            {
                var text = string.IsNullOrWhiteSpace(category.DisplayName) ? category.Name : category.DisplayName;
                var children = (category.SubCategories ?? new List<SubCategory>())
                    .Select(sub => new SecondaryNavigationCategoryLink { Text = string.IsNullOrWhiteSpace(sub.DisplayName) ? sub.Name : sub.DisplayName, ApiUrl = sub.ApiUrl, Url = sub.Url })
                    .Concat((category.Categories ?? new List<Category>())
                        .Select(sub => new SecondaryNavigationCategoryLink { Text = string.IsNullOrWhiteSpace(sub.DisplayName) ? sub.Name : sub.DisplayName, ApiUrl = sub.ApiUrl, Url = sub.Url }))
                    .ToList();

                if (children.Count > 0)
                    items.Add(new SecondaryNavigationCategoryLinkGroup { Text = text, Links = children });
                else
                    items.Add(new SecondaryNavigationIndependentCategoryLink { Text = text, ApiUrl = category.ApiUrl, Url = category.Url });
            }

            return items;
        }

        public void DispatchCategorySelectedMessage(string apiUrl, string url, Department department)
        {
            if (string.IsNullOrEmpty(apiUrl) && string.IsNullOrEmpty(url))
                return;

            _ = MessageHub.Current.PublishAsync(new CategorySelectedMessage(apiUrl, url, department, SearchType.Category));
        }

        public void SecondaryNavigationItemExpanded(int position) => _expandedItems.Add(position);

        public void SecondaryNavigationItemCollapsed(int position) => _expandedItems.Remove(position);

        public List<int> GetSecondaryNavigationItemsToExpand() => _expandedItems.OrderBy(i => i).ToList();

        public void UpdateFirstVisibleMenuItemIndex(int index) => FirstVisibleMenuItemIndex = index;

        public bool HasPersonalisedCategories() => PersonalisedCategories.Count > 0;

        public void NavigateToPersonalisedCategory(int index)
        {
            var link = PersonalisedCategories.ElementAtOrDefault(index);
            if (link != null)
                DispatchCategorySelectedMessage(link.UrlTarget, link.UrlTarget, Department);
        }

        public void StorefrontTapped(Point point, Rectangle rect) => _storefrontService.StorefrontTapped(point, rect, StorefrontContent);

        public void StorefrontMapTapped(MapArea area)
        {
            if (area != null)
                _storefrontService.NavigateByMapTapped(area);
        }
    }
}
