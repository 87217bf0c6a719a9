using System;
using System.Collections.Generic;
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
            var attributes = new Dictionary<object, object>();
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

            return attributes;
        }
    }
}
