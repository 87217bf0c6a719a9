using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using static AlmeTix.Shared.Constants.AnalyticsConstants;

namespace AlmeTix.Shared.Services
{
    /// <summary>
    /// Reads the campaign keys of a link's query for the Firebase campaign_details event: the utm_
    /// source, medium, campaign, term and content go under Firebase's parameter names, the other
    /// campaign keys (click ids, utm_id, parameter) under their own.
    /// </summary>
    public class CampaignDetailsExtractor : ICampaignDetailsExtractor
    {
        private static readonly string[] OtherKeys =
        {
            CampaignDetails.GoogleClickId, CampaignDetails.GBRAID, CampaignDetails.WBRAID,
            CampaignDetails.DoubleClickClickId, CampaignDetails.FacebookClickId, CampaignDetails.MicrosoftClickId,
            CampaignDetails.TwitterClickId, CampaignDetails.YahooClickId, CampaignDetails.ZanoxClickId,
            CampaignDetails.UtmId, CampaignDetails.parameter
        };

        private readonly IFirebaseStrings _firebaseStrings;

        public CampaignDetailsExtractor(IFirebaseStrings firebaseStrings)
        {
            _firebaseStrings = firebaseStrings;
        }

        public Dictionary<object, object> GetCampaignDetailsAttributes(string url)
        {
            // The deep-link handler reads the source, medium, campaign and the type of click id
            // ("aclid") from every result, so these are always present, empty when the link has none.
            var attributes = new Dictionary<object, object>
            {
                { _firebaseStrings.Source, string.Empty },
                { _firebaseStrings.Medium, string.Empty },
                { _firebaseStrings.Campaign, string.Empty },
                { "aclid", string.Empty }
            };
            if (!Uri.TryCreate(url ?? string.Empty, UriKind.Absolute, out var uri))
            {
                return attributes;
            }

            var query = HttpUtility.ParseQueryString(uri.Query);
            void Add(string key, string name)
            {
                var value = query[key];
                if (!string.IsNullOrEmpty(value))
                {
                    attributes[name] = value;
                }
            }

            Add(CampaignDetails.UtmSource, _firebaseStrings.Source);
            Add(CampaignDetails.UtmMedium, _firebaseStrings.Medium);
            Add(CampaignDetails.UtmCampaign, _firebaseStrings.Campaign);
            Add(CampaignDetails.UtmTerm, _firebaseStrings.Term);
            Add(CampaignDetails.UtmContent, _firebaseStrings.Content);
            foreach (var key in OtherKeys)
            {
                Add(key, key);
            }

            attributes["aclid"] = OtherKeys.FirstOrDefault(key => key != CampaignDetails.UtmId && key != CampaignDetails.parameter && attributes.ContainsKey(key)) ?? string.Empty;

            return attributes;
        }
    }
}
