using System;
using System.Collections.Generic;
using System.Linq;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The shop's cookies for this user as the tracking service returns them. The manual audience
    /// segment reads "ID=PH1_Z|PH2_Z|...": one KEY_value element per segment.
    /// </summary>
    public class ApplicationCookies : IApplicationCookies
    {
        private const string MasIdPrefix = "ID=";

        public string FirstName { get; set; }

        public string ManualAudienceSegment { get; set; }

        public bool NPUI { get; set; }

        public string PreviousShoppingBagId { get; set; }

        public bool RebuildShoppingBag { get; set; }

        public string RPId { get; set; }

        public bool Equals(ApplicationCookies applicationCookies)
        {
            return applicationCookies != null
                && FirstName == applicationCookies.FirstName
                && ManualAudienceSegment == applicationCookies.ManualAudienceSegment
                && NPUI == applicationCookies.NPUI
                && PreviousShoppingBagId == applicationCookies.PreviousShoppingBagId
                && RebuildShoppingBag == applicationCookies.RebuildShoppingBag
                && RPId == applicationCookies.RPId;
        }

        /// <summary>
        /// The value of the segment element for key ("PS1" in "PS1_low" gives "low"); null when the
        /// segment has no such element.
        /// </summary>
        public string GetManualAudienceSegmentKeyValue(string key)
        {
            var prefix = key + "_";
            var element = GetAllMasIdElements().FirstOrDefault(e => e.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
            return element?.Substring(prefix.Length);
        }

        public IReadOnlyList<string> GetAllMasIdElements()
        {
            if (string.IsNullOrWhiteSpace(ManualAudienceSegment))
            {
                return Array.Empty<string>();
            }

            var segment = ManualAudienceSegment.StartsWith(MasIdPrefix, StringComparison.OrdinalIgnoreCase)
                ? ManualAudienceSegment.Substring(MasIdPrefix.Length)
                : ManualAudienceSegment;
            return segment.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(e => e.Trim()).ToList();
        }
    }
}
