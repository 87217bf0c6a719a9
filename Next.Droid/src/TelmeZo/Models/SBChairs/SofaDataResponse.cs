/*
 * Bundles sofa data with its currency and the sort and filter choices offered with it as one
 * response.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Models;

namespace TelmeZo.Models.SBChairs
{
    public class SofaDataResponse
    {
        public SBCData SofaData { get; set; }
        public Currency Currency { get; set; }
        public List<FilterAndSortOptions> SortOptions { get; set; }
        public List<FilterAndSortOptions> FilterOptions { get; set; }
    }
}
