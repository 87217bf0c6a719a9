/*
 * Fetches help content over HTTP. The constructor sets the request handler's base address from the
 * country and language codes, and each method sends a GET relative to that address.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using TelmeZo.Services.Interfaces;
using TelmeZo.Models;

namespace TelmeZo.Services
{
    public class HelpService : BaseService, IHelpService
    {
        private const string ApiVersion = "v2";

        public HelpService()
        {
            ResetService();
        }

        public void ResetService()
        {
            InitBaseApiUrl();
            InitializeApiRequestHandler($"{BaseApiUrl}/help/{ApiVersion}/{CountryCode}/{LanguageCode}/", "<api-key>");
        }

        public Task<List<HelpTopic>> GetAllHelpTopicsAsync()
        {
            // The selector reads only the "HelpTopics" entry of the JSON response, so that entry,
            // not the whole response, becomes the returned list.
            return apiRequestHandler.GetAsync<List<HelpTopic>>("topics", response => response["HelpTopics"]);
        }

        public Task<HelpTopic> GetHelpTopicAsync(string topicName)
        {
            return apiRequestHandler.GetAsync<HelpTopic>("topics/" + topicName, response => response["HelpTopic"]);
        }
    }
}
