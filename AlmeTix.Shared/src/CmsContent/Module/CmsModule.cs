using System.Collections.Generic;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsContent.Models;
using AlmeTix.Shared.Controls;

namespace AlmeTix.Shared.CmsContent.Module
{
    /// <summary>
    /// A module of a CMS page ready to show: its type, placement, background, aspect ratio and
    /// items. The subclasses add the layout settings of their module types.
    /// </summary>
    public class CmsModule : ICmsModule
    {
        public CmsModule(
            CmsContentContext context,
            string originalJson,
            string contentId,
            CmsModuleType moduleType,
            AspectRatio? aspectRatio,
            string placement,
            string collectionTitle,
            string backgroundColor,
            IReadOnlyList<CmsModuleItem> items)
        {
            Context = context;
            OriginalJson = originalJson;
            OriginalJsonHashCode = originalJson?.GetHashCode() ?? 0;
            ContentId = contentId;
            ModuleType = moduleType;
            AspectRatio = aspectRatio;
            ModulePlacement = placement;
            CollectionTitle = collectionTitle;
            ModuleBgColor = backgroundColor;
            Items = items ?? new List<CmsModuleItem>();
        }

        public CmsContentContext Context { get; }
        public string ModulePlacement { get; }
        public string ModuleBgColor { get; }
        public string OriginalJson { get; }
        public int OriginalJsonHashCode { get; }
        public string CollectionTitle { get; }
        public string ContentId { get; }
        public CmsModuleType ModuleType { get; }
        public AspectRatio? AspectRatio { get; }
        public IReadOnlyList<CmsModuleItem> Items { get; }
    }

    /// <summary>
    /// Teasers shown as a carousel, stacked in columns or swiped.
    /// </summary>
    public class CmsMultiTeaserModule : CmsModule
    {
        public CmsMultiTeaserModule(
            CmsContentContext context,
            string originalJson,
            string contentId,
            int teaserCount,
            bool isStacked,
            int stackColumns,
            string margin,
            string padding,
            string marginForNarrowDevice,
            string paddingForNarrowDevice,
            double gutterPadding,
            double gutterPaddingStacked,
            AspectRatio? aspectRatio,
            string placement,
            string variableWidthValue,
            string collectionTitle,
            string backgroundColor,
            IReadOnlyList<CmsModuleItem> items,
            CmsMultiTeaserTypeOfView? multiTeaserType)
            : base(context, originalJson, contentId, CmsModuleType.Teaser, aspectRatio, placement, collectionTitle, backgroundColor, items)
        {
            TeaserCount = teaserCount;
            IsStacked = isStacked;
            StackColumns = stackColumns;
            Margin = margin;
            Padding = padding;
            MarginForNarrowDevice = marginForNarrowDevice;
            PaddingForNarrowDevice = paddingForNarrowDevice;
            GutterPadding = gutterPadding;
            GutterPaddingStacked = gutterPaddingStacked;
            VariableWidthValue = variableWidthValue;
            MultiTeaserType = multiTeaserType;
        }

        public int TeaserCount { get; }
        public bool IsStacked { get; }
        public int StackColumns { get; }
        public string Margin { get; }
        public string Padding { get; }
        public string MarginForNarrowDevice { get; }
        public string PaddingForNarrowDevice { get; }
        public double GutterPadding { get; }
        public double GutterPaddingStacked { get; }
        public string VariableWidthValue { get; }
        public CmsMultiTeaserTypeOfView? MultiTeaserType { get; }
    }

    /// <summary>
    /// Service teasers that rotate every Duration seconds, moving over Transition seconds.
    /// </summary>
    public class CmsHorizontalServiceModule : CmsModule
    {
        public CmsHorizontalServiceModule(CmsContentContext context, string originalJson, string contentId, int duration, int transition,
            AspectRatio? aspectRatio, string placement, string backgroundColor, IReadOnlyList<CmsModuleItem> items)
            : this(CmsModuleType.HorizontalService, context, originalJson, contentId, duration, transition, aspectRatio, placement, backgroundColor, items)
        {
        }

        protected CmsHorizontalServiceModule(CmsModuleType moduleType, CmsContentContext context, string originalJson, string contentId, int duration, int transition,
            AspectRatio? aspectRatio, string placement, string backgroundColor, IReadOnlyList<CmsModuleItem> items)
            : base(context, originalJson, contentId, moduleType, aspectRatio, placement, null, backgroundColor, items)
        {
            Duration = duration;
            Transition = transition;
        }

        public int Duration { get; }
        public int Transition { get; }
    }

    public class CmsVerticalServiceModule : CmsHorizontalServiceModule
    {
        public CmsVerticalServiceModule(CmsContentContext context, string originalJson, string contentId, int duration, int transition,
            AspectRatio? aspectRatio, string placement, string backgroundColor, IReadOnlyList<CmsModuleItem> items)
            : base(CmsModuleType.VerticalService, context, originalJson, contentId, duration, transition, aspectRatio, placement, backgroundColor, items)
        {
        }
    }

    /// <summary>
    /// Link buttons in Columns columns, or stacked.
    /// </summary>
    public class CmsButtonListModule : CmsModule
    {
        public CmsButtonListModule(
            CmsContentContext context,
            string originalJson,
            string contentId,
            int columns,
            bool isStacked,
            string margin,
            string padding,
            string marginForNarrowDevice,
            string paddingForNarrowDevice,
            double gutterPadding,
            double gutterPaddingStacked,
            string placement,
            string collectionTitle,
            string backgroundColor,
            IReadOnlyList<CmsModuleItem> items)
            : base(context, originalJson, contentId, CmsModuleType.ButtonList, null, placement, collectionTitle, backgroundColor, items)
        {
            Columns = columns;
            IsStacked = isStacked;
            Margin = margin;
            Padding = padding;
            MarginForNarrowDevice = marginForNarrowDevice;
            PaddingForNarrowDevice = paddingForNarrowDevice;
            GutterPadding = gutterPadding;
            GutterPaddingStacked = gutterPaddingStacked;
        }

        public int Columns { get; }
        public bool IsStacked { get; }
        public string Margin { get; }
        public string Padding { get; }
        public string MarginForNarrowDevice { get; }
        public string PaddingForNarrowDevice { get; }
        public double GutterPadding { get; }
        public double GutterPaddingStacked { get; }
    }

    /// <summary>
    /// A banner that opens like an accordion: the header modules show while it is closed, the open
    /// header modules replace them while it is open, and the body modules show below.
    /// </summary>
    public class CmsBannerAccordion : CmsModule
    {
        public CmsBannerAccordion(CmsContentContext context, string originalJson, string contentId, string placement, string backgroundColor,
            IReadOnlyList<ICmsModule> headerModules, IReadOnlyList<ICmsModule> openHeaderModules, IReadOnlyList<ICmsModule> bodyModules)
            : base(context, originalJson, contentId, CmsModuleType.BannerAccordion, null, placement, null, backgroundColor, null)
        {
            HeaderModules = headerModules ?? new List<ICmsModule>();
            OpenHeaderModules = openHeaderModules ?? new List<ICmsModule>();
            BodyModules = bodyModules ?? new List<ICmsModule>();
        }

        public IReadOnlyList<ICmsModule> HeaderModules { get; }
        public IReadOnlyList<ICmsModule> OpenHeaderModules { get; }
        public IReadOnlyList<ICmsModule> BodyModules { get; }
    }
}
