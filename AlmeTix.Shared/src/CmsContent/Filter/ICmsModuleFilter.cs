/*
 * Declares a filter that selects modules from a parsed CMS body, given the current time, a MAS id
 * and the concrete context.
 */
using System;
using System.Collections.Generic;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsContent.Models;
using AlmeTix.Shared.CmsContent.Module;

namespace AlmeTix.Shared.CmsContent.Filter
{
    public interface ICmsModuleFilter
    {
        IReadOnlyList<ICmsModule> GetModules(CmsBody content, DateTimeOffset timeNow, string masId, CmsContentContext context);
    }
}
