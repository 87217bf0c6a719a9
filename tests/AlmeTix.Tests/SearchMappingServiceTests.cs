using AlmeTix.Shared.SaleEvent.Search;
using Xunit;

namespace AlmeTix.Tests
{
    public class SearchMappingServiceTests
    {
        [Fact]
        public void SaleEventSearchBecomesSearchItemsAndFiltersWhoseSelectedOptionsLeaveTheUrl()
        {
            var response = new SearchResponse
            {
                Products = new[]
                {
                    new SearchProduct
                    {
                        ItemNumber = "123-456",
                        Title = "Linen Shirt",
                        Options = new[]
                        {
                            new Option { OptionNo = "01", SizeCode = "S", SellingPrice = 10m, OriginalPrice = 20m },
                            new Option { OptionNo = "02", SizeCode = "M", OriginalPrice = 20m }
                        }
                    }
                },
                Facets = new[]
                {
                    new Facet
                    {
                        Code = "size",
                        Title = "Size",
                        FacetItems = new[]
                        {
                            new FacetItem { Code = "10", Title = "10", Count = 4, Selected = true },
                            new FacetItem { Code = "12", Title = "12", Count = 2, Hidden = true }
                        }
                    }
                }
            };

            var search = new SearchMappingService().MapSearchResponse(response).Search;

            var item = Assert.Single(search.SearchResults.Items);
            Assert.Equal("Linen Shirt", item.Name);
            Assert.Equal("10.00", item.Price);
            Assert.Equal("20.00", item.WasPrice);
            Assert.Equal("S", item.ItemOptions[0].SaleEventOptionSizeCode);
            var option = Assert.Single(Assert.Single(search.SearchFilter).FilterOptions);
            Assert.Equal("true", option.Selected);
            Assert.Equal("event/search?q=shirt%20", SearchFilterHelper.RemoveSelectableFiltersFromUrl("event/search?q=shirt%20size:10%20", search.SearchFilter));
        }
    }
}
