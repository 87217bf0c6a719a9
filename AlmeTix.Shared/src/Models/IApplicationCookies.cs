/*
 * Exposes app cookie values as settable properties, compares against a concrete
 * ApplicationCookies, and reads manual audience segment values by key or as GetAllMasIdElements.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    public interface IApplicationCookies
    {
        string FirstName { get; set; }

        string ManualAudienceSegment { get; set; }

        bool NPUI { get; set; }

        string PreviousShoppingBagId { get; set; }

        bool RebuildShoppingBag { get; set; }

        string RPId { get; set; }

        /// <summary>
        /// This Equals takes the concrete ApplicationCookies, so it is an overload and does not
        /// override object.Equals.
        /// </summary>
        bool Equals(ApplicationCookies applicationCookies);

        string GetManualAudienceSegmentKeyValue(string key);

        IReadOnlyList<string> GetAllMasIdElements();
    }
}
