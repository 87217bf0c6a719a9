/*
 * Groups currency, SEO data and a clearance item; ClearanceItemInfo only wraps that single Item.
 */
using AlmeTix.Shared.Models;

namespace TelmeZo.Models
{
    public class ClearanceResponse
    {
        public Currency Currency { get; set; }
        public ClearanceItemInfo ClearanceItemInfo { get; set; }
        public SEO SEO { get; set; }
    }

    public class ClearanceItemInfo
    {
        public ClearanceItemInfoItem Item { get; set; }
    }
}
