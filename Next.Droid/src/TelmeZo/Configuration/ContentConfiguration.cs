using System.Collections.Generic;
using AlmeTix.Shared.Configuration;
using AlmeTix.Shared.Models;

namespace TelmeZo.Configuration
{
    /// <summary>
    /// The catalogue API's content configuration (CatalogueConfig/ContentConfig), as loaded at
    /// start-up and kept in the local cache.
    /// </summary>
    public class ContentConfiguration : IContentConfiguration
    {
        public Currency Currency { get; set; }
        public string SiteMapName { get; set; }
        public int SiteMapID { get; set; }
        public long BatchID { get; set; }
        public string ContentVersion { get; set; }
        public bool ContingencyMode { get; set; }
        public string ContingencyRedirect { get; set; }
        public string RepeatContentVersionCallIn { get; set; }
        public string BloomReachAccountID { get; set; }
        public string BloomReachAutosuggestDomain { get; set; }
        public string BloomReachDomainKey { get; set; }
        public string[] FeatureExclusions { get; set; }
        public string[] FeatureInclusions { get; set; }
        public string ClientInfoContent { get; set; }
        public IReadOnlyList<string> NextUkSaleUrlIdentifiers { get; set; }
    }
}
