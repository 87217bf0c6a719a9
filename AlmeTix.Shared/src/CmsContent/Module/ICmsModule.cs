/*
 * Describes one CMS module as read-only data. It carries its owning concrete context, placement,
 * background colour, collection title, content id, module type, an optional aspect ratio and its
 * items. It also keeps the JSON it came from, with a hash code of that JSON exposed beside it.
 */
using System.Collections.Generic;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsContent.Models;
using AlmeTix.Shared.Controls;

namespace AlmeTix.Shared.CmsContent.Module
{
    public interface ICmsModule
    {
        CmsContentContext Context { get; }
        string ModulePlacement { get; }
        string ModuleBgColor { get; }
        string OriginalJson { get; }
        int OriginalJsonHashCode { get; }
        string CollectionTitle { get; }
        string ContentId { get; }
        CmsModuleType ModuleType { get; }
        AspectRatio? AspectRatio { get; }
        IReadOnlyList<CmsModuleItem> Items { get; }
    }
}
