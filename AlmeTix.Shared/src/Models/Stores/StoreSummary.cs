using System;
using System.Collections.Generic;
using System.Linq;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A store as the store API lists it (IStoreService); Distance, in miles, is worked out on the
    /// device from the user's position.
    /// </summary>
    public class StoreSummary : ICloneable
    {
        public string BranchId { get; set; }
        public string BranchName { get; set; }
        public StoreDetails Details { get; set; }
        public decimal Distance { get; set; }
        public List<Day> DetailedOpeningHours { get; set; }
        public List<ServiceStore> DetailedServices { get; set; }
        /// <summary>
        /// Links of the store's services, keyed by service name without spaces plus "Link".
        /// </summary>
        public Dictionary<string, string> Services { get; set; }

        public object Clone() => MemberwiseClone();
    }

    public class StoreDetails
    {
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public string Telephone { get; set; }
        public StoreAddress Address { get; set; }
        /// <summary>
        /// Ids of the StoreType entries the store belongs to.
        /// </summary>
        public List<int> StoreTypes { get; set; }
    }

    public class StoreAddress
    {
        public string AddressLine { get; set; }
        public string Street { get; set; }
        public string Town { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// The address parts that are given, in order, joined by ", ".
        /// </summary>
        public string GetFormattedAddress() =>
            string.Join(", ", new[] { AddressLine, Street, Town, City, PostalCode, Country }.Where(p => !string.IsNullOrWhiteSpace(p)));
    }

    /// <summary>
    /// One day of a store's opening hours.
    /// </summary>
    public class Day
    {
        public string DayName { get; set; }
        public string OpenTime { get; set; }
        public string CloseTime { get; set; }
        public bool IsToday { get; set; }
    }

    /// <summary>
    /// A service a store offers; ServiceUrl is filled from the store's Services links.
    /// </summary>
    public class ServiceStore
    {
        public string ServiceName { get; set; }
        public bool Available { get; set; }
        public string ServiceUrl { get; set; }
    }
}
