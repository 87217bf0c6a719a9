/*
 * Declares a factory that builds a content context from a content source and the source that made
 * the request.
 */
using System.Reactive.Subjects;
using AlmeTix.Shared.CmsContent.Filter;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.CmsContent.Service;

namespace AlmeTix.Shared.CmsContent.Context
{
    public interface ICmsContentContextFactory
    {
        ICmsContentContext CreateContext(
            CmsContentSource source,
            CmsContentRequestSource requestSource);
    }
}
