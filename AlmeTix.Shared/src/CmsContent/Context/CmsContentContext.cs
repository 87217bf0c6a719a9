using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.CmsContent.Filter;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.CmsContent.Service;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.CmsContent.Context
{
    /// <summary>
    /// The page a CMS module was requested for. Built by the factory, it also loads that page's
    /// modules for the user's audience segments: Initialised once a load has succeeded,
    /// ServiceRequestError when the last request failed, changed when the page's last-changed time
    /// differs from the one of the modules loaded.
    /// </summary>
    public class CmsContentContext : ICmsContentContext
    {
        private readonly ICmsContentService _contentService;
        private readonly ICmsModuleFilter _moduleFilter;
        private readonly IManualAudienceSegmentSource _audienceSegmentSource;
        private readonly TimeProvider _timeProvider;
        private DateTimeOffset? _lastChanged;

        public CmsContentContext(CmsContentSource source, CmsContentRequestSource requestSource)
        {
            Source = source;
            RequestSource = requestSource;
        }

        public CmsContentContext(CmsContentSource source, CmsContentRequestSource requestSource, ICmsContentService contentService,
            ICmsModuleFilter moduleFilter, IManualAudienceSegmentSource audienceSegmentSource, TimeProvider timeProvider)
            : this(source, requestSource)
        {
            _contentService = contentService;
            _moduleFilter = moduleFilter;
            _audienceSegmentSource = audienceSegmentSource;
            _timeProvider = timeProvider;
        }

        public CmsContentSource Source { get; }

        public CmsContentRequestSource RequestSource { get; }

        public bool Initialised { get; private set; }

        public bool ServiceRequestError { get; private set; }

        public async Task<bool> CheckIfChangedAsync()
        {
            var response = await _contentService.GetLastChangedTimestampAsync(CreateRequest());
            return response != null && response.LastChanged != _lastChanged;
        }

        public async Task<IReadOnlyList<ICmsModule>> GetModulesAsync()
        {
            var request = CreateRequest();
            var response = await _contentService.GetContentAsync(request);
            ServiceRequestError = response?.Body == null;
            if (ServiceRequestError)
            {
                return Array.Empty<ICmsModule>();
            }

            Initialised = true;
            _lastChanged = response.LastChanged;
            return _moduleFilter.GetModules(response.Body, _timeProvider.GetUtcNow(), request.MasId, this);
        }

        public IReadOnlyList<string> GetMasIds() =>
            new ApplicationCookies { ManualAudienceSegment = _audienceSegmentSource?.ManualAudienceSegment }.GetAllMasIdElements();

        private CmsContentRequest CreateRequest() => new CmsContentRequest { PageId = Source.PageId, MasId = string.Join("|", GetMasIds()) };
    }
}
