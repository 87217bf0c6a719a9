using System.Collections.Generic;
using AlmeTix.Shared.Models.AZBrands;

namespace AlmeTix.Shared.Models.BrandsDirectory
{
    /// <summary>
    /// The brands listed under one letter of the brands directory, headed by that letter.
    /// </summary>
    public class BrandLettersGroup : List<BrandLabelModel>
    {
        public BrandLettersGroup(string groupName, IEnumerable<BrandLabelModel> brands) : base(brands ?? new List<BrandLabelModel>())
        {
            GroupName = groupName;
        }

        public string GroupName { get; }
    }
}
