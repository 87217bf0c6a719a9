/*
 * Declares extraction of campaign attributes from a URL into an untyped object dictionary.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface ICampaignDetailsExtractor
    {
        Dictionary<object, object> GetCampaignDetailsAttributes(string url);
    }
}
