using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsContent.Models;
using AlmeTix.Shared.CmsContent.Module;

namespace AlmeTix.Shared.CmsContent.Filter
{
    /// <summary>
    /// Turns a page's items into display modules: an item (or a child of a multi-teaser or
    /// carousel) shows only between its ValidFrom and ValidTo and, when it names audience segments,
    /// for a user in one of them (masId holds the user's segments, '|'-joined). Items of no known
    /// module type, and teasers or carousels with no item left to show, are left out.
    /// </summary>
    public class CmsModuleFilter : ICmsModuleFilter
    {
        public IReadOnlyList<ICmsModule> GetModules(CmsBody content, DateTimeOffset timeNow, string masId, CmsContentContext context)
        {
            var userSegments = (masId ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            bool IsShown(CmsItem item) =>
                (item.ValidFrom == null || item.ValidFrom <= timeNow)
                && (item.ValidTo == null || timeNow < item.ValidTo)
                && (item.MasIds == null || item.MasIds.Count == 0 || item.MasIds.Intersect(userSegments, StringComparer.OrdinalIgnoreCase).Any());

            var modules = new List<ICmsModule>();
            foreach (var item in (content?.Items ?? new List<CmsItem>()).Where(IsShown))
            {
                var builder = new CmsModuleBuilder(item, null, context);
                var children = item switch
                {
                    CmsMultiTeaser multiTeaser => multiTeaser.Items,
                    CmsMultiCarousel multiCarousel => multiCarousel.Items,
                    _ => new List<CmsItem> { item }
                };
                foreach (var child in children.Where(IsShown))
                {
                    builder.AddContentItem(child);
                }

                if (item is CmsMultiTeaser or CmsMultiCarousel && !builder.HasItems)
                {
                    continue;
                }

                var module = builder.Build();
                if (module.ModuleType != CmsModuleType.Undefined)
                {
                    modules.Add(module);
                }
            }

            return modules;
        }
    }
}
