using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A department's links shown only to customers in given manual audience segments.
    /// </summary>
    public class PersonalisedContent
    {
        public List<PersonalisedContentRule> Rules { get; set; } = new List<PersonalisedContentRule>();

        /// <summary>
        /// The links of each segment id, built from Rules.
        /// </summary>
        public Dictionary<string, IEnumerable<PersonalisedContentLink>> MasSegmentPersonailsedContenLinks { get; set; } = new Dictionary<string, IEnumerable<PersonalisedContentLink>>();
    }

    public class PersonalisedContentRule
    {
        public string MasId { get; set; }
        public List<PersonalisedContentGroup> Content { get; set; }
    }

    public class PersonalisedContentGroup
    {
        public List<PersonalisedContentLink> Children { get; set; }
    }

    public class PersonalisedContentLink
    {
        public string Title { get; set; }
        public string UrlTarget { get; set; }
    }
}
