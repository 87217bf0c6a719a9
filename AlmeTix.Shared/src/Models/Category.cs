using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// An entry of a department's menu. NavType says what it is: "Header" opens a group of "Link"
    /// entries, "SecondaryIndependentNavbarLink" stands alone.
    /// </summary>
    public class Category
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string NavType { get; set; }
        public string ApiUrl { get; set; }
        public string Url { get; set; }
        public string CanonicalUrl { get; set; }
        public string DepartmentImage { get; set; }
        public List<SearchFilter> SearchFilter { get; set; }
        public bool IsNew { get; set; }
        public List<Category> Categories { get; set; }
        public List<SubCategory> SubCategories { get; set; }
    }

    public class SubCategory
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string ApiUrl { get; set; }
        public string Url { get; set; }
    }
}
