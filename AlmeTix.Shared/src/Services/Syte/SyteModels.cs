using System.Collections.Generic;

namespace AlmeTix.Shared.Services.Syte
{
    /// <summary>
    /// The Syte answer to a submitted photo: the objects found in it.
    /// </summary>
    public class SyteBoundsResponse
    {
        public IReadOnlyList<SyteVisualSearchObject> Bounds { get; set; }
    }

    /// <summary>
    /// A product as the Syte API returns it.
    /// </summary>
    public class SyteProductItem
    {
        public string Sku { get; set; }
        public string Title { get; set; }
        public string Price { get; set; }
        public string ImageUrl { get; set; }
    }

    /// <summary>
    /// One piece of a Syte "complete the look" answer, with the products that fit it.
    /// </summary>
    public class SyteCompleteTheLookElement
    {
        public string Label { get; set; }
        public IReadOnlyList<SyteProductItem> Items { get; set; }
    }
}
