using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A top-level department of the shop's navigation (women, men, sale event...), with its
    /// categories and artwork.
    /// </summary>
    public class Department
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string DepartmentCode { get; set; }
        public string ApiUrl { get; set; }
        public string Url { get; set; }
        public string TextColor { get; set; }
        public string DepartmentImage { get; set; }
        public string BaseDepartmentImageUrl { get; set; }
        public string CircularIcon { get; set; }
        public string MenuNormalImage { get; set; }
        public string MenuSelectedImage { get; set; }
        public bool IsNewInEnabled { get; set; }
        public bool IsSaleEventDepartment { get; set; }

        /// <summary>
        /// The id UI tests find the department's navigation tab by.
        /// </summary>
        public string AutomationId { get; set; }

        /// <summary>
        /// Where a sale event department goes in the bar: an index, or "last".
        /// </summary>
        public string DepartmentPosition { get; set; }

        public List<Category> Categories { get; set; } = new List<Category>();
        public List<Department> SaleEventDepartments { get; set; }
        public IReadOnlyList<MissionBlock> MissionBlocks { get; set; }
        public NavHeaderInfo NavHeaderInfo { get; set; }
        public PersonalisedContent PersonalisedContent { get; set; }
        public Homepage HomePageData { get; set; }

        /// <summary>
        /// The primary navigation shows the display name, or the name when there is none.
        /// </summary>
        public string GetDisplayNameForPrimaryNav()
        {
            return string.IsNullOrWhiteSpace(DisplayName) ? Name : DisplayName;
        }
    }

    /// <summary>
    /// The "new in" link shown in a department's header.
    /// </summary>
    public class NavHeaderInfo
    {
        public string NewInLink { get; set; }
        public string NewInTitle { get; set; }
    }
}
