using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Next.Droid;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    /// <summary>
    /// Address lookup service. Requests go through the handler supplied to the base class.
    /// </summary>
    public class PostcodeService : BaseService, IPostcodeService
    {
        /// <summary>
        /// Placeholder {0} takes the street or house name and {1} the postcode. Both are inserted
        /// URL encoded.
        /// </summary>
        const string AddressSearchApiEndpoint = "https://www.shop.example/v2/addresssearch?Street={0}&Postcode={1}";

        /// <summary>
        /// Constructor called when parameter is injected
        /// </summary>
        /// <param name="apiRequestHandler">ApiRequestHandler.</param>
        public PostcodeService(IApiRequestHandler apiRequestHandler) : base(apiRequestHandler)
        {
            InitializeApiRequestHandler();
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <returns>The address.</returns>
        /// <param name="houseName">House name.</param>
        /// <param name="postCode">Post code.</param>
        public Task<IReadOnlyList<PostcodeResponse>> GetAddress(string houseName, string postCode)
        {
            // get the API Url
            var apiUrl = string.Format(AddressSearchApiEndpoint, Uri.EscapeDataString(houseName ?? string.Empty), Uri.EscapeDataString(postCode ?? string.Empty));

            // create and send the API request
            return apiRequestHandler.GetAsync<IReadOnlyList<PostcodeResponse>>(apiUrl);
        }
    }
}
