using System;
using AlmeTix.Shared.CmsContent.Filter;
using AlmeTix.Shared.CmsContent.Service;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.CmsContent.Context
{
    /// <summary>
    /// Builds each context with the CMS content service, the module filter, the user's audience
    /// segment and the clock.
    /// </summary>
    public class CmsContentContextFactory : ICmsContentContextFactory
    {
        private readonly ICmsContentService _contentService;
        private readonly ICmsModuleFilter _moduleFilter;
        private readonly IManualAudienceSegmentSource _audienceSegmentSource;
        private readonly TimeProvider _timeProvider;

        public CmsContentContextFactory(ICmsContentService contentService, ICmsModuleFilter moduleFilter,
            IManualAudienceSegmentSource audienceSegmentSource, TimeProvider timeProvider)
        {
            _contentService = contentService;
            _moduleFilter = moduleFilter;
            _audienceSegmentSource = audienceSegmentSource;
            _timeProvider = timeProvider;
        }

        public ICmsContentContext CreateContext(CmsContentSource source, CmsContentRequestSource requestSource) =>
            new CmsContentContext(source, requestSource, _contentService, _moduleFilter, _audienceSegmentSource, _timeProvider);
    }
}
