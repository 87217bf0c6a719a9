/*
 * Event type names, singular view_item and plural view_items, in snake case.
 */
namespace AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService
{
    public static class RealtimeIngressAnalyticsConstants
    {
        public const string ViewItem = "view_item";
        public const string ViewItems = "view_items";
    }
}
