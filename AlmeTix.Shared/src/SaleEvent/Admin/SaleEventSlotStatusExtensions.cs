namespace AlmeTix.Shared.SaleEvent.Admin
{
    public static class SaleEventSlotStatusExtensions
    {
        /// <summary>
        /// The status as analytics report it under "sale_status": its name.
        /// </summary>
        public static string SaleStatusAnalyticsName(this SaleEventSlotStatus status) => status.ToString();
    }
}
