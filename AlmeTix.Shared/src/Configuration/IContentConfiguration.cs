/*
 * Describes content-level settings: currency, site map identity, batch and content version, the
 * contingency switch and its redirect, search-provider keys, feature inclusion and exclusion
 * lists, and client info. Every member has both getter and setter.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Configuration
{
    public interface IContentConfiguration
    {
        Currency Currency { get; set; }
        string SiteMapName { get; set; }
        int SiteMapID { get; set; }
        long BatchID { get; set; }
        string ContentVersion { get; set; }

        bool ContingencyMode { get; set; } // enables/disabled contingency mode
        string ContingencyRedirect { get; set; } // if in contingency mode, user will be redirected here

        string RepeatContentVersionCallIn { get; set; }
        string BloomReachAccountID { get; set; }
        string BloomReachAutosuggestDomain { get; set; }
        string BloomReachDomainKey { get; set; }

        string[] FeatureExclusions { get; set; }
        string[] FeatureInclusions { get; set; }
        string ClientInfoContent { get; set; }
        /// <summary>
        /// Typed as a read-only list, so callers cannot add to it, though the setter can replace
        /// the whole list.
        /// </summary>
        IReadOnlyList<string> NextUkSaleUrlIdentifiers { get; set; }
    }
}
