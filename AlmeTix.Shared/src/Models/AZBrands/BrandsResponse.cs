using System.Collections.Generic;

namespace AlmeTix.Shared.Models.AZBrands
{
    /// <summary>
    /// The A to Z brands directory.
    /// </summary>
    public class BrandsResponse
    {
        /// <summary>
        /// The letters that have brands, one header per letter.
        /// </summary>
        public List<string> ActiveAlphabet { get; set; }
        public List<BrandCategoryModel> BrandCategory { get; set; }
        public List<BrandDirectoryModel> BrandDirectory { get; set; }
    }

    /// <summary>
    /// A brand category (e.g. "All") and the banners shown while it is the active one.
    /// </summary>
    public class BrandCategoryModel
    {
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public List<BrandBannerModel> CategoryBanner { get; set; }
    }

    public class BrandBannerModel
    {
        public string Image { get; set; }
        public string Url { get; set; }
    }

    /// <summary>
    /// The brands listed under one letter.
    /// </summary>
    public class BrandDirectoryModel
    {
        public List<BrandLabelModel> BrandLabels { get; set; }
    }

    public class BrandLabelModel
    {
        public string Name { get; set; }
        public string ApiUrl { get; set; }
    }
}
